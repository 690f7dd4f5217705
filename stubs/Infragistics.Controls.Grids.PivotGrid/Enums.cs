// Stands in for the pivot grid assembly's enums that no folder of the first commit holds.
namespace Infragistics.Controls.Grids
{
    public enum PivotCellAlignment { NotSet, Top, Bottom }

    public enum PivotDragSelectType { None, Cell, Row, Column }

    public enum PivotInvokeAction { Code, Click, Keyboard, MouseMove }

    public enum PivotPartType { None, Rows, Columns, Measures, Filters }

    public enum PivotRowHoverType { None, Row, Cell }

    public enum PivotSortDirection { None, Ascending, Descending }

    public enum PivotSelectionType { None, Single, Multiple }

    public enum PivotColumnResizingType { None, Immediate, Indicator }

    public enum PivotCellSelectionAction { CellOnly, CellAndRow }
}
