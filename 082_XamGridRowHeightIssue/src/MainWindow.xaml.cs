using System.Windows;

namespace XamGridRowHeightIssue
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Set after InitializeComponent so bindings declared in the window resolve against
            // this view model.
            DataContext = new ViewModel();
        }
    }
}
