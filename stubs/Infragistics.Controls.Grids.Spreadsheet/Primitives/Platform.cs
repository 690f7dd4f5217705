// Stands in for the spreadsheet's WPF platform classes that the control and the layout manager create
// or call and that no file holds: the render cache, the worksheet-tab edit manager, the automation peer,
// the cell value generator, the edit-mode font and brush factories, scroll-bar and cursor adapters, the
// pixel converter of an element. Plain: they measure and draw nothing, except the cell value generator,
// the pane's cell value layer, which shows each cell value as a text block where the layer places it.
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Controls.Grids.Core;

namespace Infragistics.Controls.Grids.Core
{
	internal class WpfSpreadsheetRenderCache : SpreadsheetRenderCache
	{
		private readonly XamSpreadsheet _control;

		internal WpfSpreadsheetRenderCache(XamSpreadsheet control)
			: base(false)
		{
			_control = control;
		}

		protected override Workbook Workbook
		{
			get { return _control.Workbook; }
		}

		public override double CalculateHeaderTextWidth(SpreadsheetScrollRegion scrollRegion, string text)
		{
			return 0;
		}

		protected override void ClearOverride()
		{
		}

		public override bool IsTransparentResource(SpreadsheetResourceId id)
		{
			return false;
		}

		public override TextMetricsProviderBase CreateDisplayTextMetricsProvider()
		{
			return null;
		}

		public override double GetUnderlineHeight(WorksheetCellFormatData format, double dpiY)
		{
			return 0;
		}

		public override SpreadsheetText CreateSpreadsheetText(FormattedString fs, WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment, bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground)
		{
			return null;
		}

		public override SpreadsheetText CreateSpreadsheetText(string text, WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment, bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground)
		{
			return null;
		}
	}

	/// <summary>
	/// Renames worksheets in their tabs.
	/// </summary>
	internal class WpfSpreadsheetTabEditManager : SpreadsheetTabEditManager
	{
		internal WpfSpreadsheetTabEditManager(XamSpreadsheet control)
		{
		}
	}

	/// <summary>
	/// The font of the edit cell, with the brushes of its colours.
	/// </summary>
	internal class WpfEditModeWorkbookFont : EditModeWorkbookFont
	{
		internal WpfEditModeWorkbookFont(WpfSpreadsheetCellEditManager editManager)
		{
		}

		internal IWorkbookBrushFactory BrushFactory { get; set; }
	}

	/// <summary>
	/// The brush factories of the workbook colours.
	/// </summary>
	internal static class WorkbookBrushFactory
	{
		private class ColorInfoBrushFactory : IWorkbookBrushFactory
		{
		}

		public static readonly IWorkbookBrushFactory ColorInfoSolidColorBrush = new ColorInfoBrushFactory();

		public static readonly IWorkbookBrushFactory ColorInfoSolidColorBrushForFollowedHyperlinks = new ColorInfoBrushFactory();
	}

	/// <summary>
	/// Converts pixels for an element, relative to its window.
	/// </summary>
	internal class ElementPixelConverter : PixelConverter
	{
		/// <summary>
		/// The point's offset from the device-pixel grid of the element's window when last arranged.
		/// </summary>
		public Point GetRelativeLastWindowOffset(Point point)
		{
			return new Point();
		}
	}

	/// <summary>
	/// Shows the cursors of the spreadsheet's areas.
	/// </summary>
	internal static class SpreadsheetCursorManager
	{
		internal static void InitializeCursorHelper(SpreadsheetCursor cursor, CustomCursorHelper helper)
		{
		}
	}
}

namespace Infragistics.Controls.Grids.Primitives
{
	/// <summary>
	/// Makes a WPF scroll bar serve as a platform scroll bar of the layout manager.
	/// </summary>
	internal class XamlScrollBarAdapter : IPlatformScrollBarAdapter
	{
		private readonly ScrollBar _scrollBar;

		private XamlScrollBarAdapter(ScrollBar scrollBar)
		{
			_scrollBar = scrollBar;
		}

		internal static IPlatformScrollBarAdapter Create(ScrollBar scrollBar)
		{
			return new XamlScrollBarAdapter(scrollBar);
		}

		internal ScrollBar ScrollBar
		{
			get { return _scrollBar; }
		}
	}

	internal static class ScrollBarAdapterExtensions
	{
		/// <summary>
		/// The WPF scroll bar behind a platform scroll bar.
		/// </summary>
		internal static ScrollBar ToScrollBar(this IPlatformScrollBarAdapter adapter)
		{
			return ((XamlScrollBarAdapter)adapter).ScrollBar;
		}
	}

	/// <summary>
	/// Sets the cursor of an element while it shows a custom cursor.
	/// </summary>
	internal class CustomCursorHelper
	{
		internal CustomCursorHelper(FrameworkElement element, bool forceCursor)
		{
			this.Element = element;
		}

		internal FrameworkElement Element { get; private set; }
	}

	/// <summary>
	/// The cell value layer of a pane: a text block for each cell value, held by the layer's container element.
	/// </summary>
	internal class SpreadsheetPaneCellValueGenerator : SpreadsheetPaneCellValueLayerBase<TextBlock>
	{
		private readonly CellValueContainer _container;

		internal SpreadsheetPaneCellValueGenerator(Core.SpreadsheetPane pane, CellValueContainer container)
			: base(pane, container)
		{
			_container = container;
		}

		protected internal override Size MeasureOverride(Size availableSize)
		{
			this.PerformLayout();
			return base.MeasureOverride(availableSize);
		}

		protected override TextBlock CreateVisual()
		{
			TextBlock visual = new TextBlock();
			_container.AddVisual(visual);
			return visual;
		}

		protected override void InitializeVisual(TextBlock visual, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom)
		{
			visual.Tag = value;
			visual.Text = System.Convert.ToString(value.Value, System.Globalization.CultureInfo.CurrentCulture);
			visual.Foreground = value.Foreground.A != 0 ? new SolidColorBrush(value.Foreground) : SystemColors.WindowTextBrush;
			visual.Width = Math.Max(0, right - left);
			visual.Height = Math.Max(0, bottom - top);
		}

		protected override void InitializeVisualOffset(TextBlock visual, double left, double top)
		{
			_container.SetOffset(visual, new Point(left, top));
		}

		protected override void RemoveAllVisuals()
		{
			_container.RemoveAllVisuals();
		}

		protected override void RemoveVisual(TextBlock visual)
		{
			_container.RemoveVisual(visual);
		}

		/// <summary>
		/// The element that holds a pane's cell values.
		/// </summary>
		internal class CellValueContainer : SpreadsheetElementLayerView<Core.SpreadsheetPane>
		{
			private readonly System.Collections.Generic.List<TextBlock> _visuals = new System.Collections.Generic.List<TextBlock>();
			private readonly System.Collections.Generic.Dictionary<TextBlock, Point> _offsets = new System.Collections.Generic.Dictionary<TextBlock, Point>();

			internal void AddVisual(TextBlock visual)
			{
				_visuals.Add(visual);
				this.AddVisualChild(visual);
			}

			internal void SetOffset(TextBlock visual, Point offset)
			{
				_offsets[visual] = offset;
			}

			internal void RemoveVisual(TextBlock visual)
			{
				_visuals.Remove(visual);
				_offsets.Remove(visual);
				this.RemoveVisualChild(visual);
			}

			internal void RemoveAllVisuals()
			{
				foreach (TextBlock visual in _visuals.ToArray())
					this.RemoveVisual(visual);
			}

			protected override int VisualChildrenCount
			{
				get { return _visuals.Count; }
			}

			protected override Visual GetVisualChild(int index)
			{
				return _visuals[index];
			}

			protected override Size MeasureOverride(Size availableSize)
			{
				Size desired = base.MeasureOverride(availableSize);
				foreach (TextBlock visual in _visuals)
					visual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
				return desired;
			}

			protected override Size ArrangeOverride(Size finalSize)
			{
				foreach (TextBlock visual in _visuals)
				{
					Point offset;
					_offsets.TryGetValue(visual, out offset);
					visual.Arrange(new Rect(offset, visual.DesiredSize));
				}
				return base.ArrangeOverride(finalSize);
			}

			/// <summary>
			/// Adds where each shown cell's text lies, relative to the given panel.
			/// </summary>
			internal void AddCellLocations(System.Collections.Generic.Dictionary<Core.SpreadsheetCell, Rect> cellTextLocations, Panel relativeTo)
			{
				foreach (TextBlock visual in _visuals)
				{
					SpreadsheetCellValueInfo info = visual.Tag as SpreadsheetCellValueInfo;
					Point offset;
					_offsets.TryGetValue(visual, out offset);
					if (info != null)
						cellTextLocations[new Core.SpreadsheetCell(info.StartRowIndex, info.ColumnIndexForValue)] = this.TransformToAncestor(relativeTo).TransformBounds(new Rect(offset, visual.RenderSize));
				}
			}
		}
	}

	internal class XamSpreadsheetAutomationPeer : FrameworkElementAutomationPeer
	{
		public XamSpreadsheetAutomationPeer(XamSpreadsheet owner)
			: base(owner)
		{
		}
	}

	internal static class VisualTreeExtensions
	{
		/// <summary>
		/// The first descendant of the given type, depth first; null when there is none.
		/// </summary>
		internal static T GetVisualDescendant<T>(this DependencyObject element)
			where T : DependencyObject
		{
			int count = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < count; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(element, i);
				T found = child as T ?? child.GetVisualDescendant<T>();
				if (found != null)
					return found;
			}
			return null;
		}
	}
}

namespace Infragistics.Controls.Primitives
{
	/// <summary>
	/// The resource provider an element and its descendants take their brushes from (inherited).
	/// </summary>
	internal static class ResourceProvider
	{
		public static readonly DependencyProperty ResourceProviderProperty = DependencyProperty.RegisterAttached(
			"ResourceProvider", typeof(object), typeof(ResourceProvider), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetResourceProvider(DependencyObject element, object value)
		{
			element.SetValue(ResourceProviderProperty, value);
		}
	}
}
