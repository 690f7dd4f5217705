/*
 * Builds the main window at startup, sets a new item list as its data context, and shows it
 * modally.
 */
using System.Windows;

namespace WpfApplication3
{
    public partial class App : Application
    {
        void App_OnStartup(object sender, StartupEventArgs e)
        {
            MainWindow window = new MainWindow();
            ItemsViewModel itemsViewModel = new ItemsViewModel();
            window.DataContext = itemsViewModel;
            // ShowDialog blocks here until the window closes.
            window.ShowDialog();
        }
    }
}
