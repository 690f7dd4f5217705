/*
 * Builds, measures, places and hides the pooled pointer tooltips that ItemToolTipLayer shows for
 * series items. OnInit sets up a pool whose callbacks create each PointerTooltip on a private
 * canvas, show or collapse it, and remove it again. The canvas joins the root canvas once the
 * template is provided. For each tooltip, the layer calls ConfigureTooltip to fill a container and
 * GetTooltipSize to measure it, then MoveTooltip or HideContainer while rendering. Every container
 * has the nested shape built in ContainerCreate, and the later methods cast along that shape.
 */
namespace Infragistics.Controls.Charts {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
	using Infragistics;
	using Infragistics.Controls.Charts.Util;
    
    
    /// <summary>
    /// The ItemTooltipLayerView is a view class for the ItemTooltipLayer series
    /// </summary>
    public class ItemToolTipLayerView : AnnotationLayerView {
        /// <summary>
        /// Holds every tooltip container, which is positioned with Canvas.SetLeft/SetTop; layout
        /// rounding is off so fractional positions are kept as given.
        /// </summary>
        private Canvas _lineCanvas = new Canvas() { UseLayoutRounding = false };

		/// <summary>
        /// Creates an instance of the ItemTooltipLayerView class 
        /// </summary>
		/// <param name="model">The ItemTooltipLayer this view is for</param>
		public ItemToolTipLayerView(ItemToolTipLayer model)
			: base(model) {
			ItemTooltipModel = model;
		}
		
		/// <summary> 
		/// Gets or sets the series associated with this view
		/// </summary> 
		protected ItemToolTipLayer ItemTooltipModel { get; set; }

        #region ContainerPool
        /// <summary>
        /// Returns an object that can be used to keep track of pool of multiple tooltip containers
        /// </summary>
        protected internal Pool<object> ContainerPool { get; set; }
        #endregion

        /// <summary>
        /// Initializes the view. This method is called when the view is created. 
        /// </summary>
        public override void OnInit() {
            base.OnInit();
            // The layer indexes this pool per tooltip and sets its Count, so it must exist before
            // the layer prepares any frame.
            ContainerPool = new Pool<object>() {
                Create = this.ContainerCreate,
                Activate = this.ContainerActivate,
                Disactivate = this.ContainerDisactivate,
                Destroy = this.ContainerDestroy
            };
        }


		/// <summary> 
		/// This method will be called when a deferred template is ready to be used. 
		/// </summary> 
		protected internal override void OnTemplateProvided() {
			base.OnTemplateProvided();
            RootCanvas.Children.Add(this._lineCanvas);            
        }



        #region Pool Methods
        /// <summary>
        /// Builds the nested shape PointerTooltip → ContentControl → ItemTooltipItemContext →
        /// ContentControl that ConfigureTooltip and GetTooltipSize cast along. Hit testing is off
        /// on both outer parts.
        /// </summary>
        private object ContainerCreate() {
            PointerTooltip p = new PointerTooltip();
            p.IsHitTestVisible = false;
            ContentControl contentPlaceholder = new ContentControl() { IsHitTestVisible = false };
            // The item template is read only when the container is created; a viewer attached
            // later does not reach existing containers.
            if (this.Model.SeriesViewer != null) {
                contentPlaceholder.ContentTemplate = this.Model.SeriesViewer.CrosshairTooltipItemTemplate;
            }
            contentPlaceholder.Content = new ItemTooltipItemContext() {
                SubContent = new ContentControl(),
                ItemContext = null
            };
            p.Content = contentPlaceholder;


            this._lineCanvas.Children.Add(p);
            return p;
        }

        private void ContainerActivate(object container) {
            PointerTooltip p = (PointerTooltip)container;
            p.Visibility = System.Windows.Visibility.Visible;
        }

        private void ContainerDisactivate(object container) {
            PointerTooltip p = (PointerTooltip)container;
            p.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void ContainerDestroy(object container) {
            this._lineCanvas.Children.Remove((PointerTooltip)container);
        }


        #endregion Pool Methods

        /// <summary>
        /// Fills an existing container for one series item, keeping the same inner SubContent but
        /// handing the host a new ItemTooltipItemContext, so the host's Content is set to a
        /// different object on each call.
        /// </summary>
        public void ConfigureTooltip(Series series, object container, object obj, DataContext context) {
            PointerTooltip p = (PointerTooltip)container;
            ContentControl contentHost = (ContentControl)p.Content;

            p.ToolTipStyle = this.ItemTooltipModel.ToolTipStyle;

            ItemTooltipItemContext iContent = (ItemTooltipItemContext)contentHost.Content;

            ContentControl subContent = (ContentControl)iContent.SubContent;
            
            subContent.DataContext = context;

            ItemTooltipItemContext newIContent = new ItemTooltipItemContext() {
                ItemContext = context,
                SubContent = subContent
            };

            // A UIElement tooltip is moved into SubContent only if it is not already there. The
            // series first detaches it from its previous parent, since an element can have only
            // one parent, and then records SubContent as the new parent.
            if (obj is UIElement && subContent.Content != obj) {
                series.RemoveToolTipFromCurrentParent();
                subContent.Content = obj;
                series.CurrentToolTipParent = subContent;
            }

            contentHost.Content = newIContent;
        }
        /// <summary>
        /// Hides the pointer while measuring with unbounded space, so the returned size covers only
        /// the tooltip body and not the pointer. The pointer is then shown again.
        /// </summary>
        public Size GetTooltipSize(object container, object obj, DataContext context) {
            PointerTooltip p = (PointerTooltip)container;
            ContentControl contentHost = (ContentControl)p.Content;

            Size infiniteSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
            p.PointerVisibility = Visibility.Collapsed;
            contentHost.UpdateLayout();
            p.Measure(infiniteSize);
            Size desiredSize = p.DesiredSize;
            p.PointerVisibility = Visibility.Visible;
            return desiredSize;
        }
        /// <summary>
        /// The pointer position is an offset from the tooltip's own placement, computed by the
        /// layer as anchor minus placed coordinates.
        /// </summary>
        public void MoveTooltip(object container, double x, double y, double pointerPosX, double pointerPosY) {
            PointerTooltip p = (PointerTooltip)container;
            ContentControl contentHost = (ContentControl)p.Content;
            p.PointerPosition = new Point(pointerPosX, pointerPosY);
            p.Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(p, x);
            Canvas.SetTop(p, y);
        }

        public void HideContainer(object container) {
            if (container != null) {
                PointerTooltip p = (PointerTooltip)container;
                p.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
	}
}
