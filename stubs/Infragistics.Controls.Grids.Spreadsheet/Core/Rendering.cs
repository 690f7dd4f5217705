// Stands in for the spreadsheet core's rendering framework that the render layers of part 034 derive
// from and draw through (element layers, their view, the layer containers, the graphics surface,
// resource ids, header states, cell value infos). Plain: a pane's layer container creates the pane's
// gridline, cell value, invalid data and interaction overlay layers, a header's container its background
// and gridline layers, each shown by a view element that hands measure, arrange, render and unload on to
// its layer. The graphics draw on the view's drawing context; with no brushes from the resource provider
// stand-in, shapes named by a resource id are drawn in the system's dark control colour.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Grids.Core
{
	internal enum RenderLayerType
	{
		Background,
		Borders,
		Foreground
	}

	/// <summary>
	/// The predefined layers of a pane or header, bottom to top.
	/// </summary>
	internal enum PredefinedSpreadsheetLayers
	{
		CellBackgrounds,
		Gridlines,
		CellValues,
		InvalidData,
		InteractionOverlay
	}

	internal enum SpreadsheetHeaderState
	{
		Normal,
		HasCellsWithSelection,
		IsSelected,
		IsHotTracked,
		IsHotTrackedSelected
	}

	internal enum SpreadsheetResourceId
	{
		ActiveRegionBorder,
		ColumnHeaderBackground,
		ColumnHeaderForeground,
		ColumnHeaderGridlines,
		ColumnHeaderHotTrackBackground,
		ColumnHeaderHotTrackForeground,
		ColumnHeaderHotTrackGridlines,
		ColumnHeaderHotTrackSelectedForeground,
		ColumnHeaderSelectedBackground,
		ColumnHeaderSelectedCellsGridlines,
		ColumnHeaderSelectedForeground,
		ColumnHeaderSelectedGridlines,
		ColumnHeaderWithSelectedCellsBackground,
		ColumnHeaderWithSelectedCellsForeground,
		InactiveRegionBorder,
		InvalidDataBorder,
		RowHeaderBackground,
		RowHeaderForeground,
		RowHeaderGridlines,
		RowHeaderHotTrackBackground,
		RowHeaderHotTrackForeground,
		RowHeaderHotTrackGridlines,
		RowHeaderHotTrackSelectedForeground,
		RowHeaderSelectedBackground,
		RowHeaderSelectedCellsGridlines,
		RowHeaderSelectedForeground,
		RowHeaderSelectedGridlines,
		RowHeaderWithSelectedCellsBackground,
		RowHeaderWithSelectedCellsForeground
	}

	/// <summary>
	/// The surface a render layer draws on.
	/// </summary>
	internal interface ISpreadsheetGraphics
	{
		void DrawLine(CellBorderPen pen, SpreadsheetResourceId brushId, double pixelSize, double x1, double y1, double x2, double y2);

		void DrawLine(double thickness, Color color, double pixelSize, double x1, double y1, double x2, double y2);

		void DrawLine(SpreadsheetGridLinePen pen, double pixelSize, double x1, double y1, double x2, double y2);

		void DrawEllipse(double thickness, SpreadsheetResourceId brushId, double pixelSize, double x, double y, double width, double height);

		void FillRectangle(SpreadsheetResourceId brushId, double x, double y, double width, double height);
	}

	/// <summary>
	/// Supplies the brushes of the resource ids; raises ResourceVersion when they change.
	/// </summary>
	internal interface ISpreadsheetResourceProvider : System.ComponentModel.INotifyPropertyChanged
	{
	}

	/// <summary>
	/// The pen of the gridlines.
	/// </summary>
	internal class SpreadsheetGridLinePen
	{
	}

	/// <summary>
	/// How a cell's accounting underline is drawn.
	/// </summary>
	internal class AccountingUnderlineInfo
	{
		public bool IsSingle { get; set; }
		public double Thickness { get; set; }
		public bool ClipToTextArea { get; set; }
	}

	/// <summary>
	/// A cell's fill and left/top borders, for the gridline layer.
	/// </summary>
	internal struct SpreadsheetCellRenderInfo
	{
		public object Background { get; set; }
		public Documents.Excel.CellBorderLineStyle? LeftBorderStyle { get; set; }
		public Documents.Excel.CellBorderLineStyle? TopBorderStyle { get; set; }
	}

	/// <summary>
	/// The render infos of the visible cells, by row and column; a new array's cells have no fill and no borders.
	/// </summary>
	internal class SpreadsheetCellRenderInfoArray
	{
		private readonly SpreadsheetCellRenderInfo[,] _items;

		public SpreadsheetCellRenderInfoArray(int rows, int columns)
		{
			_items = new SpreadsheetCellRenderInfo[rows, columns];
			for (int row = 0; row < rows; row++)
				for (int column = 0; column < columns; column++)
					_items[row, column] = new SpreadsheetCellRenderInfo { LeftBorderStyle = Documents.Excel.CellBorderLineStyle.None, TopBorderStyle = Documents.Excel.CellBorderLineStyle.None };
		}

		public SpreadsheetCellRenderInfo this[int row, int column]
		{
			get { return _items[row, column]; }
		}
	}

	/// <summary>
	/// The platform element that shows a render layer.
	/// </summary>
	internal interface IRendererElementLayerView<TViewModel, TGraphics>
	{
	}

	/// <summary>
	/// A layer of a pane or header that renders through the view it is shown in.
	/// </summary>
	internal abstract class SpreadsheetRendererElementLayer<TViewModel>
		where TViewModel : class
	{
		protected SpreadsheetRendererElementLayer()
		{
		}

		protected SpreadsheetRendererElementLayer(TViewModel viewModel, IRendererElementLayerView<TViewModel, ISpreadsheetGraphics> view, PredefinedSpreadsheetLayers layer)
		{
			this.ViewModel = viewModel;
			this.View = view;
			this.Layer = layer;
		}

		internal TViewModel ViewModel { get; private set; }

		internal IRendererElementLayerView<TViewModel, ISpreadsheetGraphics> View { get; private set; }

		internal PredefinedSpreadsheetLayers Layer { get; private set; }

		/// <summary>
		/// Gives a layer made without arguments the pane (or scroll region) it shows, its view and its place.
		/// </summary>
		internal void Initialize(TViewModel viewModel, IRendererElementLayerView<TViewModel, ISpreadsheetGraphics> view, PredefinedSpreadsheetLayers layer)
		{
			this.ViewModel = viewModel;
			this.View = view;
			this.Layer = layer;
		}

		internal void OnUnloaded()
		{
			this.OnUnloadedOverride();
		}

		internal abstract RenderLayerType LayerType { get; }

		internal abstract SpreadsheetRenderCache RenderCache { get; }

		internal virtual Rect AdjustRectForClip(Rect elementRect)
		{
			return elementRect;
		}

		protected internal virtual Size MeasureOverride(Size availableSize)
		{
			return new Size();
		}

		protected internal virtual Rect ArrangeOverride(Size finalSize)
		{
			return new Rect(finalSize);
		}

		protected virtual void OnUnloadedOverride()
		{
		}

		internal abstract void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset);

		/// <summary>
		/// Asks the view to render the layer again.
		/// </summary>
		protected void InvalidateRender()
		{
			UIElement view = this.View as UIElement;
			if (view != null)
				view.InvalidateVisual();
		}

		protected void InvalidateArrange()
		{
			UIElement view = this.View as UIElement;
			if (view != null)
				view.InvalidateArrange();
		}

		protected void InvalidateLayout()
		{
			UIElement view = this.View as UIElement;
			if (view != null)
				view.InvalidateMeasure();
		}
	}

	/// <summary>
	/// The element that shows one layer: it measures, arranges and renders through the layer, and tells it when unloaded.
	/// </summary>
	internal class SpreadsheetElementLayerView<TViewModel> : FrameworkElement, IRendererElementLayerView<TViewModel, ISpreadsheetGraphics>
		where TViewModel : class
	{
		private readonly PixelConverter _pixelConverter = new PixelConverter();

		public SpreadsheetElementLayerView()
		{
			this.Unloaded += (s, e) =>
			{
				if (this.Layer != null)
					this.Layer.OnUnloaded();
			};
		}

		internal SpreadsheetRendererElementLayer<TViewModel> Layer { get; set; }

		/// <summary>
		/// The view of a layer made for it (a new view when none is given).
		/// </summary>
		internal static SpreadsheetElementLayerView<TViewModel> Create(Func<SpreadsheetElementLayerView<TViewModel>, SpreadsheetRendererElementLayer<TViewModel>> createLayer, SpreadsheetElementLayerView<TViewModel> view = null)
		{
			view = view ?? new SpreadsheetElementLayerView<TViewModel>();
			view.Layer = createLayer(view);
			return view;
		}

		/// <summary>
		/// The view of a layer made without arguments, which is given its pane (or scroll region), the view and its place.
		/// </summary>
		internal static SpreadsheetElementLayerView<TViewModel> Create(SpreadsheetRendererElementLayer<TViewModel> layer, TViewModel viewModel, PredefinedSpreadsheetLayers place)
		{
			return Create(view =>
			{
				layer.Initialize(viewModel, view, place);
				return layer;
			});
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			return this.Layer != null ? this.Layer.MeasureOverride(availableSize) : new Size();
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (this.Layer != null)
				this.Layer.ArrangeOverride(finalSize);
			return finalSize;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			if (this.Layer != null && this.Layer.ViewModel != null)
				this.Layer.Render(new SpreadsheetDrawingContextGraphics(drawingContext), _pixelConverter, this.Layer.AdjustRectForClip(new Rect(this.RenderSize)), new Point());
		}
	}

	/// <summary>
	/// Draws a layer's lines and shapes on a WPF drawing context.
	/// </summary>
	internal class SpreadsheetDrawingContextGraphics : ISpreadsheetGraphics
	{
		private readonly DrawingContext _drawingContext;

		internal SpreadsheetDrawingContextGraphics(DrawingContext drawingContext)
		{
			_drawingContext = drawingContext;
		}

		public void DrawLine(CellBorderPen pen, SpreadsheetResourceId brushId, double pixelSize, double x1, double y1, double x2, double y2)
		{
			_drawingContext.DrawLine(new Pen(SystemColors.ControlDarkBrush, SpreadsheetUtilities.GetPenThickness(pen, pixelSize)), new Point(x1, y1), new Point(x2, y2));
		}

		public void DrawLine(double thickness, Color color, double pixelSize, double x1, double y1, double x2, double y2)
		{
			_drawingContext.DrawLine(new Pen(new SolidColorBrush(color), thickness), new Point(x1, y1), new Point(x2, y2));
		}

		public void DrawLine(SpreadsheetGridLinePen pen, double pixelSize, double x1, double y1, double x2, double y2)
		{
			_drawingContext.DrawLine(new Pen(SystemColors.ControlLightBrush, pixelSize), new Point(x1, y1), new Point(x2, y2));
		}

		public void DrawEllipse(double thickness, SpreadsheetResourceId brushId, double pixelSize, double x, double y, double width, double height)
		{
			_drawingContext.DrawEllipse(null, new Pen(SystemColors.ControlDarkBrush, thickness), new Point(x + width / 2, y + height / 2), width / 2, height / 2);
		}

		public void FillRectangle(SpreadsheetResourceId brushId, double x, double y, double width, double height)
		{
			_drawingContext.DrawRectangle(SystemColors.ControlDarkBrush, null, new Rect(x, y, Math.Max(0, width), Math.Max(0, height)));
		}
	}

	/// <summary>
	/// The platform element that holds the layers of a pane or of a header, bottom to top, each over the whole container.
	/// </summary>
	internal abstract class ElementLayerContainer<TViewModel> : System.Windows.Controls.Panel
	{
		protected ElementLayerContainer(TViewModel viewModel)
		{
			this.ViewModel = viewModel;
		}

		internal TViewModel ViewModel { get; private set; }

		protected override Size MeasureOverride(Size availableSize)
		{
			Size desired = new Size();
			foreach (UIElement child in this.InternalChildren)
			{
				child.Measure(availableSize);
				desired.Width = Math.Max(desired.Width, child.DesiredSize.Width);
				desired.Height = Math.Max(desired.Height, child.DesiredSize.Height);
			}
			return desired;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement child in this.InternalChildren)
				child.Arrange(new Rect(finalSize));
			return finalSize;
		}
	}

	/// <summary>
	/// A pane's or header's layer container with its place in the layout panel.
	/// </summary>
	internal class SheetLayerInfo<TViewModel>
	{
		internal ElementLayerContainer<TViewModel> LayerContainer { get; set; }

		/// <summary>
		/// The pane or scroll region the layer container shows.
		/// </summary>
		internal TViewModel ViewObject { get; set; }

		internal Rect Bounds { get; set; }
	}

	/// <summary>
	/// What a cell shows: its text and where it sits.
	/// </summary>
	internal class SpreadsheetCellValueInfo
	{
		public int StartRowIndex { get; set; }
		public int EndRowIndex { get; set; }
		public int StartColumnIndex { get; set; }
		public int EndColumnIndex { get; set; }
		public int ColumnIndexForValue { get; set; }
		public bool IsMergedCell { get; set; }
		public object Value { get; set; }
		public SpreadsheetText FormattedText { get; set; }
		public Color Foreground { get; set; }
		public Documents.Excel.HorizontalCellAlignment HorizontalAlignment { get; set; }
		public Documents.Excel.VerticalCellAlignment VerticalAlignment { get; set; }
		public double LeftIndent { get; set; }
		public double RightIndent { get; set; }
		public double TopIndent { get; set; }
		public double BottomIndent { get; set; }
		public AccountingUnderlineInfo UnderlineInfo { get; set; }
		public double ValueHeightForUnderline { get; set; }
	}
}
