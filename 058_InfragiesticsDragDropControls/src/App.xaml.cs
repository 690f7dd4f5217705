using System.Windows;
using System.Windows.Controls;

namespace Infragiestics_DragDropControls
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
	public partial class App : Application
    {
	}
}
