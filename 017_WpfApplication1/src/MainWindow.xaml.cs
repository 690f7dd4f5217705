using System.Windows;

namespace WpfApplication1
{
    /// <summary>
    /// The window App.xaml starts: the grid items of MainWindowViewModel beside the error list of ViewModel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
