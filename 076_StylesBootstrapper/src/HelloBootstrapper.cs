/*
 * Applies the Infragistics theme app-wide, then builds, binds and shows the main window.
 */
namespace StylesBootstrapper
{
    using System.Windows;
    
    public class HelloBootstrapper
    {  
        public HelloBootstrapper() : base()
        {
            // Set first so the theme is already in place when the window loads.
            Infragistics.Themes.ThemeManager.ApplicationTheme = new global::Infragistics.Themes.IgTheme();
            MainWindowView mainWindow = new MainWindowView();
            mainWindow.DataContext = new MainWindowViewModel();
            mainWindow.Show();
        }

    }
}
