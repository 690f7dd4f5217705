// Stands in for the rest of the spreadsheet core engine (Core.Spreadsheet's other partial parts: the
// workbook and worksheet state, panes, selection, edit mode, commands, keyboard and mouse processing,
// events). Plain: it keeps the values set on it, processes no input and raises nothing but its own
// property changes; when a view attaches it takes the view's cell edit manager, a workbook makes its first
// worksheet the active one, and the active worksheet gets its panes (through a new sheet pane manager,
// which the view is told of).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Infragistics.Documents.Excel;
using Infragistics.Undo;

namespace Infragistics.Controls.Grids.Core
{
	internal partial class Spreadsheet
	{
		private readonly ObservableCollection<SpreadsheetPane> _panes = new ObservableCollection<SpreadsheetPane>();
		private ISpreadsheetView _view;
		private Workbook _workbook;
		private Worksheet _activeWorksheet;

		public Spreadsheet()
		{
			this.PixelConverter = new PixelConverter();
			this.AllowAddWorksheet = true;
			this.AllowDeleteWorksheet = true;
			this.AreGridlinesVisible = true;
			this.AreHeadersVisible = true;
			this.IsFormulaBarVisible = true;
			this.IsEnterKeyNavigationEnabled = true;
			this.EnterKeyNavigationDirection = SpreadsheetEnterKeyNavigationDirection.Down;
			this.ZoomLevel = 100;
			this.ActiveCell = new SpreadsheetCell(0, 0);
		}

		public object ExternalObject { get; set; }

		/// <summary>
		/// The control that shows the spreadsheet; attaching one creates its cell edit manager.
		/// </summary>
		internal ISpreadsheetView View
		{
			get { return _view; }
			set
			{
				_view = value;
				this.CellEditManager = value != null ? value.CreateCellEditManager() : null;
				if (this.CellEditManager != null)
					this.CellEditManager.Initialize();
			}
		}

		internal PixelConverter PixelConverter { get; private set; }

		internal IList<SpreadsheetPane> Panes
		{
			get { return _panes; }
		}

		internal SpreadsheetCell ActiveCell { get; set; }
		internal SpreadsheetPane ActivePane { get; private set; }
		internal SpreadsheetSelection ActiveSelection { get; private set; }
		internal SpreadsheetCellRangeFormat ActiveSelectionCellRangeFormat { get; private set; }

		/// <summary>
		/// The worksheet shown; setting another one makes its panes.
		/// </summary>
		internal Worksheet ActiveWorksheet
		{
			get { return _activeWorksheet; }
			set
			{
				if (value == _activeWorksheet)
					return;

				_activeWorksheet = value;
				this.CreatePanes();
				this.OnPropertyChanged("ActiveWorksheet");
			}
		}

		internal bool AllowAddWorksheet { get; set; }
		internal bool AllowDeleteWorksheet { get; set; }
		internal bool AreGridlinesVisible { get; set; }
		internal bool AreHeadersVisible { get; set; }
		internal SpreadsheetCellEditMode CellEditMode { get; private set; }
		internal SpreadsheetCellEditManager CellEditManager { get; private set; }
		internal SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection { get; set; }
		internal int FixedDecimalPlaceCount { get; set; }
		internal bool IsEnterKeyNavigationEnabled { get; set; }
		internal bool IsFixedDecimalEnabled { get; set; }
		internal bool IsFormulaBarVisible { get; set; }
		internal bool IsInEditMode { get; private set; }
		internal bool IsInEndMode { get; set; }
		internal bool IsRenamingWorksheet { get; private set; }
		internal bool IsUndoEnabled { get; set; }
		internal string NameBoxValue { get; private set; }
		internal double NameBoxWidth { get; set; }
		internal object ResourceProvider { get; set; }
		internal Worksheet[] SelectedWorksheets { get; set; }
		internal SpreadsheetCellSelectionMode SelectionMode { get; set; }
		internal ExcelSheetPaneManager SheetManager { get; private set; }
		internal UndoManager UndoManager { get; set; }
		internal Point? ValidationInputMessagePosition { get; set; }

		/// <summary>
		/// The workbook shown; setting one makes its first worksheet the active one.
		/// </summary>
		internal Workbook Workbook
		{
			get { return _workbook; }
			set
			{
				_workbook = value;
				this.ActiveWorksheet = value != null ? value.Worksheets.FirstOrDefault() : null;
			}
		}

		internal int ZoomLevel { get; set; }
		internal bool MouseOperationWithCapture { get; private set; }

		internal event EventHandler<SpreadsheetCommandExecutingEventArgs> CommandExecuting;
		internal event EventHandler<SpreadsheetCommandExecutedEventArgs> CommandExecuted;
		internal event EventHandler<SpreadsheetEditModeEnteringEventArgs> EditModeEntering;
		internal event EventHandler<SpreadsheetEditModeEnteredEventArgs> EditModeEntered;
		internal event EventHandler<SpreadsheetEditModeExitingEventArgs> EditModeExiting;
		internal event EventHandler<SpreadsheetEditModeExitedEventArgs> EditModeExited;
		internal event EventHandler<SpreadsheetEditModeValidationErrorEventArgs> EditModeValidationError;
		internal event EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> EditRangePasswordNeeded;
		internal event EventHandler<SpreadsheetHyperlinkExecutingEventArgs> HyperlinkExecuting;
		internal event EventHandler<SpreadsheetSelectionChangedEventArgs> SelectionChanged;
		internal event EventHandler<SpreadsheetUserPromptDisplayingEventArgs> UserPromptDisplaying;
		internal event EventHandler<SpreadsheetWorkbookDirtiedEventArgs> WorkbookDirtied;

		/// <summary>
		/// Replaces the panes with those of the active worksheet, under a new sheet pane manager;
		/// the last (the scrolling) pane becomes the active one.
		/// </summary>
		private void CreatePanes()
		{
			ExcelSheetPaneManager oldManager = this.SheetManager;
			ExcelSheetPaneManager manager = null;

			_panes.Clear();
			if (_activeWorksheet != null)
			{
				manager = new ExcelSheetPaneManager { Worksheet = _activeWorksheet, RenderCache = _view != null ? _view.CreateRenderCache() : null };
				manager.CreatePanes(_panes);
			}

			this.SheetManager = manager;
			this.ActivePane = _panes.LastOrDefault();
			this.ActiveSelection = this.ActivePane != null ? this.ActivePane.Selection : null;
			foreach (SpreadsheetPane pane in _panes)
			{
				pane.RowScrollRegion.ActiveSelection = this.ActiveSelection;
				pane.ColumnScrollRegion.ActiveSelection = this.ActiveSelection;
			}

			if (_view != null)
				_view.OnSheetManagerChanged(oldManager, manager);

			this.OnPropertyChanged("ActivePane");
			this.OnPropertyChanged("ActiveSelection");
		}

		internal void BeginInit()
		{
		}

		internal void EndInit()
		{
		}

		internal void Initialize()
		{
		}

		internal void OnViewInitialized()
		{
		}

		internal void EnsureEditorHostIsInitialized()
		{
		}

		internal void ProcessPendingChangeNotification()
		{
		}

		internal SpreadsheetHitTestResult HitTest(Point point)
		{
			return null;
		}

		internal bool TryExitEditMode(bool acceptChanges)
		{
			return true;
		}

		internal void ForceExitEditMode(bool acceptChanges)
		{
		}

		internal bool CanExecuteCommand(SpreadsheetCommandType command, object parameter, bool checkEditor)
		{
			return false;
		}

		internal bool ExecuteCommand(SpreadsheetCommandType command, object parameter, System.Windows.FrameworkElement sourceElement)
		{
			return false;
		}

		/// <summary>
		/// Whether the formula bar's text must be checked against the edit cell again.
		/// </summary>
		internal bool NeedsFormulaBarValueVerification { get; set; }

		/// <summary>
		/// Whether underlining in the active cell uses the accounting styles (as its format does).
		/// </summary>
		internal bool ShouldUseAccountUnderlineForActiveCell()
		{
			return false;
		}

		internal bool ProcessKeyDown(Key key, ModifierKeys modifiers)
		{
			return false;
		}

		internal bool ProcessTextInput(string text)
		{
			return false;
		}

		internal bool ProcessMouseWheel(double delta, bool zoom)
		{
			return false;
		}

		internal static Point GetActiveCellKeyboardContextMenuPosition(SpreadsheetPane pane)
		{
			return new Point();
		}

		internal Grids.XamSpreadsheet ToPublic()
		{
			return this.ExternalObject as Grids.XamSpreadsheet;
		}
	}
}
