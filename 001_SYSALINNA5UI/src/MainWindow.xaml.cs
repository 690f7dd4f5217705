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
