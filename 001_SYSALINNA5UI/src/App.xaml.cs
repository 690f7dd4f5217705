/*
 * Runs at application startup. It shows the login dialog with a new LoginVM and, only when
 * ShowDialog returns true, calls the updater and then opens the main window.
 */
using System;
using System.Windows;
using SYSALIN.Updater;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            LoginDialog loginView = new LoginDialog(new LoginVM());
            if (loginView.ShowDialog() == true)
            {
                // A failure of the update check only produces a message box; the main window still
                // opens afterwards.
                try
                {
                    Updater.Updater.PerformInSilence();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Checking Update failed with error : " + ex.Message);
                }

                MainWindow mainView = new MainWindow();
                mainView.Show();
            }
        }
    }
}
