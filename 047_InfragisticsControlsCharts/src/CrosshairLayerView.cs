namespace Infragistics.Controls.Charts {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
	using Infragistics;
	using Infragistics.Controls.Charts.Util;

    /// <summary>
    /// The CrosshairLayerView is a view class for the CrosshairLayer series
    /// </summary>
    public class CrosshairLayerView : AnnotationLayerView {
        private Canvas _lineCanvas = new Canvas() { UseLayoutRounding = false };

		/// <summary>
        /// Creates an instance of the CrosshairLayerView class 
        /// </summary>
		/// <param name="model">The CrosshairLayer this view is for</param>
		public CrosshairLayerView(CrosshairLayer model)
			: base(model) {
			CrosshairModel = model;
		}
		
		/// <summary> 
		/// Gets or sets the series associated with this view
		/// </summary> 
		protected CrosshairLayer CrosshairModel { get; set; }



		protected internal Pool<Path> LinePool { get; set; }
        
        /// <summary>
        /// Initializes the view. This method is called when the view is created. 
        /// </summary>
        public override void OnInit() {
            base.OnInit();
            this.LinePool = new Pool<Path>() {
                Create = this.LineCreate,
                Activate = this.LineActivate,
                Disactivate = this.LineDisactivate,
                Destroy = this.LineDestroy
            };
        }


		/// <summary> 
		/// This method will be called when a deferred template is ready to be used. 
		/// </summary> 
		protected internal override void OnTemplateProvided() {
			base.OnTemplateProvided();
            RootCanvas.Children.Add(this._lineCanvas);
        }



        /// <summary>
        /// Each new line gets a TranslateTransform and joins the line canvas, so it can be moved
        /// without being added to the tree again.
        /// </summary>
        private Path LineCreate() {
            Path l = new Path();
            l.RenderTransform = new System.Windows.Media.TranslateTransform();
            this._lineCanvas.Children.Add(l);
            return l;
        }

        private void LineActivate(Path line) {
            line.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Reused lines are collapsed rather than removed, so returning them to the pool does not
        /// rebuild the visual tree.
        /// </summary>
        private void LineDisactivate(Path line) {
            line.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void LineDestroy(Path line) {
            this._lineCanvas.Children.Remove(line);
        }


        /// <summary>
        /// Returns a version of a given brush that has been lightened by a fixed amount.
        /// </summary>
        /// <param name="brush">The brush to lighten</param>
        public Brush GetLightenedBrush(Brush brush) {
            // The lightening amount is fixed at 0.1 for every brush passed in.
            return BrushUtil.GetLightened(brush, 0.1);
        }
    }

}
