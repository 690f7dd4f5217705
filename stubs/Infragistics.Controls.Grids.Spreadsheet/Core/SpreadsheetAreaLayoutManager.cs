// Stands in for the spreadsheet core's area layout manager (the engine that lays out panes, headers,
// scroll bars, splitters, the tab area and the in-place editor and calls the platform layer through the
// overridables below). Plain: it takes the spreadsheet's sheet pane manager, creates a layer container for
// each pane and (with headers shown) for each row and column scroll region, lays the column headers along
// the top, the row headers down the left and the panes in the rest (frozen regions first, at their size),
// has each pane filled with its cells in view, and measures and arranges the containers; it creates no
// scroll bars, splitters, tab area, editor or input message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Controls.Grids.Primitives;

namespace Infragistics.Controls.Grids.Core
{
	internal abstract class SpreadsheetAreaLayoutManager
	{
		private Spreadsheet _spreadsheet;

		/// <summary>
		/// The spreadsheet laid out; setting it takes its sheet pane manager and lays out again.
		/// </summary>
		internal Spreadsheet Spreadsheet
		{
			get { return _spreadsheet; }
			set
			{
				_spreadsheet = value;
				this.VerifySheetManager();
				this.InvalidateMeasure();
			}
		}

		internal PixelConverter PixelConverter { get; set; }

		internal Rect RectWithinTabsAndScrollbars { get; set; }

		/// <summary>
		/// The height of the column headers and the width of the row headers.
		/// </summary>
		private const double ColumnHeaderHeight = 20;
		private const double RowHeaderWidth = 40;

		protected const int ZIndex_InPlaceEditorBackground = 10;
		protected const int ZIndex_InPlaceEditor = 11;
		protected const int ZIndex_ScrollBars = 20;
		protected const int ZIndex_Splitter = 30;
		protected const int ZIndex_SplitterIntersection = 31;
		protected const int ZIndex_SplitterPreview = 32;
		protected const int ZIndex_TabArea = 40;
		protected const int ZIndex_TabAreaSplitter = 41;
		protected const int ZIndex_InputMessage = 50;

		/// <summary>
		/// The header layers of the row (or column) scroll regions.
		/// </summary>
		internal class RowColumnInfo
		{
			public RowColumnInfo()
			{
				this.HeaderLayerInfos = new List<SheetLayerInfo<SpreadsheetScrollRegion>>();
			}

			public IList<SheetLayerInfo<SpreadsheetScrollRegion>> HeaderLayerInfos { get; private set; }
		}

		protected SpreadsheetAreaLayoutManager()
		{
			this.RowInfo = new RowColumnInfo();
			this.ColumnInfo = new RowColumnInfo();
			this.PaneInfos = new List<SheetLayerInfo<SpreadsheetPane>>();
		}

		protected RowColumnInfo RowInfo { get; private set; }

		protected RowColumnInfo ColumnInfo { get; private set; }

		protected IList<SheetLayerInfo<SpreadsheetPane>> PaneInfos { get; private set; }

		internal ExcelSheetPaneManager SheetPaneManager { get; set; }

		internal SpreadsheetTabManager TabManager { get; set; }

		/// <summary>
		/// The size of the last measure.
		/// </summary>
		internal Size LastMeasureSize { get; private set; }

		/// <summary>
		/// Takes the spreadsheet's current sheet pane manager.
		/// </summary>
		internal void VerifySheetManager()
		{
			ExcelSheetPaneManager manager = _spreadsheet != null ? _spreadsheet.SheetManager : null;
			if (manager == this.SheetPaneManager)
				return;

			ExcelSheetPaneManager oldManager = this.SheetPaneManager;
			this.SheetPaneManager = manager;
			this.OnSheetPaneManagerChanged(oldManager, manager);
		}

		/// <summary>
		/// Creates the layer containers of new panes (and scroll regions) and removes those of panes gone.
		/// </summary>
		private void VerifyLayers<T>(IList<SheetLayerInfo<T>> infos, IList<T> viewObjects, Func<T, ElementLayerContainer<T>> createLayer)
			where T : class
		{
			for (int i = infos.Count - 1; i >= 0; i--)
			{
				if (!viewObjects.Contains(infos[i].ViewObject))
				{
					this.OnLayerContainerRemoved(infos[i].LayerContainer);
					infos.RemoveAt(i);
				}
			}

			foreach (T viewObject in viewObjects)
			{
				if (!infos.Any(info => info.ViewObject == viewObject))
					infos.Add(new SheetLayerInfo<T> { ViewObject = viewObject, LayerContainer = createLayer(viewObject) });
			}
		}

		/// <summary>
		/// Gives each scroll region its extent along the axis, one after another from the start,
		/// and returns where each one starts.
		/// </summary>
		private static Dictionary<SpreadsheetScrollRegion, double> LayOutRegions(IEnumerable<SpreadsheetScrollRegion> regions, double start, double end)
		{
			Dictionary<SpreadsheetScrollRegion, double> offsets = new Dictionary<SpreadsheetScrollRegion, double>();
			double offset = start;
			foreach (SpreadsheetScrollRegion region in regions)
			{
				double room = Math.Max(0, end - offset);
				double extent = Math.Min(region.GetPreferredExtent(room), room);
				region.SetActualExtent(extent);
				offsets[region] = offset;
				offset += extent;
			}
			return offsets;
		}

		protected SpreadsheetPane GetInPlaceEditorPane()
		{
			return null;
		}

		internal void CancelElementDrag()
		{
			this.CancelElementDragOverride();
		}

		protected void OnElementDragMouseMove(Point panelPoint)
		{
		}

		protected void OnElementDragMouseUp()
		{
		}

		public virtual Size Arrange(Size finalSize)
		{
			foreach (SheetLayerInfo<SpreadsheetScrollRegion> info in this.RowInfo.HeaderLayerInfos.Concat(this.ColumnInfo.HeaderLayerInfos))
				this.ArrangeLayerContainer(info.LayerContainer, info.Bounds);

			foreach (SheetLayerInfo<SpreadsheetPane> info in this.PaneInfos)
				this.ArrangeLayerContainer(info.LayerContainer, info.Bounds);

			return finalSize;
		}

		protected virtual void CancelElementDragOverride()
		{ }

		protected virtual double GetRelativeWindowDpiOffsetX(double x)
		{ return default(double); }

		protected virtual double GetRelativeWindowDpiOffsetY(double y)
		{ return default(double); }

		protected virtual void InitializeSplitterIntersectionRect(Rect intersectionRect)
		{ }

		protected virtual void CreateInPlaceEditor()
		{ }

		protected virtual void RemoveInPlaceEditor()
		{ }

		protected virtual void MeasureInPlaceEditor(Size size)
		{ }

		protected virtual void ArrangeInPlaceEditor(Rect rect, Rect paneAreaClipRect)
		{ }

		protected virtual double GetPreferredInPlaceEditorHeight()
		{ return default(double); }

		protected virtual void CreateInPlaceEditorBackground()
		{ }

		protected virtual void RemoveInPlaceEditorBackground()
		{ }

		protected virtual void MeasureInPlaceEditorBackground(Size size)
		{ }

		protected virtual void ArrangeInPlaceEditorBackground(Rect backgroundRect, Rect paneAreaClipRect)
		{ }

		protected virtual void CreateInputMessageControl()
		{ }

		protected virtual void RemoveInputMessageControl()
		{ }

		protected virtual void MeasureInputMessageControl(Size size)
		{ }

		protected virtual void ArrangeInputMessageControl(Rect rect)
		{ }

		protected virtual double PreferredInputMessageControlHeight
		{ get { return default(double); } }

		protected virtual double PreferredInputMessageControlWidth
		{ get { return default(double); } }

		protected virtual void HideInputMessageControl()
		{ }

		protected virtual void ShowInputMessageControl(string message, string title)
		{ }

		protected virtual void InvalidateArrange()
		{ }

		protected virtual void InvalidateMeasure()
		{ }

		protected virtual Rect GetRelativeLayerBounds<T>(ElementLayerContainer<T> layer)
		{ return default(Rect); }

		protected virtual void MeasureLayerContainer<T>(ElementLayerContainer<T> layer, Size size)
		{ }

		protected virtual void ArrangeLayerContainer<T>(ElementLayerContainer<T> layer, Rect rect)
		{ }

		protected virtual ElementLayerContainer<SpreadsheetScrollRegion> CreateHeaderLayer(SpreadsheetScrollRegion scrollRegion)
		{ return default(ElementLayerContainer<SpreadsheetScrollRegion>); }

		protected virtual ElementLayerContainer<SpreadsheetPane> CreatePaneLayer(SpreadsheetPane pane)
		{ return default(ElementLayerContainer<SpreadsheetPane>); }

		protected virtual void OnLayerContainerRemoved<T>(ElementLayerContainer<T> layer)
		{ }

		public virtual Size Measure(Size availableSize)
		{
			this.LastMeasureSize = availableSize;
			this.VerifySheetManager();

			// An unbounded side is laid out empty.
			Size size = new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
				double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
			this.RectWithinTabsAndScrollbars = new Rect(size);

			IList<SpreadsheetPane> panes = this.SheetPaneManager != null ? _spreadsheet.Panes : new SpreadsheetPane[0];
			bool headers = _spreadsheet != null && _spreadsheet.AreHeadersVisible;
			List<SpreadsheetScrollRegion> rowRegions = panes.Select(pane => (SpreadsheetScrollRegion)pane.RowScrollRegion).Distinct().ToList();
			List<SpreadsheetScrollRegion> columnRegions = panes.Select(pane => (SpreadsheetScrollRegion)pane.ColumnScrollRegion).Distinct().ToList();

			this.VerifyLayers(this.PaneInfos, panes, this.CreatePaneLayer);
			this.VerifyLayers(this.RowInfo.HeaderLayerInfos, headers ? rowRegions : new List<SpreadsheetScrollRegion>(), this.CreateHeaderLayer);
			this.VerifyLayers(this.ColumnInfo.HeaderLayerInfos, headers ? columnRegions : new List<SpreadsheetScrollRegion>(), this.CreateHeaderLayer);

			double top = headers ? Math.Min(ColumnHeaderHeight, size.Height) : 0;
			double left = headers ? Math.Min(RowHeaderWidth, size.Width) : 0;
			Dictionary<SpreadsheetScrollRegion, double> rowOffsets = LayOutRegions(rowRegions, top, size.Height);
			Dictionary<SpreadsheetScrollRegion, double> columnOffsets = LayOutRegions(columnRegions, left, size.Width);

			foreach (SheetLayerInfo<SpreadsheetScrollRegion> info in this.RowInfo.HeaderLayerInfos)
				info.Bounds = new Rect(0, rowOffsets[info.ViewObject], left, info.ViewObject.ActualExtent);

			foreach (SheetLayerInfo<SpreadsheetScrollRegion> info in this.ColumnInfo.HeaderLayerInfos)
				info.Bounds = new Rect(columnOffsets[info.ViewObject], 0, info.ViewObject.ActualExtent, top);

			foreach (SheetLayerInfo<SpreadsheetPane> info in this.PaneInfos)
			{
				SpreadsheetPane pane = info.ViewObject;
				this.SheetPaneManager.VerifyVisibleCells(pane);
				info.Bounds = new Rect(columnOffsets[pane.ColumnScrollRegion], rowOffsets[pane.RowScrollRegion],
					pane.ColumnScrollRegion.ActualExtent, pane.RowScrollRegion.ActualExtent);
			}

			foreach (SheetLayerInfo<SpreadsheetScrollRegion> info in this.RowInfo.HeaderLayerInfos.Concat(this.ColumnInfo.HeaderLayerInfos))
				this.MeasureLayerContainer(info.LayerContainer, info.Bounds.Size);

			foreach (SheetLayerInfo<SpreadsheetPane> info in this.PaneInfos)
				this.MeasureLayerContainer(info.LayerContainer, info.Bounds.Size);

			return size;
		}

		protected virtual void OnSheetPaneManagerChanged(ExcelSheetPaneManager oldValue, ExcelSheetPaneManager newValue)
		{ }

		protected virtual void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{ }

		protected virtual void OnTabManagerChanged(SpreadsheetTabManager oldValue, SpreadsheetTabManager newValue)
		{ }

		protected virtual void RemoveScrollBar(IPlatformScrollBarAdapter scrollBar)
		{ }

		protected virtual void InitializeScrollBar(IPlatformScrollBarAdapter scrollBar, SpreadsheetScrollInfo scrollInfo)
		{ }

		protected virtual void MeasureScrollBar(IPlatformScrollBarAdapter scrollBar, Size size)
		{ }

		protected virtual double GetPreferredScrollBarHeight(IPlatformScrollBarAdapter scrollBar)
		{ return default(double); }

		protected virtual double GetPreferredScrollBarWidth(IPlatformScrollBarAdapter scrollBar)
		{ return default(double); }

		protected virtual IPlatformScrollBarAdapter CreateScrollBar(ScrollInfoOrientation orientation)
		{ return default(IPlatformScrollBarAdapter); }

		protected virtual void ArrangeScrollBar(IPlatformScrollBarAdapter scrollBar, Rect rect)
		{ }

		protected virtual void ArrangeSelectAllButton(Rect rect)
		{ }

		protected virtual void CreateSelectAllButton()
		{ }

		protected virtual void RemoveSelectAllButton()
		{ }

		protected virtual void MeasureSelectAllButton(Size size)
		{ }

		protected virtual void InvalidateSelectAllButton()
		{ }

		protected virtual void ArrangeSplitter(bool isRow, Rect rect)
		{ }

		protected virtual void MeasureSplitter(bool isRow, Size size)
		{ }

		protected virtual void CreateSplitter(bool isRow)
		{ }

		protected virtual void RemoveSplitter(bool isRow)
		{ }

		protected virtual void InitializeSplitter(bool isRow, bool isEnabled, SpreadsheetScrollRegion regionBefore, SpreadsheetScrollRegion regionAfter)
		{ }

		protected virtual double GetPreferredSplitterThickness(bool isRow)
		{ return default(double); }

		protected virtual void ArrangeSplitterIntersection(Rect rect)
		{ }

		protected virtual void MeasureSplitterIntersection(Size size)
		{ }

		protected virtual void RemoveSplitterIntersection()
		{ }

		protected virtual void CreateSplitterIntersection()
		{ }

		protected virtual void CreateSplitterPreview(bool isRow)
		{ }

		protected virtual void ArrangeSplitterPreview(bool isRow, Rect rect)
		{ }

		protected virtual void RemoveSplitterPreview(bool isRow)
		{ }

		protected virtual void MeasureSplitterPreview(bool isRow, Size size)
		{ }

		protected virtual bool StartDragOverride(SpreadsheetCursor cursor)
		{ return default(bool); }

		protected virtual void ArrangeTabAreaBackground(Rect rect)
		{ }

		protected virtual void RemoveTabAreaBackground()
		{ }

		protected virtual void CreateTabAreaBackground()
		{ }

		protected virtual void MeasureTabAreaBackground(Size size)
		{ }

		protected virtual void ArrangeTabAreaBorder(Rect rect)
		{ }

		protected virtual void MeasureTabAreaBorder(Size size)
		{ }

		protected virtual void RemoveTabAreaBorder()
		{ }

		protected virtual void CreateTabAreaBorder()
		{ }

		protected virtual double PreferredTabAreaBorderHeight
		{ get { return default(double); } }

		protected virtual void ArrangeTabItemArea(Rect rect)
		{ }

		protected virtual void MeasureTabItemArea(Size size)
		{ }

		protected virtual double PreferredTabItemAreaWidth
		{ get { return default(double); } }

		protected virtual double PreferredTabItemAreaHeight
		{ get { return default(double); } }

		protected virtual void RemoveTabItemArea()
		{ }

		protected virtual void CreateTabItemArea()
		{ }

		protected virtual void ArrangeTabItemAreaSplitter(Rect rect)
		{ }

		protected virtual void RemoveTabItemAreaSplitter()
		{ }

		protected virtual void CreateTabItemAreaSplitter()
		{ }

		protected virtual void MeasureTabItemAreaSplitter(Size size)
		{ }

		protected virtual double PreferredTabItemAreaSplitterHeight
		{ get { return default(double); } }

		protected virtual double PreferredTabItemAreaSplitterWidth
		{ get { return default(double); } }

		protected virtual Point TransformPointFromPanel(SheetLayerInfo<SpreadsheetPane> paneLayer, Point panelPoint)
		{ return default(Point); }

		protected virtual Point TransformPointFromControl(Point controlPoint)
		{ return default(Point); }

		protected virtual Point TransformPointFromPanel(SheetLayerInfo<SpreadsheetScrollRegion> paneLayer, Point panelPoint)
		{ return default(Point); }

		protected virtual Rect TransformBoundsToPanel(SheetLayerInfo<SpreadsheetPane> paneLayer, Rect panelPanelBounds)
		{ return default(Rect); }

		protected virtual Point TransformPointToPanel(SheetLayerInfo<SpreadsheetPane> paneLayer, Point panelPanelPoint)
		{ return default(Point); }
	}
}
