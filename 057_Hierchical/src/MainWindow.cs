/*
 * Gives the window a new MainWindowViewModel and copies the diagram's selected node into the view
 * model's SelectedEmployee. It refreshes the diagram layout when items are inserted at or past the
 * Employees count.
 */
using Hierchical.Model;
using Infragistics.Controls.Charts;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Hierchical
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructor
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowViewModel();

            EmployesDiagram.Items.CollectionChanged += Items_CollectionChanged;
        }

        #endregion

        #region Events

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var vm = EmployesDiagram.DataContext as MainWindowViewModel;
            // With the single root the view model creates, Count is 1, so an insertion at index 1
            // or beyond refreshes; removals report NewStartingIndex -1 and never do.
            if (e.NewStartingIndex >= vm.Employees.Count)
            {
                EmployesDiagram.RefreshLayout();
            }
        }

        private void OnSelectedNodeChanged(object sender, DiagramSelectionChangedEventArgs e)
        {
            // Only the first added item is used, and non-Employee content becomes null, which also
            // updates AddEmployeeCommand's can-execute state.
            if (e.AddedItems.Any())
                ((MainWindowViewModel)DataContext).SelectedEmployee = e.AddedItems[0].Content as Employee;
            else
                ((MainWindowViewModel)DataContext).SelectedEmployee = null;
        }
        #endregion
    }
}
