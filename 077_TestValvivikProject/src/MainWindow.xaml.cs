using System.Windows;

namespace TestValvivikProject
{
    /// <summary>
    /// Shows MainViewModel's calls with their active-call and bookmark icons, above them the
    /// interviewer combo with its value behaviour.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new MainViewModel();
        }
    }
}
