// Stands in for the spreadsheet core's rendering framework that the render layers of part 034 derive
// from and draw through (element layers, their view, the graphics surface, resource ids, header states,
// cell value infos). Plain: nothing creates the layers or calls Render, and the graphics draw nothing.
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
		CellValues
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
	/// The render infos of the visible cells, by row and column.
	/// </summary>
	internal class SpreadsheetCellRenderInfoArray
	{
		private readonly SpreadsheetCellRenderInfo[,] _items;

		public SpreadsheetCellRenderInfoArray(int rows, int columns)
		{
			_items = new SpreadsheetCellRenderInfo[rows, columns];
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
		}

		protected void InvalidateArrange()
		{
		}

		protected void InvalidateLayout()
		{
		}
	}

	/// <summary>
	/// The platform element that holds the layers of a pane or of a header.
	/// </summary>
	internal abstract class ElementLayerContainer<TViewModel> : System.Windows.Controls.Panel
	{
		protected ElementLayerContainer(TViewModel viewModel)
		{
			this.ViewModel = viewModel;
		}

		internal TViewModel ViewModel { get; private set; }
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
