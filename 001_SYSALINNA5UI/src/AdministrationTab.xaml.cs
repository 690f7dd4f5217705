/*
 * Code-behind for an administration tab that sets the view model's selected user from the grid's
 * active record and lets that record be dragged out as a copy. A left-button press stores the
 * start point and sets a flag, mouse moves check the flag against the system drag thresholds, and
 * a release or started drag clears it. Tree view items only mark drops as handled.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for AdministrationTab.xaml
    /// </summary>
    public partial class AdministrationTab : UserControl
    {
        /// <summary>
        /// True only between a press on the grid and its release or the start of a drag, so one
        /// press starts at most one drag.
        /// </summary>
        private bool _isMouseClicked = false;
        /// <summary>
        /// Stored relative to the grid so it compares with move positions taken the same way.
        /// </summary>
        private Point _pos;

        public AdministrationTab()
        {
            InitializeComponent();
        }

        // The active grid row is the user the commands work on.
        private void UsersDataGrid_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            var administrationVM = DataContext as AdministrationVM;
            // If the active item is not an XmlNode, the selection becomes null.
            if (administrationVM != null)
                administrationVM.UsersVM.SelectedUserNode = UsersDataGrid.ActiveDataItem as System.Xml.XmlNode;
        }

        private void UsersDataGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _isMouseClicked = true;
            _pos = e.GetPosition((IInputElement)UsersDataGrid);
            // Left unhandled so the grid still activates the clicked record.
            e.Handled = false;
        }

        private void UsersDataGrid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _isMouseClicked = false;
            e.Handled = false;
        }

        private void UsersDataGrid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_isMouseClicked)
            {
                var dragStart = _pos;
                var dragEnd = e.GetPosition((IInputElement)UsersDataGrid);

                // With both thresholds at 4, a press at (10,10) and a move to (13,15) starts a
                // drag because Y moved 5.
                if (System.Math.Abs(dragEnd.X - dragStart.X) > SystemParameters.MinimumHorizontalDragDistance || System.Math.Abs(dragEnd.Y - dragStart.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    var dataItem = UsersDataGrid.ActiveDataItem;
                    if (dataItem == null)
                        return;
                    var dataObject = new DataObject();

                    // Stored under the item's runtime type, so a drop target must request that
                    // type to read it.
                    dataObject.SetData(dataItem.GetType(), dataItem);
                    // DoDragDrop blocks until the drop ends, and the flag is cleared afterwards so
                    // later moves do not start another drag.
                    DragDrop.DoDragDrop(UsersDataGrid, dataObject, DragDropEffects.Copy);
                    _isMouseClicked = false;
                }
            }
        }

        private void TreeViewItem_Drop(object sender, DragEventArgs e)
        {
            // Marking the drop handled stops it bubbling to parent elements.
            e.Handled = true;
        }

        private void TreeViewItem_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void TreeViewItem_DragLeave(object sender, DragEventArgs e)
        {
        }
    }
}
