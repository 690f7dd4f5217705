/*
 * Constructs the main window, loading its XAML-defined controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace InfragisticsComboBoxTheme {
	public partial class MainWindow : Window {

		public MainWindow() {
			this.InitializeComponent();
		}
	}
}
