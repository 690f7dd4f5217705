/*
 * Shows the category tooltip as one reused Popup placed relative to the application's main window.
 * The popup holds a PointerTooltip whose content wraps a StackPanel with one row per series.
 * During a frame, the layer calls ClearTooltipContent, then ConfigureTooltip for each series, then
 * GetTooltipSize, RelativeToAbsolute and GetValidAreaSize to work out placement. Rendering then
 * ends in MoveTooltip or HideContainer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
	public class CategoryToolTipLayerView : AnnotationLayerView
	{
		Popup _container = new Popup( );
		StackPanel _stack = new StackPanel( );

		public CategoryToolTipLayerView( CategoryToolTipLayer model )
			: base( model )
		{
			this.CategoryToolTipModel = model;
		}

		protected CategoryToolTipLayer CategoryToolTipModel
		{
			get;
			set;
		}

		public object GetContainer()
		{
			return this._container;
		}

		public override void OnInit()
		{
			base.OnInit();
			this._container.IsOpen = false;
			this._container.IsHitTestVisible = false;
			PointerTooltip pointer = new PointerTooltip();
			pointer.IsHitTestVisible = false;
			this._container.Child = pointer;
			ContentControl tooltip = new ContentControl();
			tooltip.Content = this._stack;
			pointer.Content = tooltip;

			// With relative placement on the main window, the offsets set in MoveTooltip are
			// window coordinates, the same space RelativeToAbsolute and GetValidAreaSize use.
			_container.PlacementTarget = Application.Current.MainWindow;
			_container.Placement = PlacementMode.Relative;
			if ( SafeSetter.IsSafe )
				_container.AllowsTransparency = true;
		}


		protected internal override void OnTemplateProvided( )
		{
			base.OnTemplateProvided( );
		}

		internal void ConfigureTooltip(Series series, object obj, DataContext context)
		{
			var containerObject = this._container;
			var pointerTooltip = (PointerTooltip)(containerObject.Child);
			pointerTooltip.ToolTipStyle = CategoryToolTipModel.ToolTipStyle;
			// The series' tooltip object is detached from its previous host before it becomes the
			// new row's content, and it is recorded as CurrentToolTipParent so the next pass can
			// detach it again.
			series.RemoveToolTipFromCurrentParent();

			ContentControl toolTipItem = new ContentControl()
			{
				IsHitTestVisible = false
			};

			if (null != this.Model.SeriesViewer)
			{
				toolTipItem.ContentTemplate = this.Model.SeriesViewer.CrosshairTooltipItemTemplate;
			}

			toolTipItem.DataContext = context;

			// Pairs the row's host control with its DataContext so the item template can bind to
			// both.
			toolTipItem.Content = new CategoryToolTipItemContext()
			{
			    SubContent = new ContentControl(),
				ItemContext = context
			};

			var subContent = (ContentControl)((CategoryToolTipItemContext)toolTipItem.Content).SubContent;
			subContent.Content = obj;
			subContent.DataContext = context;
			series.CurrentToolTipParent = subContent;
			this._stack.Children.Add(toolTipItem);
		}

		/// <summary>
		/// Measures with unbounded space to get the natural size, with the pointer collapsed so its
		/// size is left out; the layer adds its own pointer spacing.
		/// </summary>
		internal Size GetTooltipSize( object container )
		{
			Popup cont = (Popup)container;
			var pointer = (PointerTooltip)cont.Child;
			ContentControl tooltip = (ContentControl)pointer.Content;
			Size infiniteSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			pointer.PointerVisibility = Visibility.Collapsed;
			pointer.Measure(infiniteSize);
			Size size = pointer.DesiredSize;
			pointer.PointerVisibility = Visibility.Visible;
			return size;
		}

		/// <summary>
		/// Converts a point from the layer's coordinates to main window coordinates, whatever the
		/// popup's parent.
		/// </summary>
		public Point RelativeToAbsolute(Point pt)
		{
			var popup = this._container;
			UIElement parent = (UIElement)popup.Parent;
			parent = Application.Current.MainWindow;
			Point p = this.Model.TransformToVisual(parent).Transform(pt);
			return p;
		}

		public void MoveTooltip(object container, double x, double y, double pointerPosX, double pointerPosY)
		{
			Popup cont = (Popup)container;
			var pointer = (PointerTooltip)cont.Child;
			pointer.PointerPosition = new Point(pointerPosX, pointerPosY);
			var panel = ((UIElement)cont.Parent);
			var window = Application.Current.MainWindow;

			cont.HorizontalOffset = x;
			cont.VerticalOffset = y;

			// Opening the popup after setting offsets shows it at the new place; HideContainer
			// closes it again.
			cont.IsOpen = true;
		}

		/// <summary>
		/// The main window's rendered size is the area the layer keeps the tooltip within.
		/// </summary>
		public Size GetValidAreaSize( )
		{
			Window window = Application.Current.MainWindow;
			Size winSize = window.RenderSize;
			return winSize;
		}

		public void HideContainer( object container )
		{
			Popup cont = (Popup)container;
			cont.IsOpen = false;
		}


		/// <summary>
		/// Must run before the ConfigureTooltip calls of each pass, or rows from earlier passes
		/// would pile up.
		/// </summary>
		public void ClearTooltipContent()
		{
			this._stack.Children.Clear();
		}
	}

	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CategoryToolTipItemContext
	{
		public UIElement SubContent
		{
			get;
			set;
		}

		public object ItemContext
		{
			get;
			set;
		}
	}
}
