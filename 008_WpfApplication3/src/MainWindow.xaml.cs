using System.Windows;

namespace WpfApplication3
{
    /// <summary>
    /// The window App_OnStartup shows: the items of its ItemsViewModel, each with its icon and name.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
