/*
 * Forwards selections in the parameter view to its ParametersVM data context. The active grid row
 * becomes the selected parameter node, and the tree's selected item becomes the selected plugin
 * tree node on the nested view model. Focusing a value editor selects the list box item that
 * contains it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter;
using System.Windows.Threading;
using Infragistics.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for ParameterTab.xaml
    /// </summary>
    public partial class ParameterTab : UserControl
    {
        #region Constructors

        public ParameterTab()
        {
            InitializeComponent();
        }

        #endregion

        private void ValuePartGotFocus(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree from the focused element, so focus anywhere inside an item
            // selects that item. The loop stops at the first ListBoxItem, or at the root where
            // GetParent returns null.
            DependencyObject dp = sender as DependencyObject;
            while (dp != null)
            {
                if (dp is ListBoxItem)
                {
                    (dp as ListBoxItem).IsSelected = true;
                    break;
                }
                dp = VisualTreeHelper.GetParent(dp);
            }
        }

        // The active grid row is the parameter the commands work on.
        private void parametersDataGrid_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            // If the data context is not a ParametersVM, activation is ignored. An active item
            // that is not an XmlNode sets the selection to null.
            var parametersVM = DataContext as ParametersVM;
            if (parametersVM != null)
                parametersVM.SelectedParameterNode = parametersDataGrid.ActiveDataItem as System.Xml.XmlNode;
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The plugin commands and the detail pane work on the selected family or plugin.
            var parametersVM = DataContext as ParametersVM;
            if (parametersVM != null && parametersVM.NessusPolicyVM != null)
                parametersVM.NessusPolicyVM.SelectedPluginTreeNode = e.NewValue as System.Xml.XmlNode;

        }
    }
}
