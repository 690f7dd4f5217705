/*
 * Shows per-item tooltips as pooled PointerTooltip elements placed on a private canvas inside the
 * layer's root canvas. OnInit wires the container pool to the four Container methods, and
 * OnTemplateProvided moves the canvas into the current RootCanvas. For each shown item, a caller
 * fills a container with ConfigureTooltip, reads its size with GetTooltipSize, then places it with
 * MoveTooltip; HideContainer collapses it. Visibility is the shared state: deactivation collapses
 * a tooltip, and activation rebuilds the content only of a collapsed tooltip.
 */
using System.Collections.Generic;
using Infragistics.Controls.Charts.Util;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
	/// <exclude />
	public class ItemToolTipLayerView : AnnotationLayerView
	{
		#region Members
		/// <summary>
		/// Hosts every tooltip the pool creates; layout rounding is off so the fractional Canvas
		/// positions set by MoveTooltip are not snapped to whole pixels.
		/// </summary>
		private Canvas _lineCanvas = new Canvas() { UseLayoutRounding = false };
		#endregion

		#region Constructor

		/// <exclude />
		public ItemToolTipLayerView(ItemToolTipLayer model)
			: base(model)
		{
			// A typed reference to the same model, so ConfigureTooltip can read
			// PointerToolTipStyle and ToolTipStyle without casting Model.
			this.ItemTooltipModel = model;
		}
		#endregion

		#region Properties

		/// <exclude />
		protected ItemToolTipLayer ItemTooltipModel
		{
			get;
			set;
		}

		/// <exclude />
		protected internal Pool<object> ContainerPool
		{
			get;
			set;
		}
		#endregion

		#region Overrides

		/// <exclude />
		public override void OnInit()
		{
			base.OnInit();

			// The pool stays null until OnInit runs, so no container can be requested before this
			// point.
			this.ContainerPool = new Pool<object>()
			{
				Create		= this.ContainerCreate,
				Activate	= this.ContainerActivate,
				Disactivate = this.ContainerDisactivate,
				Destroy		= this.ContainerDestroy
			};
		}

		/// <exclude />
		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			if (this._lineCanvas != null)
			{
				// An element that already has a parent cannot be added to another panel, so the
				// canvas is detached first; this lets it follow a newly applied template into the
				// new RootCanvas.
				Extensions.Detach(this._lineCanvas);
			}

			this.RootCanvas.Children.Add(this._lineCanvas);
		}
		#endregion

		#region ContainerMethods

		private object ContainerCreate()
		{
			// Tooltips and their content are not hit-test visible, so they do not take pointer
			// input from the chart beneath them.
			PointerTooltip tooltip = new PointerTooltip();
			tooltip.IsHitTestVisible = false;
			ContentControl tooltipContent = new ContentControl() { IsHitTestVisible = false };
			if (this.Model.SeriesViewer != null)
			{
				tooltipContent.ContentTemplate = this.Model.SeriesViewer.CrosshairTooltipItemTemplate;
			}
			// ConfigureTooltip casts along this exact shape: tooltip, then ContentControl, then
			// ItemTooltipItemContext, whose SubContent is the ContentControl that will host the
			// series tooltip.
			tooltipContent.Content = new ItemTooltipItemContext()
			{
				SubContent = new ContentControl(),
				ItemContext = null
			};
			tooltip.Content = tooltipContent;
			// Added to the canvas at once so the tooltip is in the visual tree before it is
			// measured or positioned.
			this._lineCanvas.Children.Add(tooltip);

			return tooltip;
		}

		private void ContainerActivate(object container)
		{
			PointerTooltip tooltip = (PointerTooltip)container;
			// A reused tooltip that was collapsed gets fresh content, so it does not keep the
			// previous item's element or context; a tooltip that is still visible keeps its
			// content.
			if (tooltip.Visibility == Visibility.Collapsed)
			{
				tooltip.Content = null;
				ContentControl tooltipContent = new ContentControl() { IsHitTestVisible = false };
				if (this.Model.SeriesViewer != null)
				{
					tooltipContent.ContentTemplate = this.Model.SeriesViewer.CrosshairTooltipItemTemplate;
				}
				tooltipContent.Content = new ItemTooltipItemContext()
				{
					SubContent = new ContentControl(),
					ItemContext = null
				};
				tooltip.Content = tooltipContent;
			}
			
			tooltip.Visibility = Visibility.Visible;
		}

		private void ContainerDisactivate(object container)
		{
			PointerTooltip tooltip = (PointerTooltip)container;
			// Collapsing instead of removing keeps the element on the canvas for reuse, and marks
			// it for a content rebuild on its next activation.
			tooltip.Visibility = Visibility.Collapsed; 
		}

		private void ContainerDestroy(object container)
		{
			// The only place a tooltip leaves the canvas.
			this._lineCanvas.Children.Remove((PointerTooltip)container);
		}
		#endregion

		#region TooltipMethods

		/// <exclude />
		public void ConfigureTooltip(Series series, object container, object obj, DataContext context)
		{
			PointerTooltip tooltip = (PointerTooltip)container;
            ContentControl tooltipContent = (ContentControl)tooltip.Content;
            // Styles are set on every call, so later changes on the layer also reach reused
            // containers.
            tooltip.Style = this.ItemTooltipModel.PointerToolTipStyle;
            tooltip.ToolTipStyle = this.ItemTooltipModel.ToolTipStyle;
            
            ItemTooltipItemContext tipContext = (ItemTooltipItemContext)tooltipContent.Content;
			ContentControl tooltipSubContent = (ContentControl)tipContext.SubContent;
			tooltipSubContent.DataContext = context;

            // A new context object is assigned instead of updating ItemContext in place.
            // ItemTooltipItemContext raises no change notification, so only replacing Content
            // makes the template pick up the new data.
            ItemTooltipItemContext newContext = new ItemTooltipItemContext()
            {
                ItemContext = context,
                SubContent = tooltipSubContent,
            };

            // A UIElement can have only one parent, so the series first removes it from its
            // previous host and then records the new one; setting the same element again is
            // skipped.
            if (obj is UIElement && tooltipSubContent.Content != obj)
			{
				series.RemoveToolTipFromCurrentParent();
				tooltipSubContent.Content = obj;
				series.CurrentToolTipParent = tooltipSubContent;
			}
			// Strings need no re-parenting; content of any other type leaves SubContent unchanged.
			if (obj is string && tooltipSubContent.Content != obj)
			{
				tooltipSubContent.Content = obj;
			}

			tooltipContent.Content = newContext;
		}

		/// <exclude />
		public Size GetTooltipSize(object container, object obj, DataContext context)
		{
			PointerTooltip tooltip = (PointerTooltip)container;
			ContentControl tooltipContent = (ContentControl)tooltip.Content;

			// With infinite available space, the tooltip reports its natural size.
			Size availableToolTipSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
			// The pointer is hidden during measuring, so the returned size covers only the tooltip
			// body; it is shown again below.
			tooltip.PointerVisibility = System.Windows.Visibility.Collapsed;
			// Applies the template and bindings set by ConfigureTooltip, so the measure sees the
			// new content.
			tooltipContent.UpdateLayout();
			tooltip.InvalidateMeasure();
			// InvalidateMeasure forces a fresh measure even when the available size equals that of
			// the last call.
			tooltip.Measure(availableToolTipSize);
			Size ttSize = tooltip.DesiredSize;

			tooltip.PointerVisibility = System.Windows.Visibility.Visible;

			return ttSize;
		}

		/// <exclude />
		public void MoveTooltip(object container, double x, double y, double pointerPosX, double pointerPosY)
		{
			PointerTooltip tooltip = (PointerTooltip)container;
			ContentControl tooltipContent = (ContentControl)tooltip.Content;

			tooltip.PointerPosition = new Point(pointerPosX, pointerPosY);
			tooltip.Visibility = System.Windows.Visibility.Visible;
			// x and y are the tooltip's top-left position in _lineCanvas coordinates.
			Canvas.SetLeft(tooltip, x);
			Canvas.SetTop(tooltip, y);
		}

		/// <exclude />
		public void HideContainer(object container)
		{
			// A null container is ignored.
			if (container != null)
			{
				PointerTooltip tooltip = (PointerTooltip)container;
				tooltip.Visibility = System.Windows.Visibility.Collapsed;
			}
		}
		#endregion
	}
}
