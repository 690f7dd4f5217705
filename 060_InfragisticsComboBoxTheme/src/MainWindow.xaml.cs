/*
 * Handles a button click by opening a modal test dialog inside this window and then centering it.
 */
using System.Windows;
using System.Windows.Controls;

namespace InfragisticsComboBoxTheme {
	public partial class MainWindow : Window {

		private void Button_Click(object sender, RoutedEventArgs e) {
			var tt = new InfragisticsComboBoxTheme.DialogWindows.TestDialogWin();
			tt.IsModal = true;
            tt.ShowDialog(this.windowContainer);
			tt.CenterDialogWindow();
		}
	}
}
