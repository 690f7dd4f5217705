using System.Windows;
using System.Windows.Controls;
using WpfApplication2.ViewModel;

namespace xamDataGridSample
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Builds the button declared in MainWindow.xaml, whose command and parameter bind to the view model.
            InitializeComponent();
            this.DataContext = new MainWindowViewModel();
        }
    }
}
