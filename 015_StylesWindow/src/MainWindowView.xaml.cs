/*
 * Builds the main window, first switching the whole application to the Infragistics IG theme.
 */
using System.Windows;
using Infragistics.Themes;

namespace StylesWindow
{
    /// <summary>
    /// Interaction logic for MainWindowView.xaml
    /// </summary>
    public partial class MainWindowView : Window
    {
        public MainWindowView()
        {
            // Set before InitializeComponent so XAML-created controls load already themed.
            ThemeManager.ApplicationTheme = new IgTheme();
            InitializeComponent();
        }
    }
}
