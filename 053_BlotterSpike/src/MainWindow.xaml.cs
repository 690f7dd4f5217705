/*
 * Main window whose button handler creates and shows a new, separate blotter window on every
 * click.
 */
using System.Windows;

namespace BlotterSpike
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            var w = new XamDataGridBlotterWindow();
            w.Show();
        }
    }
}
