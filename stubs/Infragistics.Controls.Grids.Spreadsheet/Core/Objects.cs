// Stands in for the spreadsheet core's objects behind the public wrappers (panes, scroll regions,
// selection, the selection's format, hit-test results, the sheet pane manager, worksheet tabs) and its
// event arguments. Plain holders of what the wrappers read and set; the sheet pane manager makes the
// worksheet's panes (one, or one for each frozen part) and fills a pane with the stored values of the
// cells in view, and a scroll region shows the rows (columns), of the sheet's default size, that fill the
// extent it is laid out in. No scrolling, selection, hit testing or formats.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Security;
using Infragistics.Collections;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Base of the core objects: each knows the public object that wraps it.
	/// </summary>
	internal abstract class SpreadsheetObjectBase : PropertyChangeNotifierExtended, IWidgetInternalObject
	{
		public object ExternalObject { get; set; }
	}

	internal class SpreadsheetPane : SpreadsheetObjectBase
	{
		public SpreadsheetPane(SpreadsheetColumnScrollRegion columnScrollRegion, SpreadsheetRowScrollRegion rowScrollRegion)
		{
			this.ColumnScrollRegion = columnScrollRegion;
			this.RowScrollRegion = rowScrollRegion;
			this.Selection = new SpreadsheetSelection();
			this.CellValuesInternal = new List<SpreadsheetCellValueInfo>();
		}

		public SpreadsheetColumnScrollRegion ColumnScrollRegion { get; private set; }
		public SpreadsheetRowScrollRegion RowScrollRegion { get; private set; }
		public SpreadsheetSelection Selection { get; private set; }
		public SpreadsheetCellRange VisibleRange { get; internal set; }

		/// <summary>
		/// The sheet pane manager the pane belongs to.
		/// </summary>
		public ExcelSheetPaneManager Owner { get; internal set; }

		/// <summary>
		/// The values of the visible cells, by row and column.
		/// </summary>
		public MDList<SpreadsheetCellValueInfo> CellValueArray { get; internal set; }

		/// <summary>
		/// The visible cells whose value breaks their data validation.
		/// </summary>
		public MDBitArray InvalidCellArray { get; internal set; }

		public SpreadsheetCellRenderInfoArray CellFillArray { get; internal set; }

		public SpreadsheetGridLinePen GridlinePen { get; internal set; }

		public IList<SpreadsheetCellValueInfo> CellValuesInternal { get; internal set; }

		public int CellTextArrangeVersion { get; set; }

		public bool HideActiveCellContent { get; internal set; }

		internal Grids.SpreadsheetPane ToPublic()
		{
			return this.ExternalObject as Grids.SpreadsheetPane;
		}

		public void ScrollCellIntoView(SpreadsheetCell cell)
		{
		}

		public void ScrollColumnIntoView(int index)
		{
		}

		public void ScrollRangeIntoView(SpreadsheetCellRange range)
		{
		}

		public void ScrollRowIntoView(int index)
		{
		}
	}

	internal abstract class SpreadsheetScrollRegion : SpreadsheetObjectBase
	{
		private readonly List<WorksheetItemPosition> _actualItemPositions = new List<WorksheetItemPosition>();

		protected SpreadsheetScrollRegion()
		{
			this.ZoomLevel = 1d;
			this.PixelSizeX = 1d;
			this.PixelSizeY = 1d;
			this.ScrollInfo = new SpreadsheetScrollInfo();
		}

		public double ActualExtent { get; internal set; }
		public int StartIndex { get; internal set; }
		public int EndIndex { get; internal set; }
		public bool IsFrozen { get; internal set; }

		/// <summary>
		/// The rows (or columns) in view with their positions.
		/// </summary>
		public IList<WorksheetItemPosition> ActualItemPositions
		{
			get { return _actualItemPositions; }
		}

		public abstract bool IsRowHeader { get; }

		/// <summary>
		/// The zoom factor: 1 at 100%.
		/// </summary>
		public double ZoomLevel { get; internal set; }

		/// <summary>
		/// The size of a device pixel in logical pixels, across and down.
		/// </summary>
		public double PixelSizeX { get; internal set; }
		public double PixelSizeY { get; internal set; }

		public int? HotTrackedIndex { get; internal set; }
		public int? ItemBeingResized { get; internal set; }
		public double ItemBeingResizedRelativeEdge { get; internal set; }

		/// <summary>
		/// The extent the headers' content asks for.
		/// </summary>
		public double PreferredHeaderExtent { get; set; }

		public ISpreadsheetResourceProvider ResourceProvider { get; internal set; }

		public ExcelSheetPaneManager SheetPaneOwner { get; internal set; }

		public SpreadsheetScrollInfo ScrollInfo { get; private set; }

		public SpreadsheetSelection ActiveSelection { get; internal set; }

		public System.Windows.Media.Transform ZoomTransform { get; internal set; }

		/// <summary>
		/// The extent of one row (column): the sheet's default 20 (64) pixels.
		/// </summary>
		public abstract double ItemExtent { get; }

		/// <summary>
		/// The extent the region takes of the given one: a frozen region its frozen items, a
		/// scrolling region all of it.
		/// </summary>
		internal double GetPreferredExtent(double available)
		{
			return this.IsFrozen ? (this.EndIndex - this.StartIndex + 1) * this.ItemExtent : available;
		}

		/// <summary>
		/// Takes the extent the region is laid out in: a scrolling region shows the items from its
		/// start that fill it (the last one in part).
		/// </summary>
		internal void SetActualExtent(double extent)
		{
			if (!this.IsFrozen)
				this.EndIndex = this.StartIndex + (int)Math.Ceiling(extent / this.ItemExtent) - 1;

			this.ActualExtent = extent;
			_actualItemPositions.Clear();
			for (int index = this.StartIndex; index <= this.EndIndex; index++)
				_actualItemPositions.Add(new WorksheetItemPosition(index));
		}

		/// <summary>
		/// The edges of the items in view relative to the region: one more entry than items, none
		/// when no item is in view.
		/// </summary>
		public double[] GetRelativeItemPositions(bool includeHidden, bool includeLast)
		{
			int count = _actualItemPositions.Count;
			double[] positions = new double[count == 0 ? 0 : count + 1];
			for (int i = 0; i < positions.Length; i++)
				positions[i] = i * this.ItemExtent;
			return positions;
		}

		/// <summary>
		/// The leading (or trailing) edge of an item relative to the region.
		/// </summary>
		public double GetRelativeOffset(int index, bool leadingEdge)
		{
			return (index - this.StartIndex + (leadingEdge ? 0 : 1)) * this.ItemExtent;
		}

		public bool HasAnyVisibleSelection()
		{
			return false;
		}

		public SpreadsheetHeaderState GetHeaderState(int index)
		{
			return SpreadsheetHeaderState.Normal;
		}

		/// <summary>
		/// The text of a header: the row number or the column letters.
		/// </summary>
		public string GetHeaderText(int index)
		{
			return this.IsRowHeader ? (index + 1).ToString() : SpreadsheetCellRange.GetColumnName(index);
		}

		public bool IsPreviousItemHidden(int index, bool ignoreFrozen)
		{
			return false;
		}

		public bool IsNextItemHidden(int index, bool ignoreFrozen)
		{
			return false;
		}

		internal Grids.SpreadsheetScrollRegion ToPublic()
		{
			return this.ExternalObject as Grids.SpreadsheetScrollRegion;
		}
	}

	internal class SpreadsheetColumnScrollRegion : SpreadsheetScrollRegion
	{
		public override bool IsRowHeader
		{
			get { return false; }
		}

		public override double ItemExtent
		{
			get { return 64; }
		}
	}

	internal class SpreadsheetRowScrollRegion : SpreadsheetScrollRegion
	{
		public override bool IsRowHeader
		{
			get { return true; }
		}

		public override double ItemExtent
		{
			get { return 20; }
		}
	}

	/// <summary>
	/// A row or column in view.
	/// </summary>
	internal struct WorksheetItemPosition
	{
		public WorksheetItemPosition(int index)
			: this()
		{
			this.Index = index;
		}

		public int Index { get; private set; }
	}

	internal class SpreadsheetSelection : SpreadsheetObjectBase
	{
		private readonly ObservableCollection<SpreadsheetCellRange> _cellRanges = new ObservableCollection<SpreadsheetCellRange>();

		public IList<SpreadsheetCellRange> CellRanges
		{
			get { return _cellRanges; }
		}

		public SpreadsheetCell ActiveCell { get; private set; }

		public int ActiveCellRangeIndex { get; private set; }

		public SpreadsheetCellRange ActiveCellAsRange
		{
			get { return new SpreadsheetCellRange(this.ActiveCell.Row, this.ActiveCell.Column); }
		}

		public bool AddActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells)
		{
			_cellRanges.Add(range);
			return this.SetActiveCell(activeCell, _cellRanges.Count - 1);
		}

		public void AddCellRange(SpreadsheetCellRange range, bool extendRangeForMergedCells)
		{
			_cellRanges.Add(range);
		}

		public bool ClearCellRanges()
		{
			bool hadRanges = _cellRanges.Count > 0;
			_cellRanges.Clear();
			return hadRanges;
		}

		public bool ReplaceActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells)
		{
			if (this.ActiveCellRangeIndex < _cellRanges.Count)
				_cellRanges[this.ActiveCellRangeIndex] = range;
			else
				_cellRanges.Add(range);
			return this.SetActiveCell(activeCell, this.ActiveCellRangeIndex);
		}

		public bool ResetSelection(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells)
		{
			_cellRanges.Clear();
			_cellRanges.Add(range);
			return this.SetActiveCell(activeCell, 0);
		}

		public bool ResetSelection(IEnumerable<SpreadsheetCellRange> ranges, SpreadsheetCell activeCell, int newActiveRangeIndex, bool extendRangeForMergedCells)
		{
			_cellRanges.Clear();
			foreach (SpreadsheetCellRange range in ranges)
				_cellRanges.Add(range);
			return this.SetActiveCell(activeCell, newActiveRangeIndex);
		}

		/// <summary>
		/// Makes the cell active in the given range (or the first range holding it); false when no
		/// range holds the cell.
		/// </summary>
		public bool SetActiveCell(SpreadsheetCell cell, int? rangeIndex)
		{
			int index = rangeIndex ?? -1;
			if (index < 0)
			{
				for (int i = 0; i < _cellRanges.Count && index < 0; i++)
					if (_cellRanges[i].Contains(cell))
						index = i;
			}

			if (index < 0 || index >= _cellRanges.Count || !_cellRanges[index].Contains(cell))
				return false;

			this.ActiveCell = cell;
			this.ActiveCellRangeIndex = index;
			this.OnPropertyChanged("ActiveCell");
			return true;
		}
	}

	internal class SpreadsheetCellRangeFormat : SpreadsheetObjectBase
	{
		public HorizontalCellAlignment Alignment { get; set; }
		public CellFill Fill { get; set; }
		public IWorkbookFont Font { get; internal set; }
		public string FormatString { get; set; }
		public int Indent { get; set; }
		public ExcelDefaultableBoolean Locked { get; set; }
		public int Rotation { get; set; }
		public ExcelDefaultableBoolean ShrinkToFit { get; set; }
		public WorkbookStyle Style { get; set; }
		public VerticalCellAlignment VerticalAlignment { get; set; }
		public ExcelDefaultableBoolean WrapText { get; set; }

		public void SetBorders(SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle)
		{
		}
	}

	internal class SpreadsheetHitTestResult : SpreadsheetObjectBase
	{
	}

	/// <summary>
	/// Holds the panes of the active worksheet.
	/// </summary>
	internal class ExcelSheetPaneManager
	{
		public Worksheet Worksheet { get; internal set; }

		public SpreadsheetRenderCache RenderCache { get; internal set; }

		/// <summary>
		/// Makes the worksheet's panes, each with its public wrapper: one, or with frozen panes one
		/// for each part (the frozen rows above, the frozen columns left), row by row.
		/// </summary>
		internal void CreatePanes(IList<SpreadsheetPane> panes)
		{
			WorksheetDisplayOptions options = this.Worksheet.DisplayOptions;
			int frozenRows = options.PanesAreFrozen ? options.FrozenPaneSettings.FrozenRows : 0;
			int frozenColumns = options.PanesAreFrozen ? options.FrozenPaneSettings.FrozenColumns : 0;

			List<SpreadsheetRowScrollRegion> rowRegions = this.CreateScrollRegions(frozenRows, () =>
			{
				var region = new SpreadsheetRowScrollRegion();
				new Grids.SpreadsheetRowScrollRegion(region);
				return region;
			});
			List<SpreadsheetColumnScrollRegion> columnRegions = this.CreateScrollRegions(frozenColumns, () =>
			{
				var region = new SpreadsheetColumnScrollRegion();
				new Grids.SpreadsheetColumnScrollRegion(region);
				return region;
			});

			foreach (SpreadsheetRowScrollRegion rowRegion in rowRegions)
			{
				foreach (SpreadsheetColumnScrollRegion columnRegion in columnRegions)
				{
					SpreadsheetPane pane = new SpreadsheetPane(columnRegion, rowRegion) { Owner = this };
					new Grids.SpreadsheetPane(pane);
					new Grids.SpreadsheetSelection(pane.Selection);
					panes.Add(pane);
				}
			}
		}

		private List<T> CreateScrollRegions<T>(int frozenCount, Func<T> create)
			where T : SpreadsheetScrollRegion
		{
			List<T> regions = new List<T>();
			if (frozenCount > 0)
			{
				T frozen = create();
				frozen.IsFrozen = true;
				frozen.EndIndex = frozenCount - 1;
				regions.Add(frozen);
			}

			T scrolling = create();
			scrolling.StartIndex = frozenCount;
			regions.Add(scrolling);

			foreach (T region in regions)
				region.SheetPaneOwner = this;
			return regions;
		}

		/// <summary>
		/// Fills the pane with the cells in view of its regions: the values stored in the worksheet,
		/// no invalid data, no fills or borders, and the gridline pen.
		/// </summary>
		internal void VerifyVisibleCells(SpreadsheetPane pane)
		{
			SpreadsheetRowScrollRegion rows = pane.RowScrollRegion;
			SpreadsheetColumnScrollRegion columns = pane.ColumnScrollRegion;
			MDList<SpreadsheetCellValueInfo> values = new MDList<SpreadsheetCellValueInfo>();
			List<SpreadsheetCellValueInfo> valueList = new List<SpreadsheetCellValueInfo>();

			for (int rowIndex = rows.StartIndex; rowIndex <= rows.EndIndex; rowIndex++)
			{
				WorksheetRow row = this.Worksheet.Rows.GetIfCreated(rowIndex);
				if (row == null)
					continue;

				for (int columnIndex = columns.StartIndex; columnIndex <= columns.EndIndex; columnIndex++)
				{
					WorksheetCell cell = row.Cells.GetIfCreated(columnIndex);
					if (cell == null || cell.Value == null)
						continue;

					SpreadsheetCellValueInfo info = new SpreadsheetCellValueInfo
					{
						StartRowIndex = rowIndex,
						EndRowIndex = rowIndex,
						StartColumnIndex = columnIndex,
						EndColumnIndex = columnIndex,
						ColumnIndexForValue = columnIndex,
						Value = cell.Value
					};

					// The value array counts from one.
					values[rowIndex - rows.StartIndex + 1, columnIndex - columns.StartIndex + 1] = info;
					valueList.Add(info);
				}
			}

			pane.VisibleRange = new SpreadsheetCellRange(rows.StartIndex, columns.StartIndex, rows.EndIndex, columns.EndIndex);
			pane.CellValueArray = values;
			pane.InvalidCellArray = new MDBitArray();
			pane.CellFillArray = new SpreadsheetCellRenderInfoArray(rows.EndIndex - rows.StartIndex + 3, columns.EndIndex - columns.StartIndex + 3);
			pane.GridlinePen = new SpreadsheetGridLinePen();
			pane.CellValuesInternal = valueList;
		}

		public object GetCellValue(SpreadsheetCell cell)
		{
			return null;
		}

		public SpreadsheetCellEditInfo CreateCellEditInfo(SpreadsheetCell cell)
		{
			return new SpreadsheetCellEditInfo() { Format = new WorksheetCellFormatData(), ValueInfo = new SpreadsheetCellValueInfo() };
		}

		public bool HasPendingZoomToSelection { get; internal set; }

		public void ProcessPendingZoomToSelection()
		{
		}

		public bool HasSingleSelectionWithAllRowsAndColumns { get; internal set; }
	}

	/// <summary>
	/// A worksheet's tab.
	/// </summary>
	internal class SpreadsheetTabInfo
	{
		/// <summary>
		/// The element that shows the tab.
		/// </summary>
		public object Element { get; internal set; }
	}

	/// <summary>
	/// Renames a worksheet in its tab.
	/// </summary>
	internal abstract class SpreadsheetTabEditManager
	{
	}

	/// <summary>
	/// The worksheet tabs.
	/// </summary>
	internal class SpreadsheetTabManager : SpreadsheetObjectBase
	{
	}

	/// <summary>
	/// Where in the selection a context menu was asked for.
	/// </summary>
	internal enum SpreadsheetSelectionContextMenuArea
	{
		Cell,
		Column,
		Row
	}

	internal class SpreadsheetCommandExecutingEventArgs : CancellableEventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCommandType Command { get; set; }
		public object CommandParameter { get; set; }
		public object SourceElement { get; set; }
	}

	internal class SpreadsheetCommandExecutedEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCommandType Command { get; set; }
		public object CommandParameter { get; set; }
		public object SourceElement { get; set; }
	}

	internal class SpreadsheetEditModeEnteringEventArgs : CancellableEventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCell Cell { get; set; }
	}

	internal class SpreadsheetEditModeEnteredEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCell Cell { get; set; }
	}

	internal class SpreadsheetEditModeExitingEventArgs : CancellableEventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCell Cell { get; set; }
		public bool AcceptChanges { get; set; }
		public bool CanCancel { get; set; }
	}

	internal class SpreadsheetEditModeExitedEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCell Cell { get; set; }
	}

	internal class SpreadsheetEditModeValidationErrorEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetCell Cell { get; set; }
		public SpreadsheetEditModeValidationErrorAction Action { get; set; }
		public bool CanStayInEditMode { get; set; }
		public DataValidationRule ValidationRule { get; set; }
	}

	internal class SpreadsheetEditRangePasswordNeededEventArgs : CancellableEventArgs
	{
		public object ExternalObject { get; set; }

		public IList<WorksheetProtectedRange> Ranges { get; set; }

		/// <summary>
		/// Unprotects the ranges with the password. Plain: no range is ever protected here, so there is
		/// nothing to unprotect.
		/// </summary>
		public void Unprotect(string password)
		{
		}

		public void Unprotect(SecureString password)
		{
		}
	}

	internal class SpreadsheetHyperlinkExecutingEventArgs : CancellableEventArgs
	{
		public object ExternalObject { get; set; }

		public WorksheetHyperlink Hyperlink { get; set; }
		public string WorkingDirectory { get; set; }
	}

	internal class SpreadsheetSelectionChangedEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public SpreadsheetPane Pane { get; set; }
	}

	internal class SpreadsheetUserPromptDisplayingEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

		public bool CanCancel { get; set; }
		public bool Cancel { get; set; }
		public string Caption { get; set; }
		public bool DisplayMessage { get; set; }
		public Exception Exception { get; set; }
		public string Message { get; set; }
		public SpreadsheetUserPromptTrigger Trigger { get; set; }
	}

	internal class SpreadsheetWorkbookDirtiedEventArgs : EventArgs
	{
		public object ExternalObject { get; set; }

	}

	internal class WorkbookDataObjectPastingEventArgs : CancellableEventArgs
	{
		public System.Windows.IDataObject DataObject { get; set; }

		public string FormatToApply { get; set; }

		public bool IsDragDrop { get; set; }
	}
}
