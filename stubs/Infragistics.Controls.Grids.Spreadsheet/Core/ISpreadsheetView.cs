// The view contract between the spreadsheet core and the control that shows it, written from
// XamSpreadsheet's implementation of it.
using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// When the editor's value follows a change of the active cell: at once, or after the current input.
	/// </summary>
	internal enum SpreadsheetActiveCellUpdateMode
	{
		Asynchronous,
		Synchronous
	}

	internal interface ISpreadsheetView
	{
		bool HasKeyboardFocusWithin { get; }
		bool IsInNameBox { get; }
		bool IsScrollLockToggled { get; }
		SpreadsheetActiveCellUpdateMode UpdateEditorValueMode { get; }
		bool UsesLogicalPixels { get; }

		void AddCellTextLocations(Dictionary<SpreadsheetCell, Rect> cellTextLocations, SpreadsheetPane pane);
		void CloseMenu();
		SpreadsheetCellEditManager CreateCellEditManager();
		SpreadsheetRenderCache CreateRenderCache();
		SpreadsheetTabEditManager CreateTabEditManager();
		bool Focus();
		SpreadsheetAreaLayoutManager GetLayoutManager();
		void NotifyCanExecuteChanged();
		void OnHasPendingChangeNotification();
		void OnDataObjectPasting(WorkbookDataObjectPastingEventArgs e);
		void OnSheetManagerChanged(ExcelSheetPaneManager oldValue, ExcelSheetPaneManager newValue);
		void OnStateVerified();
		void RemeasureRootPanel();
		void OnNameBoxValueChanged();
		void OnNameBoxWidthChanged();
		bool ShouldIncludeClipboardFormat(IDataObject dataObject, string dataFormat);
		bool ShouldCopyToClipboard(IDataObject dataObject, bool isDragDrop);
		void ShowSelectAllContextMenu(object context, Point relativePoint);
		void ShowContextMenu(SpreadsheetPane pane, SpreadsheetSelectionContextMenuArea area, Point relativePoint);
		void ShowContextMenu(SpreadsheetScrollRegion scrollRegion, Point relativePoint);
		void ShowContextMenu(SpreadsheetTabInfo tab, Point relativePoint);
		MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult);
		void VerifyLayout();
	}
}
