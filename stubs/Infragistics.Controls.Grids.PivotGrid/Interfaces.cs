// Stands in for the pivot grid assembly's interfaces that no folder of the first commit holds.
using System.Windows.Controls.Primitives;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A control that shows a pivot view model.
    /// </summary>
    public interface IPivotViewModel
    {
        IOlapViewModel DataSource { get; set; }
    }

    /// <summary>
    /// The scroll bars of the pivot grid that its panels read and drive.
    /// </summary>
    public interface IPivotScrollInfo
    {
        ScrollBar VerticalScrollBar { get; }
        ScrollBar HorizontalScrollBar { get; }
    }

    /// <summary>
    /// A cell, row or column that takes part in selection.
    /// </summary>
    public interface IPivotSelectableItem
    {
        bool IsSelected { get; set; }
        void SetSelected(bool isSelected);
    }
}
