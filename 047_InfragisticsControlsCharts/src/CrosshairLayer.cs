using System;
using Infragistics.Controls.Charts.Util;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Charts
{
	// <summary>
	// Represents a cross-hair that can show the exact position of a <see cref="Series"/> along each axis.
	// </summary>
	// <remarks>
	// <para class="body">By default this layer will track the vertical and horizontal position of all series attached to a <see cref="XamDataChart"/>. It's possible to control the default 
	// behavior with certain properties. Setting the TargetSeries property will limit the layer to displaying the cross hair for only a single <see cref="Series"/>. And on numeric axes
	// the cross-hair sticks to the position of each <see cref="Series"/> if the UseInterpolation property is set to false.</para>
	// </remarks>
	public class CrosshairLayer : AnnotationLayer
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the CrosshairLayer class.
		/// </summary>
		public CrosshairLayer( )
		{
			CrosshairLayerFrame previous = new CrosshairLayerFrame();
			CrosshairLayerFrame current = new CrosshairLayerFrame();
			CrosshairLayerFrame transition = new CrosshairLayerFrame();


			// Three frames back the base layer's animation from the previous layout to the current
			// one through the transition frame.
			int duration = (int)this.TransitionDuration.TotalSeconds;

			this.PreviousFrame = previous;
			this.CurrentFrame = current;
			this.TransitionFrame = transition;

			this.DefaultStyleKey = typeof( CrosshairLayer );
		}
		#endregion constructor

		#region Base Class Overrides
		/// <summary>
		/// Creates the SeriesView for this Series.
		/// </summary>
		/// <returns>The SeriesView instance that was created.</returns>
		protected override SeriesView CreateView( )
		{
			return new CrosshairLayerView( this );
		}

		/// <summary>
		/// Callback for when the view for this series has been created.
		/// </summary>
		/// <param name="view">The SeriesView that was created.</param>
		protected internal override void OnViewCreated( SeriesView view )
		{
			base.OnViewCreated( view );
			this.CrosshairView = (CrosshairLayerView)view;
		}
		#endregion base class overrides

		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="CrosshairLayerView"/> instance that this <see cref="CrosshairLayer"/> model will use in rendering.
		/// </summary>
		/// <value>A <see cref="CrosshairLayerView"/>instance.</value>
		protected CrosshairLayerView CrosshairView
		{
			get;
			set;
		}
		#region TargetSeries

		/// <summary>
		/// Identifies the TargetSeries dependency property. 
		/// </summary>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register( CrosshairLayer.TargetSeriesPropertyName, typeof( Series ), typeof( CrosshairLayer ), new PropertyMetadata( null, ( sender, e ) => ( sender as CrosshairLayer ).RaisePropertyChanged( CrosshairLayer.TargetSeriesPropertyName, e.OldValue, e.NewValue ) ) );

		internal const string TargetSeriesPropertyName = "TargetSeries";

		/// <summary>
		/// Gets or sets the TargetSeries.
		/// </summary>
		/// <value>
		/// The target series for the crosshair. If this is set, the crosshair will only respond to position changes of this series.
		/// </value>
		public Series TargetSeries
		{
			get
			{
			    var val = this.GetValue( CrosshairLayer.TargetSeriesProperty );
			    return (Series)val;
			}
			set
			{
				this.SetValue( CrosshairLayer.TargetSeriesProperty, value );
			}
		}

		#endregion // TargetSeries

		#region UseInterpolation

		/// <summary>
		/// Identifies the UseInterpolation dependency property. 
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register( CrosshairLayer.UseInterpolationPropertyName, typeof( bool ), typeof( CrosshairLayer ), new PropertyMetadata( (bool)true, ( sender, e ) => ( sender as CrosshairLayer ).RaisePropertyChanged( CrosshairLayer.UseInterpolationPropertyName, e.OldValue, e.NewValue ) ) );

		internal const string UseInterpolationPropertyName = "UseInterpolation";

		/// <summary>
		/// Gets or sets the UseInterpolation.
		/// </summary>
		/// <value>
		/// Whether or not to use series interpolation for a value.  When this member is set to true the position of the 
		/// crosshair will be interpolated based on the position of the cursor.  If this member is set to false, then the
		/// crosshair will display the exact values that exist on the series.
		/// </value>
		public bool UseInterpolation
		{
			get
			{
				return (bool)this.GetValue( CrosshairLayer.UseInterpolationProperty );
			}
			set
			{
				this.SetValue( CrosshairLayer.UseInterpolationProperty, value );
			}
		}

		#endregion // UseInterpolation

		#region VerticalLineVisiblity

		/// <summary>
		/// Identifies the VerticalLineVisiblity dependency property. 
		/// </summary>
		public static readonly DependencyProperty VerticalLineVisiblityProperty = DependencyProperty.Register( CrosshairLayer.VerticalLineVisiblityPropertyName, typeof( Visibility ), typeof( CrosshairLayer ), new PropertyMetadata( Visibility.Visible, ( sender, e ) => ( sender as CrosshairLayer ).RaisePropertyChanged( CrosshairLayer.VerticalLineVisiblityPropertyName, e.OldValue, e.NewValue ) ) );

		internal const string VerticalLineVisiblityPropertyName = "VerticalLineVisiblity";

		/// <summary>
		/// Gets or sets the VerticalLineVisiblity.
		/// </summary>
		/// <value>A <see cref="Visibility"/> value which specifies whether or not to show the vertical line.</value>
		public Visibility VerticalLineVisiblity
		{
			get
			{
				return (Visibility)this.GetValue( CrosshairLayer.VerticalLineVisiblityProperty );
			}
			set
			{
				this.SetValue( CrosshairLayer.VerticalLineVisiblityProperty, value );
			}
		}

		#endregion // VerticalLineVisiblity

		#region HorizontalLineVisiblity

		/// <summary>
		/// Identifies the HorizontalLineVisiblity dependency property. 
		/// </summary>
		public static readonly DependencyProperty HorizontalLineVisiblityProperty = DependencyProperty.Register( CrosshairLayer.HorizontalLineVisiblityPropertyName, typeof( Visibility ), typeof( CrosshairLayer ), new PropertyMetadata( Visibility.Visible, ( sender, e ) => ( sender as CrosshairLayer ).RaisePropertyChanged( CrosshairLayer.HorizontalLineVisiblityPropertyName, e.OldValue, e.NewValue ) ) );

		internal const string HorizontalLineVisiblityPropertyName = "HorizontalLineVisiblity";

		/// <summary>
		/// Gets or sets the HorizontalLineVisiblity.
		/// </summary>
		/// <value>A <see cref="Visibility"/> value which specifies whether or not to show the horizontal line.</value>
		public Visibility HorizontalLineVisiblity
		{
			get
			{
				return (Visibility)this.GetValue( CrosshairLayer.HorizontalLineVisiblityProperty );
			}
			set
			{
				this.SetValue( CrosshairLayer.HorizontalLineVisiblityProperty, value );
			}
		}

		#endregion // HorizontalLineVisiblity
		#endregion

		#region internal methods

		/// <summary>
		/// Callback from the XamDataChart when a Series that this layer is responding to has been rendered.
		/// </summary>
		/// <param name="series">The series that triggered this event.</param>
		/// <param name="animate">A boolean value indicating whether or not to animate the new layout.</param>
		protected override void OnDependentSeriesRender( Series series, bool animate )
		{
			// When TargetSeries is set, renders of other series are ignored. A dirty layer already
			// has a full render pending, so it is not rendered again.
			if ( this.TargetSeries == null || this.TargetSeries == series )
			{
				if ( !this.ContentInfo.IsDirty )
				{
					this.RenderSeries( animate );
				}
			}
		}
		#endregion

		#region Base Class Overrides

		
		// <summary>
		// A method that will be called when the frame is prepared for the layer. 
		// </summary>
		// <param name="frame">the series frame being rendered</param>
		// <param name="view">the view that is doing the rendering</param>
		protected override void PrepareFrame( Frame frame, SeriesView view )
		{
			base.PrepareFrame( frame, view );

			CrosshairLayerFrame layerFrame = (CrosshairLayerFrame)frame;
			bool useInterpolation = this.UseInterpolation;

			// All three lists are cleared together and then filled in step. They must stay the
			// same length, because RenderFrame indexes all three by the count of LineHeights.
			layerFrame.LineHeights.Clear();
			layerFrame.LineWidths.Clear();
			layerFrame.LineBrushes.Clear();

			if ( double.IsNaN( this.CurrentPosition.X ) || double.IsNaN( this.CurrentPosition.Y ) )
			{
				// With no pointer position the lists stay empty, so RenderFrame shrinks the line
				// pool to zero and every crosshair disappears.
				return;
			}
			
			if ( this.TargetSeries != null )
			{
				this.PrepareSeries( this.TargetSeries, layerFrame, useInterpolation );
			}
			else
			{
				var seriesList = this.SeriesViewer.Series;
				foreach ( Series s in seriesList )
				{
					// The layer is in the chart's series list itself, so it is excluded here to
					// avoid tracking itself.
					if ( s != this )
					{
						this.PrepareSeries( s, layerFrame, useInterpolation );
					}
				}
			}
		}

		private void PrepareSeries( Series series, CrosshairLayerFrame f, bool useInterpolation )
		{
			// p is in viewport coordinates. Its X gives the vertical line and its Y gives the
			// horizontal line for this series.
			Point p = series.GetSeriesValuePosition( this.CurrentPosition, useInterpolation );

			// The brush comes from the first non-null of the layer's ActualBrush, then its Brush,
			// then a lightened copy of the series brush. If all three are null, a null brush is
			// stored and the line is drawn without a stroke.
			Brush b = this.ActualBrush;
			if( b == null )
				b = this.Brush;
			if ( b == null )
			{
				b = series.ActualBrush;

				if ( b != null )
				{
					b = this.CrosshairView.GetLightenedBrush( b );
				}
			}

			f.LineBrushes.Add( b );
			f.LineHeights.Add( p.Y );
			f.LineWidths.Add( p.X );
		}

		// <summary>
		// A method that will be called when the frame is rendered for the layer. 
		// </summary>
		// <param name="frame">the Series frame being rendered</param>
		// <param name="view">the View that is doing the rendering</param>
		protected override void RenderFrame( Frame frame, SeriesView view )
		{
			base.RenderFrame( frame, view );

			Pool<Path> pool = this.CrosshairView.LinePool;
			CrosshairLayerFrame layerFrame = (CrosshairLayerFrame)frame;
			int count = layerFrame.LineHeights.Count;
			int index = 0;

			double left = view.Viewport.Left;
			double right = view.Viewport.Right;
			double top = view.Viewport.Top;
			double bottom = view.Viewport.Bottom;
			bool verticalLine = this.VerticalLineVisiblity == Visibility.Visible;
			bool horizontalLine = this.HorizontalLineVisiblity == Visibility.Visible;
			for ( int i = 0; i < count; i++ )
			{
				// The pool supplies one path per series, and each path can hold both lines;
				// indexing creates paths as needed, and the Count set after the loop releases any
				// left over from an earlier pass.
				Path line = pool[ index ];
				index++;

				line.Stroke = layerFrame.LineBrushes[ i ];
				line.StrokeThickness = this.Thickness;
				line.Fill = layerFrame.LineBrushes[ i ];
				// The coordinates are floored to whole pixels. For example, 120.7 becomes 120,
				// which keeps a thin line on a pixel boundary instead of blurring it across two
				// pixels.
				var yVal = Math.Floor(layerFrame.LineHeights[i]);

                var xVal = Math.Floor(layerFrame.LineWidths[i]);
				PathGeometry geometry = new PathGeometry();

				// When both visibilities are off, the geometry stays empty, but the path is still
				// kept so that the pool count matches the number of series.
				if ( verticalLine )
				{
					PathFigure figure = new PathFigure();
					figure.StartPoint = new Point( xVal, top );
                	LineSegment lineProps = new LineSegment();
					lineProps.Point = new Point( xVal, bottom );
					figure.Segments.Add( lineProps );
					geometry.Figures.Add( figure );
				}

				if ( horizontalLine )
				{
					PathFigure figure = new PathFigure();
					figure.StartPoint = new Point( left, yVal );
                	LineSegment lineProps = new LineSegment();
					lineProps.Point = new Point( right, yVal );
					figure.Segments.Add( lineProps );
					geometry.Figures.Add( figure );
				}

				line.Data = geometry;
			}
			pool.Count = index;
		}

		/// <summary>
		/// Responds to a property update on the model
		/// </summary>
		/// <param name="sender">The sender of the object</param>
		/// <param name="propertyName">The name of the property</param>
		/// <param name="oldValue">The old value</param>
		/// <param name="newValue">The new value</param>
		protected override void PropertyUpdatedOverride( object sender, string propertyName, object oldValue, object newValue )
		{
			base.PropertyUpdatedOverride( sender, propertyName, oldValue, newValue );

			switch ( propertyName )
			{
				case CrosshairLayer.HorizontalLineVisiblityPropertyName:
				case CrosshairLayer.VerticalLineVisiblityPropertyName:
				case CrosshairLayer.TargetSeriesPropertyName:
				case CrosshairLayer.UseInterpolationPropertyName:
					// Each of these properties changes which lines are drawn or where they go, so
					// the layer is rendered again, with animation, on any change.
					this.RenderSeries( true );
					break;
			}
		}

		#endregion
	}
}
