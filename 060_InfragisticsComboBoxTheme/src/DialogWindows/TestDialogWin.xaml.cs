/*
 * Shows an Infragistics dialog inside the main window by calling Show, then adding itself to the
 * first Grid found beneath that window.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace InfragisticsComboBoxTheme.DialogWindows {
	public partial class TestDialogWin : Infragistics.Controls.Interactions.XamDialogWindow {
		private Window Mainwindow;
		public TestDialogWin() {
			this.InitializeComponent();
			// Captured at construction; ShowDialog later searches this window for a host Grid.
			this.Mainwindow = Application.Current.MainWindow;
		}
		public void ShowDialog(Grid grid) {
			base.Show();
			var child = TreeHelper.FindChildren<Grid>(this.Mainwindow).FirstOrDefault();
			child.Children.Add(this);
		}

		private void TextBox_ContextMenuClosing(object sender, ContextMenuEventArgs e) {

		}

		private void TextBox_ContextMenuOpening(object sender, ContextMenuEventArgs e) {

		}
	}
}
