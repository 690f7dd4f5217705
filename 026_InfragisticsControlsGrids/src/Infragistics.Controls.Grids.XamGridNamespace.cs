using System;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// An enumeration of XamGrid commands.
	/// </summary>
	public enum XamGridRowCommand
	{
		/// <summary>
		/// Causes a row to delete itself.
		/// </summary>
		Delete,

		/// <summary>
		/// Causes a row to expand itself.
		/// </summary>
		Expand,

		/// <summary>
		/// Causes a row to collapse itself.
		/// </summary>
		Collapse,

		/// <summary>
		/// Causes a row to begin editing itself.
		/// </summary>
		Edit
	}

	/// <summary>
	/// An enumeration of XamGrid commands.
	/// </summary>
	public enum XamGridColumnCommand
	{
		/// <summary>
		/// Causes a column to sort itself ascending.
		/// </summary>
		SortAscending,

		/// <summary>
		/// Causes a column to sort itself toggled
		/// </summary>
		SortToggle,

		/// <summary>
		/// Causes a column to sort itself descending.
		/// </summary>
		SortDescending,

		/// <summary>
		/// Causes a column to remove itself from the sort collection.
		/// </summary>
		Unsort,

		/// <summary>
		/// Causes a column to fix itself to the left.
		/// </summary>
		Fix,

		/// <summary>
		/// Causes a column to fix itself to the left.
		/// </summary>
		FixLeft,

		/// <summary>
		/// Causes a column to fix itself to the right.
		/// </summary>
		FixRight,

		/// <summary>
		/// Causes a column to unfix itself.
		/// </summary>
		Unfix,

		/// <summary>
		/// Causes a column to become selected.
		/// </summary>
		Select,

		/// <summary>
		/// Causes a column to unselect itself.
		/// </summary>
		Unselect,

		/// <summary>
		/// Causes the column to group itself.
		/// </summary>
		GroupBy,

		/// <summary>
		/// Causes the column to remove itself from the grouping.
		/// </summary>
		RemoveGroupBy,

		/// <summary>
		/// Causes the column to hide itself.
		/// </summary>
		Hide,

		/// <summary>
		/// Causes the column to show itself.
		/// </summary>
		Show
	}

	/// <summary>
	/// An enumeration of XamGrid commands.
	/// </summary>
	public enum XamGridPagingCommand
	{
		/// <summary>
		/// Goes to first page.
		/// </summary>
		FirstPage,

		/// <summary>
		/// Goes to previous page.
		/// </summary>
		PreviousPage,

		/// <summary>
		/// Goes to next page.
		/// </summary>
		NextPage,

		/// <summary>
		/// Goes to last page.
		/// </summary>
		LastPage,

		/// <summary>
		/// Goes to the specified page. This command has a contract of (int)pageIndex. 
		/// </summary>
		GoToPage
	}

	/// <summary>
	/// An enumeration of XamGrid commands.
	/// </summary>
	public enum SummarySelectionControlCommand
	{
		/// <summary>
		/// Accepts the changes on the SummarySelectionControl. This will update the XamGrid summaries tied to the SummarySelectionControl.
		/// </summary>
		AcceptChanges
	}

	/// <summary>
	/// An enumeration of XamGridColumnChooser commands.
	/// </summary>
	public enum XamGridColumnChooserCommand
	{
		/// <summary>
		/// Closes the XamGridColumnChooser.
		/// </summary>
		Close,

		/// <summary>
		/// Opens the column chooser for the applicable grid. To be used with the StartExecuting or StopExecuting actions.
		/// </summary>
		Open
	}

	/// <summary>
	/// An enumeration of XamGridFilteringCommand commands.
	/// </summary>
	public enum XamGridFilteringCommand
	{
		/// <summary>
		/// Clears the filters.
		/// </summary>
		ClearFilters
	}

	/// <summary>
	/// An enumeration of XamGroupByArea commands.
	/// </summary>
	public enum XamGroupByAreaCommand
	{
		/// <summary>
		/// Expands or collapses the GroupBy area.
		/// </summary>
		ToggleExpansion,

		/// <summary>
		/// Causes the GroupBy area to expand.
		/// </summary>
		Expand,

		/// <summary>
		/// Causes the GroupBy area to collapse.
		/// </summary>
		Collapse
	}

	/// <summary>
	/// Specifies the locations of the summary rows in a GridView.
	/// </summary>
	public enum SummaryRowLocation
	{
		/// <summary>
		/// No summaries are shown.
		/// </summary>
		None,

		/// <summary>
		/// Summaries are shown at the top of the data area.
		/// </summary>
		Top,

		/// <summary>
		/// Summaries are shown at the bottom of the data area.
		/// </summary>
		Bottom,

		/// <summary>
		/// Summaries are shown at the top and bottom of the data area.
		/// </summary>
		Both
	}

	/// <summary>
	/// A class that describes when a style should be applied.
	/// </summary>
	public enum StyleScope
	{
		/// <summary>
		/// A style should be applied for every cell.
		/// </summary>
		Cell = 0,

		/// <summary>
		/// A style should be applied to every cell in each row.
		/// </summary>
		Row = 1
	}

	/// <summary>
	/// Describes the basis for the scope of a given summary range.
	/// </summary>
	public enum SummaryScope
	{
		/// <summary>
		/// All of the rows in the child band of a specified level, or all of the rows in the 
		/// parent band if that level does not have a child band.
		/// </summary>
		ChildBand = 0,

		/// <summary>
		/// All of the rows in a specified column layout.
		/// </summary>
		ColumnLayout = 1
	}


	/// <summary>
	/// A class that describes how a summary is presented.
	/// </summary>
	public enum ValueType
	{
		/// <summary>
		/// Values are computed by the underlying calculation code.
		/// </summary>
		GeneratedValue,

		/// <summary>
		/// Values are shown as a number or currency amount.
		/// </summary>
		Number,

		/// <summary>
		/// Values are shown as a percent.
		/// </summary>
		Percent,

		/// <summary>
		/// Values are shown as a percentile.
		/// </summary>
		Percentile
	}
}
