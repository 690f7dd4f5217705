// Enumerations of the spreadsheet: the public ones and the core's internal twins that the public wrappers
// cast to and from by value (same members in the same order). Members are those the code base names.
namespace Infragistics.Controls.Grids
{
	public enum SpreadsheetCommandType
	{
		AlignHorizontalCenter,
		AlignHorizontalJustify,
		AlignHorizontalLeft,
		AlignHorizontalRight,
		CellAbove,
		CellBelow,
		CellInSelectionLeft,
		CellInSelectionRight,
		CellLeft,
		CellPageAbove,
		CellPageBelow,
		CellRight,
		ClearContents,
		Copy,
		Cut,
		DecreaseFontSize,
		DecreaseIndentation,
		EnterEditModeAndClearValue,
		FirstCellInWorksheet,
		IncreaseFontSize,
		IncreaseIndentation,
		LastUsedCell,
		Paste,
		Redo,
		ScrollDown,
		ScrollPageAbove,
		ScrollPageBelow,
		ScrollPageLeft,
		ScrollPageRight,
		SelectAllCells,
		SelectCellAbove,
		SelectCellBelow,
		SelectCellLeft,
		SelectCellPageAbove,
		SelectCellPageBelow,
		SelectCellRight,
		SelectFirstCellInWorksheet,
		SelectLastUsedCell,
		ToggleBold,
		ToggleDoubleUnderline,
		ToggleItalic,
		ToggleStrikeThrough,
		ToggleSubscript,
		ToggleSuperscript,
		ToggleUnderline,
		Undo,
		ZoomIn,
		ZoomOut
	}

	public enum SpreadsheetCellEditMode
	{
		NotInEditMode,
		ArrowKeysNavigateBetweenCells
	}

	public enum SpreadsheetCellSelectionMode
	{
		Normal
	}

	public enum SpreadsheetEnterKeyNavigationDirection
	{
		Down
	}

	public enum SpreadsheetEditModeValidationErrorAction
	{
	}

	public enum SpreadsheetUserPromptTrigger
	{
	}

	public enum SpreadsheetContextMenuArea
	{
		Cell,
		Column,
		Row,
		Tab,
		SelectAllButton,
		FormulaBar
	}

	public enum SpreadsheetCellRangeBorders
	{
	}
}

namespace Infragistics.Controls.Grids.Core
{
	internal enum SpreadsheetCommandType
	{
		AlignHorizontalCenter,
		AlignHorizontalJustify,
		AlignHorizontalLeft,
		AlignHorizontalRight,
		CellAbove,
		CellBelow,
		CellInSelectionLeft,
		CellInSelectionRight,
		CellLeft,
		CellPageAbove,
		CellPageBelow,
		CellRight,
		ClearContents,
		Copy,
		Cut,
		DecreaseFontSize,
		DecreaseIndentation,
		EnterEditModeAndClearValue,
		FirstCellInWorksheet,
		IncreaseFontSize,
		IncreaseIndentation,
		LastUsedCell,
		Paste,
		Redo,
		ScrollDown,
		ScrollPageAbove,
		ScrollPageBelow,
		ScrollPageLeft,
		ScrollPageRight,
		SelectAllCells,
		SelectCellAbove,
		SelectCellBelow,
		SelectCellLeft,
		SelectCellPageAbove,
		SelectCellPageBelow,
		SelectCellRight,
		SelectFirstCellInWorksheet,
		SelectLastUsedCell,
		ToggleBold,
		ToggleDoubleUnderline,
		ToggleItalic,
		ToggleStrikeThrough,
		ToggleSubscript,
		ToggleSuperscript,
		ToggleUnderline,
		Undo,
		ZoomIn,
		ZoomOut
	}

	internal enum SpreadsheetCellEditMode
	{
		NotInEditMode,
		ArrowKeysNavigateBetweenCells
	}

	internal enum SpreadsheetCellSelectionMode
	{
		Normal
	}

	internal enum SpreadsheetEnterKeyNavigationDirection
	{
		Down
	}

	internal enum SpreadsheetEditModeValidationErrorAction
	{
	}

	internal enum SpreadsheetUserPromptTrigger
	{
	}

	internal enum SpreadsheetContextMenuArea
	{
		Cell,
		Column,
		Row,
		Tab,
		SelectAllButton,
		FormulaBar
	}

	internal enum SpreadsheetCellRangeBorders
	{
	}
}
