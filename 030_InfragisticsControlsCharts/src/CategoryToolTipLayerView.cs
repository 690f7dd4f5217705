/*
 * Shows the category tooltip layer's content in one WPF ToolTip. The ToolTip hosts a
 * PointerTooltip, which holds a StackPanel with one item per series. While preparing a frame, the
 * layer converts the anchor with RelativeToAbsolute, then calls ClearTooltipContent,
 * ConfigureTooltip for each series, GetTooltipSize and GetValidAreaSize. When rendering, it calls
 * MoveTooltip to place and open the ToolTip, or HideContainer to close it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Represents the view of the category tooltip layer, showing the values of the series at a category.
	/// </summary>
	public class CategoryToolTipLayerView
		: AnnotationLayerView
	{
		private readonly ToolTip _container = new ToolTip();
		private readonly StackPanel _stack = new StackPanel();


		public CategoryToolTipLayerView(CategoryToolTipLayer model)
			: base(model)
		{
			this.CategoryToolTipModel = model;
		}

		/// <summary>
		/// Returns a strongly-typed CategoryToolTipLayer instance.
		/// </summary>
		protected CategoryToolTipLayer CategoryToolTipModel { get; set; }

		/// <summary>
		/// Returns the Tooltip object contained in the tooltips layer view.
		/// </summary>
		public object GetContainer()
		{
			return _container;
		}

		/// <summary>
		/// Initializes the tooltip container and its content.
		/// </summary>
		public override void OnInit()
		{
			base.OnInit();

			_container.IsOpen = false;
			_container.IsHitTestVisible = false;
			PointerTooltip tooltip = new PointerTooltip
			{
				IsHitTestVisible = false
			};

			var template = new ControlTemplate
			{
				TargetType = typeof(ToolTip)
			};
			// The template holds only a ContentPresenter, so the ToolTip adds no chrome and the
			// PointerTooltip draws the whole box.
			var contentPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
			template.VisualTree = contentPresenter;
			_container.Template = template;

			_container.StaysOpen = true;

			ToolTipService.SetInitialShowDelay(_container, 0);
			_container.Content = tooltip;
			_container.Opened += _container_Opened;

			var item = new ContentControl();
			item.Content = _stack;
			tooltip.Content = item;
		}

		void _container_Opened(object sender, RoutedEventArgs e)
		{
			DependencyObject parent = LogicalTreeHelper.GetParent(_container);
			// Turning off the hosting Popup's animation makes each open and move appear at once.
			if (parent is Popup)
			{
				((Popup)parent).PopupAnimation = PopupAnimation.None;
			}
		}

		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
		}

		internal void ConfigureTooltip(Series series, object obj, DataContext context)
		{
			// setup for the current series
			ToolTip container = this._container;
			PointerTooltip tooltip = (PointerTooltip)container.Content;
			tooltip.Style = this.CategoryToolTipModel.PointerToolTipStyle;
			tooltip.ToolTipStyle = this.CategoryToolTipModel.ToolTipStyle;

			// A WPF element can have only one logical parent, so the series' tooltip content is
			// detached from its previous host before it becomes the new sub-content's Content.
			series.RemoveToolTipFromCurrentParent();

			ContentControl itemContent = new ContentControl()
			{
				IsHitTestVisible = false
			};
			if (this.Model.SeriesViewer != null)
			{
				itemContent.ContentTemplate = this.Model.SeriesViewer.CrosshairTooltipItemTemplate;
			}
			itemContent.DataContext = context;
			// Each item carries a CategoryToolTipItemContext with the sub-content control and the
			// series and item data. When a viewer is set, the item is rendered through the
			// viewer's CrosshairTooltipItemTemplate.
			itemContent.Content = new CategoryToolTipItemContext()
			{
				SubContent = new ContentControl(),
				ItemContext = context
			};

			ContentControl subContent = (ContentControl)((CategoryToolTipItemContext)itemContent.Content).SubContent;
			subContent.Content = obj;
			subContent.DataContext = context;

			series.CurrentToolTipParent = subContent;

			// Items accumulate until ClearTooltipContent, so one tooltip lists every configured
			// series in call order.
			_stack.Children.Add(itemContent);
		}
		internal Size GetTooltipSize(object container)
		{
			var ttContainer = (ToolTip)container;
			PointerTooltip tooltip = (PointerTooltip)ttContainer.Content;
			ContentControl content = (ContentControl)tooltip.Content;

			var maxSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			// This is true when the ToolTip is closed. It is then opened fully transparent so its
			// content can be laid out and measured, and afterwards closed again with opacity
			// restored.
			bool isTooltipOpen = !ttContainer.IsOpen;
			if (isTooltipOpen)
			{
				ttContainer.Opacity = 0;
				ttContainer.IsOpen = true;
			}

			tooltip.UpdateLayout();
			tooltip.InvalidateMeasure();
			tooltip.Measure(maxSize);

			Size dataSize = new Size(tooltip.ActualBoxWidth, tooltip.ActualBoxHeight);
			tooltip.UpdateLayout();


			if (isTooltipOpen)
			{
				ttContainer.IsOpen = false;
				ttContainer.Opacity = 1;
			}


			return dataSize;
		}
		public Point RelativeToAbsolute(Point pt)
		{
			var surface = Infragistics.PlatformProxy.GetRootVisual(this.Model);
			var newPt = new Point(Double.NaN, Double.NaN);
			// If the root visual or series viewer is missing, or the transform throws, the point
			// stays (NaN, NaN). The layer's frame coordinates then become NaN, and its RenderFrame
			// hides the tooltip.
			try
			{
				if (surface != null && this.Model.SeriesViewer != null)
				{
					newPt = this.Model.TransformToVisual(surface).Transform(pt);
				}
			}
			catch
			{

			}
			return newPt;
		}
		public void MoveTooltip(object container, double x, double y, double pointerPosX, double pointerPosY)
		{
			var ttContainer = this._container;
			PointerTooltip tooltip = (PointerTooltip)ttContainer.Content;
			ttContainer.PlacementTarget = Infragistics.PlatformProxy.GetRootVisual(Model);
			tooltip.PointerPosition = new Point(pointerPosX, pointerPosY);

			var surface = (UIElement)ttContainer.Parent;
			var window = Application.Current.MainWindow;

			if (System.Windows.SystemParameters.MenuDropAlignment)
			{
				// When SystemParameters.MenuDropAlignment is true, x is shifted by the ToolTip's
				// desired width.
				x += ttContainer.DesiredSize.Width;
			}

			// Offsets are relative to the PlacementTarget, because OnSeriesViewerChanged sets
			// Placement to Relative.
			ttContainer.HorizontalOffset = x;
			ttContainer.VerticalOffset = y;



			ttContainer.IsOpen = true;
		}

		public Size GetValidAreaSize()
		{
			var surface = Infragistics.PlatformProxy.GetRootVisual(Model);

			// The layer uses this size to decide whether the tooltip moves inside and to clamp it
			// within the root visual.
			var surfaceSize = surface.RenderSize;

			return surfaceSize;
		}

		public void HideContainer(object container)
		{
			var ttContainer = (ToolTip)container;
			ttContainer.IsOpen = false;
		}

		public void ClearTooltipContent()
		{
			_stack.Children.Clear();
		}

		internal void OnSeriesViewerChanged()
		{
			if (this.Model.SeriesViewer != null)
			{
				this._container.Placement = PlacementMode.Relative;

				this._container.PlacementTarget = Infragistics.PlatformProxy.GetRootVisual(Model);
			}
			else
			{
				this._container.PlacementTarget = null;
			}
		}
	}
}
