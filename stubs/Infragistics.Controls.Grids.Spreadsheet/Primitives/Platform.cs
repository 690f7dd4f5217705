// Stands in for the spreadsheet's WPF platform classes that the control and the layout manager create
// or call and that no file holds: the render cache, the worksheet-tab edit manager, the automation peer,
// the cell value generator, the edit-mode font and brush factories, scroll-bar and cursor adapters, the
// pixel converter of an element. Plain: they measure and draw nothing.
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
	/// Makes the elements that show the cell values of a pane.
	/// </summary>
	internal class SpreadsheetPaneCellValueGenerator
	{
		/// <summary>
		/// The element that holds a pane's cell values.
		/// </summary>
		internal class CellValueContainer : FrameworkElement
		{
			/// <summary>
			/// Adds where each shown cell's text lies, relative to the given panel.
			/// </summary>
			internal void AddCellLocations(System.Collections.Generic.Dictionary<Core.SpreadsheetCell, Rect> cellTextLocations, Panel relativeTo)
			{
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

		public static object GetResourceProvider(DependencyObject element)
		{
			return element.GetValue(ResourceProviderProperty);
		}

		public static void SetResourceProvider(DependencyObject element, object value)
		{
			element.SetValue(ResourceProviderProperty, value);
		}
	}
}
