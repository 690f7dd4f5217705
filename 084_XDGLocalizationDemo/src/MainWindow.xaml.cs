/*
 * Builds the window's controls defined in XAML, then sets a new ViewModel as the data context for
 * its bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace XDGLocalizationDemo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new ViewModel();
        }
    }
}
