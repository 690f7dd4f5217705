using Infragistics.Themes;
using System.Windows;

namespace StylesWindow
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
