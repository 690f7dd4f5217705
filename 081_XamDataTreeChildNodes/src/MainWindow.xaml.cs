/*
 * Loads the window's markup, then sets a freshly built DataGridVM as its data context so that
 * bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;

namespace XamDataTreeChildNodes
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new DataGridVM();
        }
    }
}
