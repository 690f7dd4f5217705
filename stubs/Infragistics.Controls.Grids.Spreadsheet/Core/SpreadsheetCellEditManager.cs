// Stands in for the spreadsheet core's cell edit manager (the engine that starts and ends cell edit
// mode, keeps the edit cell's value and format and routes edit commands to the platform editor through
// the overridables below). Plain: edit mode is never entered, so the overridables are not called by it.
using System.Windows;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// What ending edit mode does to the active cell.
	/// </summary>
	internal enum SpreadsheetCellExitModeAction
	{
		UpdateActiveCell
	}

	/// <summary>
	/// The edit cell's format and the layout of its value.
	/// </summary>
	internal class SpreadsheetCellEditInfo
	{
		public Documents.Excel.WorksheetCellFormatData Format { get; set; }

		public SpreadsheetCellValueInfo ValueInfo { get; set; }
	}

	internal abstract class SpreadsheetCellEditManager
	{
		protected SpreadsheetCellEditManager(Spreadsheet spreadsheet)
		{
			this.Spreadsheet = spreadsheet;
		}

		internal Spreadsheet Spreadsheet { get; private set; }

		internal ExcelSheetPaneManager SheetManager
		{
			get { return this.Spreadsheet.SheetManager; }
		}

		/// <summary>
		/// The cell being edited.
		/// </summary>
		internal SpreadsheetCell EditCell { get; private set; }

		/// <summary>
		/// The pane the editor is shown in.
		/// </summary>
		internal SpreadsheetPane PaneForEditor { get; private set; }

		/// <summary>
		/// The format and value layout of the edit cell.
		/// </summary>
		internal SpreadsheetCellEditInfo EditInfo { get; private set; }

		internal Documents.Excel.CellFill EditCellFill { get; private set; }

		internal EditModeWorkbookFont EditModeFont { get; private set; }

		internal void OnEditorTextChanged()
		{
		}

		/// <summary>
		/// Ends edit mode; false when it could not be ended.
		/// </summary>
		internal bool EndEdit(SpreadsheetCellExitModeAction action, bool cancel, bool force, bool activateCell)
		{
			return true;
		}

		protected void UpdateEditModeFont()
		{
		}

		internal string GetActiveCellTextForFormulaBar()
		{
			return string.Empty;
		}

		internal void OnFormulaBarGotFocus()
		{
		}

		internal virtual bool CanRedo
		{
			get { return false; }
		}

		internal virtual bool CanUndo
		{
			get { return false; }
		}

		protected virtual bool IsCapableOfEditMode
		{
			get { return false; }
		}

		protected virtual double CalculatePreferredEditorWidth()
		{
			return 0;
		}

		protected virtual bool CanEnterEditMode(SpreadsheetPane pane)
		{
			return false;
		}

		protected virtual EditModeWorkbookFont CreateEditFont()
		{
			return null;
		}

		protected virtual void OnEnteredEditMode(string initialText, bool disableArrowKeyNavigation, bool skipShiftFocus, bool preserveStateForIme)
		{
		}

		protected virtual ISpreadsheetEditorValue GetCurrentValueOverride()
		{
			return null;
		}

		internal virtual void Initialize()
		{
		}

		internal virtual void InitializeNotInEditCellValue()
		{
		}

		protected virtual void OnBringEditCellIntoView()
		{
		}

		internal virtual void OnCellEditModeChanged()
		{
		}

		protected virtual void OnExitedEditMode()
		{
		}

		protected virtual void SetEditModeFontOverride(SpreadsheetCell editCell, EditModeWorkbookFont fontOverride)
		{
		}

		internal virtual void PositionCaret(Point relativePt, bool captureMouse)
		{
		}

		internal virtual void UpdateFormulaText()
		{
		}
	}

	internal abstract class SpreadsheetCellEditManager<TEditor> : SpreadsheetCellEditManager
		where TEditor : class
	{
		protected SpreadsheetCellEditManager(Spreadsheet spreadsheet)
			: base(spreadsheet)
		{
		}

		protected abstract TEditor Editor { get; }

		/// <summary>
		/// The editor of the current edit, if there is one.
		/// </summary>
		protected bool TryGetEditor(out TEditor editor)
		{
			editor = this.Editor;
			return editor != null;
		}

		protected virtual bool CanExecuteCommandOverride(SpreadsheetCommandType internalCommand, TEditor editor)
		{
			return false;
		}

		protected virtual bool ExecuteCommandOverride(SpreadsheetCommandType internalCommand, TEditor editor)
		{
			return false;
		}
	}
}
