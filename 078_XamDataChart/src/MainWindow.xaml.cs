using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;

namespace XamDataChart
{
    /// <summary>
    /// MainWindow class.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // The collection becomes the binding source for the axis, the series and its three
            // fragments, all of which use ItemsSource="{Binding}".
            this.DataContext = ChartData.GenerateData(20);
        }

        /// <summary>
        /// Left empty; nothing in the window markup subscribes to this handler.
        /// </summary>
        private void ContentPresenter_Loaded(object sender, RoutedEventArgs e)
        {         
        }

    }
}
