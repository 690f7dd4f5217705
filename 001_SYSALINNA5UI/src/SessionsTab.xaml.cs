/*
 * Links the sessions view to the shared SessionsVM on NAVM.Instance. Activating a row in the
 * session or scan grid sets the selected session or scan node. The host list is rebuilt from the
 * selected scan's hosts/host children whenever the data context changes or the view model reports
 * SelectedScanNode. The host view's filter keeps only hosts whose state is "up" while
 * IsOnlyShowActiveHost is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for SessionsTab.xaml
    /// </summary>
    public partial class SessionsTab : UserControl
    {
        #region Constructors

        public SessionsTab()
        {
            InitializeComponent();
            // The host list follows the selected scan; the view model raises SelectedScanNode
            // also when the active-host filter changes.
            DataContextChanged += (sender, e) =>
            {
                var vm = e.NewValue as System.ComponentModel.INotifyPropertyChanged;
                if (vm != null) vm.PropertyChanged += (s, args) => { if (args.PropertyName == "SelectedScanNode") ShowHosts(); };
                ShowHosts();
            };
        }

        // The active grid row is the selection the commands work on.
        private void SessionDataGrid_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            NAVM.Instance.SessionsVM.SelectedSessionNode = SessionDataGrid.ActiveDataItem as XmlNode;
        }

        private void ScansDataGrid_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            NAVM.Instance.SessionsVM.SelectedScanNode = ScansDataGrid.ActiveDataItem as XmlNode;
        }

        private void ShowHosts()
        {
            var source = (CollectionViewSource)scanDetailsTabs.Resources["hostsViewSource"];
            XmlNode scanNode = NAVM.Instance.SessionsVM.SelectedScanNode;
            // With no selected scan the source is cleared; otherwise the node list from the
            // relative XPath hosts/host becomes the items.
            source.Source = scanNode == null ? null : scanNode.SelectNodes("hosts/host");
            // Refresh reapplies CollectionViewSource_Filter to the hosts, so a change of the
            // active-host flag takes effect. View is null while Source is null.
            if (source.View != null) source.View.Refresh();
        }

        #endregion

        private void CollectionViewSource_Filter(object sender, System.Windows.Data.FilterEventArgs e)
        {
            // Example: with the flag set, a host whose state reads "down" is hidden; with it
            // cleared, every host passes.
            if (NAVM.Instance.SessionsVM.IsOnlyShowActiveHost)
            {
                if (XmlNodeHelper.GetText(e.Item as XmlNode, "state") == "up")
                {
                    e.Accepted = true;
                }
                else
                {
                    e.Accepted = false;
                }
            }
            else
            {
                e.Accepted = true;
            }
        }
    }
}
