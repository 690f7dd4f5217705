using System.Windows;

namespace InfragisticsComboBoxTheme {
	public partial class App : Application {
	}
}
