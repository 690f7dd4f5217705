using System.Windows;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The program opens on the Sessions tab (see NAVM.SelectedTab).
            rootRibbon.SelectedTab = SessionsTab;
            // Every tab binds to the one shared NAVM instance.
            DataContext = NAVM.Instance;
        }
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Closing the window always runs the exit command, with no parameter.
            NAVM.Instance.ExitCommand.Execute(null);
        }
    }
}
