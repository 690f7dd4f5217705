using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
	// <summary>
	// Represents a layer that can be used to display a tooltip for the category series of a chart.
	// </summary>
	// <remarks>
	// When the TargetAxis is set to a category axis, this layer displays information about the series attached to
	// that axis; otherwise it displays information about all category and financial series of the chart.
	// 
	// The tooltip lists the value of each series at the current position and is placed according to
	// the ToolTipPosition property.  A default style has been provided for the tooltip, but it can be
	// replaced through the ToolTipStyle property.
	// </remarks>
	public class CategoryToolTipLayer : AnnotationLayer
	{
		#region Constructor
    /// <summary>A public constructor which constructs a CategoryToolTipLayer instance.</summary>
		public CategoryToolTipLayer( )
		{
			// Three frames are kept so the base layer can animate from the previous layout to the
			// current one through the transition frame; each starts with NaN coordinates, which
			// keeps the tooltip hidden until a position is prepared.
			CategoryToolTipLayerFrame previous = new CategoryToolTipLayerFrame();
			CategoryToolTipLayerFrame current = new CategoryToolTipLayerFrame();
			CategoryToolTipLayerFrame transition = new CategoryToolTipLayerFrame();

			this.PreviousFrame = previous;
			this.CurrentFrame = current;
			this.TransitionFrame = transition;
		
			this.DefaultStyleKey = typeof( CategoryToolTipLayer );
		}
		
		#endregion

		#region Base Class Overrides
    /// <summary>
		/// Creates the SeriesView associated with this layer.
		/// </summary>
		/// 
		/// <returns></returns>
		protected override SeriesView CreateView( )
		{
			return new CategoryToolTipLayerView( this );
		}

		
    /// <summary>
		/// Will be used to assign the objects which are used as a tooltip in the category tooltip layer.
		/// </summary>
		/// <param name="view">Created series view.</param>

		protected internal override void OnViewCreated( SeriesView view )
		{
			base.OnViewCreated( view );
			// The cast holds because CreateView always returns a CategoryToolTipLayerView;
			// PrepareFrame and RenderFrame depend on this reference being set before they run.
			this.CategoryToolTipView = (CategoryToolTipLayerView)view;
		}

		#endregion //Base Class Overrides

		#region Methods

		/// <summary>
		
        /// Gets or sets the <see cref="CategoryToolTipLayerView"/> instance that this <see cref="CategoryToolTipLayer"/> model will use in rendering.
        /// </summary>
        /// <value>A <see cref="CategoryToolTipLayerView"/>instance.</value>
		protected CategoryToolTipLayerView CategoryToolTipView
		{
			get;
			set;
		}

		#endregion //Methods

		#region Properties (Public)

		#region Overrides

		
		/// <summary>
		/// Gets whether or not the tooltips for the series in the viewer should be shown or not.
		/// </summary>
		public override bool IsDefaultTooltipBehaviorDisabled
		{
			get 
			{
				// Always true, so the per-series tooltips stay off while this layer lists every
				// series value in one combined tooltip.
				return true;
			}
		}

		#endregion //Overrides

		#region TargetAxis

		/// <summary>
		/// This <see cref="DependencyProperty"/> is used by the <see cref="TargetAxis"/> property to exchange values.
		/// </summary>
		public static readonly DependencyProperty TargetAxisProperty = DependencyProperty.Register( CategoryToolTipLayer.TargetAxisPropertyName, typeof( Axis ), typeof( CategoryToolTipLayer ), new PropertyMetadata( null, ( sender, e ) => ( sender as CategoryToolTipLayer ).RaisePropertyChanged( CategoryToolTipLayer.TargetAxisPropertyName, e.OldValue, e.NewValue ) ) );
		internal const string TargetAxisPropertyName = "TargetAxis";


		/// <summary>
		/// Gets or sets the TargetAxis.
		/// </summary>
		/// <value>
		/// The axis whose series will be shown in the tooltip.
		/// </value>
		public Axis TargetAxis
		{
			get
			{
				return (Axis)this.GetValue( CategoryToolTipLayer.TargetAxisProperty );
			}
			set
			{
				this.SetValue( CategoryToolTipLayer.TargetAxisProperty, value );
			}
		}

		#endregion //TargetAxis

		#region UseInterpolation
		/// <summary>
		/// This <see cref="DependencyProperty"/> is used by the <see cref="UseInterpolation"/> property to exchange values.
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register( CategoryToolTipLayer.UseInterpolationPropertyName, typeof( bool ), typeof( CategoryToolTipLayer ),
		    new PropertyMetadata( false, ( sender, e ) => 
		    ( sender as CategoryToolTipLayer ).RaisePropertyChanged( CategoryToolTipLayer.UseInterpolationPropertyName, e.OldValue, e.NewValue ) ) );
		internal const string UseInterpolationPropertyName = "UseInterpolation";

		/// <summary>
		/// Gets or sets the UseInterpolation.
		/// </summary>
		/// <value>
		/// Whether or not the position of each series value at the current position is interpolated.  When this property
		/// is set to false, the series position is taken from the existing values without interpolation.
		/// </value>
		public bool UseInterpolation
		{
			get
			{
				return (bool)this.GetValue( CategoryToolTipLayer.UseInterpolationProperty );
			}
			set
			{
				this.SetValue( CategoryToolTipLayer.UseInterpolationProperty, value );
			}
		}

		#endregion //UseInterpolation

		#region ToolTipStyle
		
		/// <summary>
		/// This <see cref="DependencyProperty"/> is used by the <see cref="ToolTipStyle"/> property to exchange values.
		/// </summary>
		public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register( CategoryToolTipLayer.ToolTipStylePropertyName, typeof( Style ), typeof( CategoryToolTipLayer ),
		    new PropertyMetadata( null, ( sender, e ) => ( sender as CategoryToolTipLayer ).RaisePropertyChanged( CategoryToolTipLayer.ToolTipStylePropertyName, e.OldValue, e.NewValue ) ) );
		internal const string ToolTipStylePropertyName = "ToolTipStyle";

		/// <summary>
		/// Gets or sets the ToolTipStyle.
		/// </summary>
		/// <value>
		/// A style to be applied to the tooltip.
		/// </value>
		[System.Runtime.CompilerServices.SuppressWidgetMemberAttribute( )]
		public Style ToolTipStyle
		{
			get
			{
				return (Style)this.GetValue( CategoryToolTipLayer.ToolTipStyleProperty );
			}
			set
			{
				this.SetValue( CategoryToolTipLayer.ToolTipStyleProperty, value );
			}
		}

		#endregion //ToolTipStyle

		#region ToolTipPosition

		/// <summary>
		/// This <see cref="DependencyProperty"/> is used by the <see cref="ToolTipPosition"/> property to exchange values.
		/// </summary>
		public static readonly DependencyProperty ToolTipPositionProperty = DependencyProperty.Register( CategoryToolTipLayer.ToolTipPositionPropertyName, typeof( CategoryTooltipLayerPosition ), typeof( CategoryToolTipLayer ),
		    new PropertyMetadata( CategoryTooltipLayerPosition.Auto, ( sender, e ) => ( sender as CategoryToolTipLayer ).RaisePropertyChanged( CategoryToolTipLayer.ToolTipPositionPropertyName, e.OldValue, e.NewValue ) ) );
		internal const string ToolTipPositionPropertyName = "ToolTipPosition";

		/// <summary>
		/// Gets or sets the ToolTipPosition
		/// </summary>
		/// <remarks>
		/// This represents the position where the tooltip will be drawn in relation to the plot area. 
		///
		/// The tooltip can be placed at the start or the end of the plot area, inside or outside of it.
		/// When the tooltip does not fit outside of the plot area, it is placed inside.
		/// </remarks>
		[System.Runtime.CompilerServices.SuppressWidgetMemberAttribute( )]
		public CategoryTooltipLayerPosition ToolTipPosition
		{
			get
			{
				return (CategoryTooltipLayerPosition)this.GetValue( CategoryToolTipLayer.ToolTipPositionProperty );
			}
			set
			{
				this.SetValue( CategoryToolTipLayer.ToolTipPositionProperty, value );
			}
		}

		#endregion //ToolTipPosition

		#endregion //Properties (Public)

		#region Event Overrides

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
				case CategoryToolTipLayer.TargetAxisPropertyName:
				case CategoryToolTipLayer.UseInterpolationPropertyName:
				case CategoryToolTipLayer.ToolTipStylePropertyName:
				case CategoryToolTipLayer.ToolTipPositionPropertyName:

					// Each of these properties changes which series are listed or where the
					// tooltip sits, so the layer is rendered again, with animation, on any change.
					this.RenderSeries( true );
					break;
			}
		}
		#endregion Event Overrides

		#region Internal Methods

		/// <summary>
		/// Callback from the XamDataChart when an axis has been rendered.  If the axis is the TargetAxis, then this
		/// method will call to render the series.
		/// </summary>
		/// <param name="axis">
		/// The axis that triggered this event.
		/// </param>
		/// <param name="animate">
		/// A boolean value indicating whether or not to animate the layer
		/// </param>
		protected override void OnDependentAxisRender( Axis axis, bool animate )
		{
			// Only a render of the target axis triggers a redraw, and nothing is redrawn while the
			// content is dirty, because a full render is already pending then.
			if ( this.TargetAxis == axis && !this.ContentInfo.IsDirty )
			{
				this.RenderSeries( animate );
			}
		}

		
		protected override void OnDependentSeriesRender( Series series, bool animate )
		{
			// Any series render redraws the tooltip, since the listed values move with every
			// series, not just with the target axis.
			if ( !this.ContentInfo.IsDirty )
			{
				this.RenderSeries( animate );
			}
		}

		#endregion // Internal Methods

		#region Base Class Overrides

		// <summary>
		// A method that will be called when the frame is prepared for the layer. 
		// </summary>
		// <param name="frame">the series frame being prepared</param>
		// <param name="view">the view that is being rendered in.</param>
		protected override void PrepareFrame( Frame frame, SeriesView view )
		{
			base.PrepareFrame( frame, view );

			CategoryToolTipLayerFrame layerFrame = (CategoryToolTipLayerFrame)frame;

			bool useInterpolation = this.UseInterpolation;
			// always reset the frame values at this point.
			layerFrame.TooltipYCoord = double.NaN;
			layerFrame.TooltipXCoord  = double.NaN;
			layerFrame.PointerPositionXCoord = double.NaN;
			layerFrame.PointerPositionYCoord = double.NaN;
			layerFrame.TooltipXCoord = double.NaN;
			layerFrame.TooltipYCoord = double.NaN;
			
			// A NaN pointer position means there is nothing to report, so the popup is closed here
			// and no placement is computed.
			if ( double.IsNaN( this.CurrentPosition.X ) || double.IsNaN( this.CurrentPosition.Y ) )
			{
			    this.CategoryToolTipView.HideContainer( this.CategoryToolTipView.GetContainer() );
				return;
			}
			
			if ( this.TargetAxis != null )
			{
				Axis a = this.TargetAxis;
				// Only a non-angular category axis has a Series list of its own; any other target
				// axis leaves the frame at NaN, so the tooltip is hidden.
				if( a == null || !a.IsCategory || a.IsAngular )
				{
					return;
				}

				CategoryAxisBase annotatedCategoryAxis = (CategoryAxisBase)a;
				var seriesInfo = this.GetSeriesInfo( annotatedCategoryAxis.Series, useInterpolation );
				this.PrepareSeries( seriesInfo, layerFrame, useInterpolation );
			}
			else
			{
				var seriesList = this.SeriesViewer.Series;

				Tuple<Point, List<DataContext>, List<object>> seriesInfo = GetSeriesInfo( seriesList, useInterpolation );

				PrepareSeries( seriesInfo, layerFrame, useInterpolation );
			}

		}

		/// <summary>
		/// Collects a data context and a tooltip object for each category or financial series, and
		/// returns the anchor point for the tooltip in viewport coordinates.
		/// </summary>
		private Tuple<Point, List<DataContext>, List<object>> GetSeriesInfo( System.Collections.Generic.IList<Series> series, bool useInterpolation)
		{
			// Starts at MaxValue and MinValue so the first series sets both bounds. If no series
			// qualifies, the midpoint of these two values is still used as the anchor.
			double minValue = double.MaxValue;
			double maxValue = double.MinValue;
			List<DataContext> dataContextsForTooltip = new List<DataContext>();
			List<object> seriesObjectsForTooltip = new List<object>();
			bool isVertical = false;
			bool isFirstSeries = true;
			for ( int i = 0; i < series.Count; i++ )
			{
				Series s = (Series)series[ i ];
				if ( s.IsFinancial || s.IsCategory )
				{
					// The orientation of the first qualifying series wins. Later series with the
					// other orientation are skipped, because one tooltip can only be laid out
					// along one direction.
					if ( isFirstSeries )
					{
						isVertical = s.IsVertical;
						isFirstSeries = false;
					}
					else if ( isVertical != s.IsVertical )
						continue;

					Point p = s.GetSeriesValuePosition( this.CurrentPosition, useInterpolation );

					// computing the range across the series in the call-out direction
					if ( isVertical )
					{
						minValue = Math.Min( minValue, p.Y );
						maxValue = Math.Max( maxValue, p.Y );
					}
					else
					{
						minValue = Math.Min( minValue, p.X );
						maxValue = Math.Max( maxValue, p.X );
					}

					DataContext dataContext = new DataContext();
					dataContext.Series = s;
					dataContext.Item = s.GetItem( this.CurrentPosition );
					dataContextsForTooltip.Add( dataContext );
					object tooltipObject = this.GetTooltipObject( s );
					seriesObjectsForTooltip.Add( tooltipObject );
				}
			}


			double left = 0;
			double top = 0;
			// The anchor sits midway across the series values along the value direction. For
			// example, horizontal series at x = 100 and x = 300 give left = 200, with the tooltip
			// at the top edge, or at the bottom edge for Start positions.
			if ( isVertical )
			{
				top = ( minValue + maxValue ) / 2;
				left = this.Viewport.Right;

				if ( this.ToolTipPosition == CategoryTooltipLayerPosition.InsideStart || this.ToolTipPosition == CategoryTooltipLayerPosition.OutsideStart )
				{
					left = this.Viewport.Left;
				}
			}
			else
			{
				left = ( minValue + maxValue ) / 2;
				top = this.Viewport.Top;
				if ( this.ToolTipPosition == CategoryTooltipLayerPosition.InsideStart || this.ToolTipPosition == CategoryTooltipLayerPosition.OutsideStart )
				{
					top = this.Viewport.Bottom;
				}
			}

			return new Tuple<Point, List<DataContext>, List<object>>( new Point( left, top ), dataContextsForTooltip, seriesObjectsForTooltip );
		}

		/// <summary>
		/// Fills the tooltip, measures it, decides whether it goes inside or outside, and clamps it
		/// to the window. The results go into frame f in window coordinates.
		/// </summary>
		private void PrepareSeries( Tuple<Point, List<DataContext>, List<object>> seriesInfo, CategoryToolTipLayerFrame f, bool useInterpolation )
		{
			var p = seriesInfo.Item1;
			var dataContexts = seriesInfo.Item2;
			var tooltipObjects = seriesInfo.Item3;
			// The popup is placed relative to the main window, so the anchor is converted from
			// layer coordinates to window coordinates before any fit test.
			p = this.CategoryToolTipView.RelativeToAbsolute( p );

			int tooltipIndex = 0;
			Rect valid = this.View.Viewport;

			object container = this.CategoryToolTipView.GetContainer();
			// The stack is emptied before the current series are added again, so each pass lists
			// exactly the series found in this pass.
			this.CategoryToolTipView.ClearTooltipContent( );
			bool isVertical = false;
			for (int dcIndex = 0; dcIndex < dataContexts.Count; dcIndex++ )
			{
				Series s = (Series)dataContexts[dcIndex].Series;
				// The last series listed decides the orientation. GetSeriesInfo has already
				// filtered them down to one orientation, so this agrees with its choice.
				isVertical = s.IsVertical;
				var dataContext = dataContexts[dcIndex];
				var tooltipObject = tooltipObjects[dcIndex];
				this.CategoryToolTipView.ConfigureTooltip( s, tooltipObject, dataContext );
				tooltipIndex++;
			}

			// The size is measured after all items are added, because the fit tests below depend
			// on the final content.
			Size tooltipSize = this.CategoryToolTipView.GetTooltipSize(container);

			double pointerPositionXCoord = 0;
			double pointerPositionYCoord = 0;
			double xCoord = 0;
			double yCoord = 0;
			bool isStartPlacement = false;
			bool isInsidePlacement = false;

			switch ( this.ToolTipPosition )
			{
				case CategoryTooltipLayerPosition.InsideStart:
				case CategoryTooltipLayerPosition.InsideEnd:
					isInsidePlacement = true;
					break;
				default:
					break;
			}

			switch ( this.ToolTipPosition )
			{
				case CategoryTooltipLayerPosition.InsideStart:
				case CategoryTooltipLayerPosition.OutsideStart:
					isStartPlacement = true;
					break;
				default:
					break;
			}

			Size validAreaSize = CategoryToolTipView.GetValidAreaSize( );

			if ( isVertical )
			{
				// fits in the space provided???
				if ( !isStartPlacement && !isInsidePlacement && ( p.X + tooltipSize.Width + 10 ) > validAreaSize.Width )
				{
					isInsidePlacement = true;
				}

				if ( isStartPlacement && !isInsidePlacement && ( p.X - ( tooltipSize.Width + 10 ) )  < 0.0 )
				{
					isInsidePlacement = true;
				}
			}
			else
			{
				// fits in the space provided???
				if ( !isStartPlacement && !isInsidePlacement && ( p.Y - ( tooltipSize.Height + 10 ) ) < 0.0 )
				{
					isInsidePlacement = true;
				}

				if ( isStartPlacement && !isInsidePlacement && ( p.Y + tooltipSize.Height + 10 ) > validAreaSize.Height )
				{
					isInsidePlacement = true;
				}
			}

			double cageRadius = 10;
			double pointerSize = 5; //Height of the pointer

			// pointerSize here is the offset from the anchor to the tooltip edge along the
			// placement direction. For a horizontal end placement outside, it is height + 10,
			// which sets the tooltip above the anchor.
			if ( !isStartPlacement )
			{
				if ( !isVertical )
				{
					pointerSize = tooltipSize.Height + cageRadius; //Place on the bottom
				}

				if ( isInsidePlacement )
				{
					if ( isVertical )
					{
						pointerSize = pointerSize + tooltipSize.Width + cageRadius; //Place on the right
					}
					else
					{
						pointerSize = 0; //Put on top
					}
				}
			}
			else
			{
				//Start Alignment
				if ( isVertical )
				{
					pointerSize = tooltipSize.Width + cageRadius; //Place on right

					if ( isInsidePlacement )
					{
						pointerSize = 0; //Put on left
					}
				}
				else
				{
					pointerSize = 5; //Place on top

					if ( isInsidePlacement )
					{
						pointerSize = pointerSize + tooltipSize.Height + cageRadius; // Put on the bottom

					}
				}
			}

			if ( isVertical )
			{
				//Place on the left or right
				pointerPositionYCoord = 0 - ( cageRadius + 5 );

				if ( isStartPlacement )
				{
					pointerPositionYCoord = ( pointerPositionYCoord * -1 ) + tooltipSize.Width; //shift the tooltip to the proper side
				}

				xCoord = tooltipSize.Height / 2;
				// In the vertical case the tooltip is centred on the anchor's y value. For
				// example, anchor y = 200 with height 60 gives top = 170.
				yCoord = p.Y - tooltipSize.Height / 2;
				pointerPositionXCoord = p.X - pointerSize;
			}
			else
			{
				//Place on the top or bottom

				xCoord = tooltipSize.Height + 10 + 5;

				if ( isStartPlacement )
				{
					xCoord = 0 - ( cageRadius + 5 ); //shift the tooltip to the proper side
				}

				pointerPositionYCoord = tooltipSize.Width / 2;
				pointerPositionXCoord = p.X - tooltipSize.Width / 2;
				yCoord = p.Y - pointerSize;
			}


			if ( isVertical )
			{
				//Manage vertical overlap issue
				if ( yCoord < 0 )
				{
					xCoord = xCoord - ( 0 - yCoord );
					yCoord = 0;
				}

				if ( yCoord + tooltipSize.Height > validAreaSize.Height )
				{
					xCoord = xCoord + ( yCoord + tooltipSize.Height - validAreaSize.Height );
					yCoord = validAreaSize.Height - tooltipSize.Height;
				}

			}
			else
			{
				//Manage horizontal overlap issue
				if ( pointerPositionXCoord < 0 )
				{
					pointerPositionYCoord = pointerPositionYCoord - ( 0 - pointerPositionXCoord );
					pointerPositionXCoord = 0;
				}

				if ( pointerPositionXCoord + tooltipSize.Width > validAreaSize.Width )
				{
					pointerPositionYCoord = pointerPositionYCoord + ( pointerPositionXCoord + tooltipSize.Width - validAreaSize.Width );
					pointerPositionXCoord = validAreaSize.Width - tooltipSize.Width;
				}
			}

			// The role-swapped locals map back here: the tooltip position comes from
			// pointerPositionXCoord and yCoord, and the pointer offset comes from
			// pointerPositionYCoord and xCoord.
			f.TooltipXCoord = pointerPositionXCoord;
			f.TooltipYCoord = yCoord;
			f.PointerPositionXCoord = pointerPositionYCoord;
			f.PointerPositionYCoord =  xCoord;
			f.TooltipWidth = tooltipSize.Width;
			f.TooltipHeight = tooltipSize.Height;
		}

		private object GetTooltipObject(Series series)
		{
			return series.ToolTip;
		}

		// <summary>
		// A method that will be called when the frame is rendered for the layer. 
		// </summary>
		// <param name="frame">the Series frame being rendered</param>
		// <param name="view">the View that is doing the rendering</param>
		protected override void RenderFrame( Frame frame, SeriesView view )
		{
			base.RenderFrame( frame, view );

			var layerFrame = (CategoryToolTipLayerFrame)frame;

			double left = view.Viewport.Left;
			double right = view.Viewport.Right;
			double top = view.Viewport.Top;
			double bottom = view.Viewport.Bottom;

			object container = this.CategoryToolTipView.GetContainer();

			// Any NaN value means preparation stopped early, or an interpolation started from a
			// blank frame, so the popup is hidden instead of being moved to an undefined spot.
			if ( double.IsNaN( layerFrame.TooltipXCoord ) ||
				double.IsNaN( layerFrame.TooltipYCoord ) || 
				double.IsNaN(layerFrame.PointerPositionXCoord) ||
				double.IsNaN(layerFrame.PointerPositionYCoord))
			{
				this.CategoryToolTipView.HideContainer(container);
				return;
			}

			double tooltipXCoord = layerFrame.TooltipXCoord;
			double tooltipYCoord = layerFrame.TooltipYCoord;
			double pointerPositionXCoord = layerFrame.PointerPositionXCoord;
			double pointerPositionYCoord = layerFrame.PointerPositionYCoord;

			this.CategoryToolTipView.MoveTooltip(container, tooltipXCoord, tooltipYCoord, pointerPositionXCoord, pointerPositionYCoord);
		}

		#endregion
	}

	// <summary>
	// A class that holds computed values for a tooltip
	// </summary>
	internal class CategoryToolTipCollisionInfo
	{
		public Point Position { get; set; }

		public int Index { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }
	}
}
