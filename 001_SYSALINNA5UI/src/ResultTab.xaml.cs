using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for ResultTab.xaml
    /// </summary>
    public partial class ResultTab : UserControl
    {
        #region Constructors

        /// <summary>
        /// Only loads the XAML; the tree and splitter need no code-behind.
        /// </summary>
        public ResultTab()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>The result list and the tree commands work on the selected tree node.</summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var resultVM = DataContext as ResultVM;
            if (resultVM != null)
                resultVM.SelectedTreeItem = e.NewValue as ResultTreeItemVM;
        }

        private void EditFilter_Click(object sender, RoutedEventArgs e)
        {
            new FilterEditDialog(NAVM.Instance.FiltersVM.SelectedFilter).ShowDialog();
        }
    }
}
