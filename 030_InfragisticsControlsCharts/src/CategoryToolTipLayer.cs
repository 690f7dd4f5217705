using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Represents a custom axis annotation layer that displays information about the series
	/// values associated with a specified category axis.
	/// </summary>
	public class CategoryToolTipLayer
		: AnnotationLayer
	{
		#region Private Properties

		/// <summary>
		/// Returns a strongly-typed CategoryToolTipLayerView instance.
		/// </summary>
		protected CategoryToolTipLayerView CategoryToolTipView { get; set; }

		#endregion //Private Properties

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryToolTipLayer"/> class.
		/// </summary>
		public CategoryToolTipLayer()
		{
			CategoryToolTipLayerFrame prevFrame = new CategoryToolTipLayerFrame();
			CategoryToolTipLayerFrame currentFrame = new CategoryToolTipLayerFrame();
			CategoryToolTipLayerFrame intFrame = new CategoryToolTipLayerFrame();

			this.PreviousFrame = prevFrame;
			this.CurrentFrame = currentFrame;
			this.TransitionFrame = intFrame;

			this.DefaultStyleKey = typeof(CategoryToolTipLayer);
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region CreateView

		/// <summary>
		/// Creates the SeriesView for the model.
		/// </summary>
		/// <returns>The view instance for the model.</returns>
		protected override SeriesView CreateView()
		{
			return new CategoryToolTipLayerView(this);
		}

		#endregion //CreateView

		#region OnViewCreated

		/// <summary>
		/// Called by the model when its view is created.
		/// </summary>
		/// <param name="view">The view that was created.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.CategoryToolTipView = (CategoryToolTipLayerView)view;
		}

		#endregion //OnViewCreated

		#region IsDefaultTooltipBehaviorDisabled
		/// <summary>
		/// Returns true, as this layer replaces the default tooltip behavior.
		/// </summary>
		public override bool IsDefaultTooltipBehaviorDisabled
		{
			get
			{
				return true;
			}
		}
		#endregion //IsDefaultTooltipBehaviorDisabled

		#endregion //Base Class Overrides

		#region Dependency Properties

		#region TargetAxisProperty

		/// <summary>
		/// Returns or sets the <see cref="Axis"/> that the category tooltip layer targets.
		/// </summary>
		/// <remarks><p class="body">If not set, the category axes of the chart are used.</p>
		/// </remarks>
		public Axis TargetAxis
		{
			get
			{
				return (Axis)GetValue(TargetAxisProperty);
			}
			set
			{
				SetValue(TargetAxisProperty, value);
			}
		}
		/// <summary>
		/// Returns the dependency property object that represents the TargetAxis property of the CategoryToolTipLayer class.
		/// </summary>
		public static readonly DependencyProperty TargetAxisProperty = DependencyProperty.Register(
					"TargetAxis",
					typeof(Axis),
					typeof(CategoryToolTipLayer),
					new PropertyMetadata(null, (sender, e) =>
					{
						(sender as CategoryToolTipLayer).RaisePropertyChanged(TargetAxisPropertyName,
							e.OldValue, e.NewValue);
					}));
		internal const string TargetAxisPropertyName = "TargetAxis";
		#endregion //TargetAxisProperty

		#region UseInterpolationProperty

		/// <summary>
		/// Returns or sets whether interpolation should be used when calculating the series values on the axis.
		/// </summary>
		public bool UseInterpolation
		{
			get
			{
				return (bool)GetValue(UseInterpolationProperty);
			}
			set
			{
				SetValue(UseInterpolationProperty, value);
			}
		}
		/// <summary>
		/// Returns the dependency property object that represents the UseInterpolation property of the CategoryToolTipLayer class.
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register(
					"UseInterpolation",
					typeof(bool),
					typeof(CategoryToolTipLayer),
					new PropertyMetadata(false, (sender, e) =>
					{
						(sender as CategoryToolTipLayer).RaisePropertyChanged(UseInterpolationPropertyName,
							e.OldValue, e.NewValue);
					}));
		internal const string UseInterpolationPropertyName = "UseInterpolation";
		#endregion //UseInterpolationProperty

		#region ToolTipStyleProperty

		/// <summary>
		/// Gets/sets the style used to render the <see cref="PointerTooltip.ToolTipStyle"/> in the <see cref="PointerTooltip"/> control.
		/// </summary>
		[SuppressWidgetMember]
		public Style ToolTipStyle
		{
			get
			{
				return (Style)GetValue(ToolTipStyleProperty);
			}
			set
			{
				SetValue(ToolTipStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets the style used to render the chart's pointer in style <see cref="PointerTooltip"/> control.
		/// </summary>
		[SuppressWidgetMember]
		public Style PointerToolTipStyle
		{
			get
			{
				return (Style)GetValue(PointerToolTipStyleProperty);
			}
			set
			{
				SetValue(PointerToolTipStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets the position where <see cref="PointerTooltip"/> control is rendered in relation to the pointer shown within it.
		/// </summary>
		[SuppressWidgetMember]
		public CategoryTooltipLayerPosition ToolTipPosition
		{
			get
			{
				return (CategoryTooltipLayerPosition)GetValue(ToolTipPositionProperty);
			}
			set
			{
				SetValue(ToolTipPositionProperty, value);
			}
		}

		/// <summary>
		/// Returns the dependency property object that represents the ToolTipStyle property of the CategoryToolTipLayer class.
		/// </summary>
		public static readonly DependencyProperty ToolTipStyleProperty =
			DependencyProperty.Register("ToolTipStyle", typeof(Style), typeof(CategoryToolTipLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					(sender as CategoryToolTipLayer).RaisePropertyChanged(ToolTipStylePropertyName,
						e.OldValue, e.NewValue);
				}));
		internal const string ToolTipStylePropertyName = "ToolTipStyle";

		/// <summary>
		/// Returns the dependency property object that represents the PointerToolTipStyle property of the CategoryToolTipLayer class.
		/// </summary>
		public static readonly DependencyProperty PointerToolTipStyleProperty =
			DependencyProperty.Register("PointerToolTipStyle", typeof(Style), typeof(CategoryToolTipLayer),
				new PropertyMetadata(null, (sender, e) =>
				{
					(sender as CategoryToolTipLayer).RaisePropertyChanged(PointerToolTipStylePropertyName,
						e.OldValue, e.NewValue);
				}));
		internal const string PointerToolTipStylePropertyName = "PointerToolTipStyle";

		/// <summary>
		/// Returns the dependency property object that represents the ToolTipPosition property of the CategoryToolTipLayer class.
		/// </summary>
		public static readonly DependencyProperty ToolTipPositionProperty =
			DependencyProperty.Register("ToolTipPosition", typeof(CategoryTooltipLayerPosition), typeof(CategoryToolTipLayer),
				new PropertyMetadata(CategoryTooltipLayerPosition.Auto, (sender, e) =>
				{
					(sender as CategoryToolTipLayer).RaisePropertyChanged(ToolTipPositionPropertyName,
						e.OldValue, e.NewValue);
				}));
		internal const string ToolTipPositionPropertyName = "ToolTipPosition";

		#endregion //ToolTipStyleProperty

		#region PropertyUpdatedOverride
		/// <summary>
		/// Called when a property is updated.
		/// </summary>
		/// <param name="sender">The object that initiated the update.</param>
		/// <param name="propertyName">Name of the property that was updated.</param>
		/// <param name="oldValue">Previous value of the property.</param>
		/// <param name="newValue">New value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case TargetAxisPropertyName:
				case UseInterpolationPropertyName:
				case ToolTipStylePropertyName:
				case PointerToolTipStylePropertyName:
				case ToolTipPositionPropertyName:
					this.RenderSeries(true);
					break;
				case SeriesViewerPropertyName:
					this.CategoryToolTipView.OnSeriesViewerChanged();
					break;
			}
		}
		#endregion // PropertyUpdatedOverride

		#endregion //Dependency Properties

		#region Overrides

		#region OnDependentAxisRender

		/// <summary>
		/// Called by a given axis when it re-renders all of its dependent series, e.g. when zooming,
		/// or changing its range.
		/// </summary>
		/// <param name="axis">The axis to which the layer is bound to.</param>
		/// <param name="animate">Should the axis update the series with animation. True if animation is desired.</param>
		protected override void OnDependentAxisRender(Axis axis, bool animate)
		{
			// Skip re-rendering while content is dirty; a full refresh is already pending and will
			// render anyway.
			if (this.TargetAxis == axis && !this.ContentInfo.IsDirty)
			{
				this.RenderSeries(animate);
			}
		}

		#endregion //OnDependentAxisRender

		#region OnDependentSeriesRender

		/// <summary>
		/// Called when a given data series requests that this layer updates. E.g. when a new item is added to the series
		/// or the series needs to update its view (e.g. when its Thickness changes).
		/// </summary>
		/// <param name="series">The series that initiated the re-render.</param>
		/// <param name="animate">Should the series update itself with animation. True if animation is desired.</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			if (!this.ContentInfo.IsDirty)
			{
				this.RenderSeries(animate);
			}
		}

		#endregion //OnDependentSeriesRender
		#endregion //Overrides

		#region Frame Processing

		#region PrepareFrame

		/// <summary>
		/// Calculates the tooltip and pointer coordinates for the current position and stores them in the frame.
		/// </summary>
		/// <param name="frame">The current frame to prepare for rendering.</param>
		/// <param name="view">The current view we are setting values on.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view);

			CategoryToolTipLayerFrame f = (CategoryToolTipLayerFrame)frame;
			bool useInterpolation = (this as CategoryToolTipLayer).UseInterpolation;
		
			// assume we don't want to render
			f.TooltipYCoord = double.NaN;
			f.TooltipXCoord = double.NaN;
			f.PointerPositionXCoord = Double.NaN;
			f.PointerPositionYCoord = Double.NaN;
			f.TooltipXCoord = Double.NaN;
			f.TooltipYCoord = Double.NaN;

			// A NaN position means the pointer is not over the chart, so the tooltip is hidden at
			// once.
			if (double.IsNaN(this.CurrentPosition.X) ||
				double.IsNaN(this.CurrentPosition.Y))
			{
				this.CategoryToolTipView.HideContainer(this.CategoryToolTipView.GetContainer());
				return;
			}

			if (this.TargetAxis != null)
			{
				// We are using a selected axis.
				var axis = TargetAxis;
				if (axis == null || !axis.IsCategory || axis.IsAngular)
				{
					return;
				}
				if (!axis.IsValid())
				{
					return;
				}

				// Get tooltip information for current axis.
				var categoryAxis = axis as CategoryAxisBase;

				var seriesInfo = this.GetSeriesInfo(categoryAxis.Series, useInterpolation);

				this.PrepareSeries(seriesInfo, f, useInterpolation);
			}
			else
			{
				// We are using the automatically selected axis.
				// Collect the series of the valid category axes sharing the first axis's orientation.
				if (this.SeriesViewer is XamDataChart)
				{
					var chart = this.SeriesViewer as XamDataChart;

					var first = true;
					var horizontal = false;
					List<Series> relevantSeries = new List<Series>();

					foreach (var axis in chart.Axes)
					{
						if (axis.IsCategory && !axis.IsAngular && axis.IsValid())
						{
							if (first)
							{
								first = false;
								horizontal = axis.IsVertical;
							}
							else if (axis.IsVertical != horizontal)
							{
								continue;
							}
							foreach (var series in axis.Series)
							{
								relevantSeries.Add(series);
							}
						}
					}
					var seriesInfo = this.GetSeriesInfo(relevantSeries, useInterpolation);

					this.PrepareSeries(seriesInfo, f, useInterpolation);
				}
			}

			
		}

		/// <summary>
		/// Returns the anchor point (viewport-relative), plus matching lists of data contexts and
		/// tooltip objects; both lists share one index per series.
		/// </summary>
		private Tuple<Point, List<DataContext>, List<object>> GetSeriesInfo(IList<Series> series, bool useInterpolation)
		{
			// With no series giving a non-NaN position, min and max stay at their starting values
			// and the midpoint is out of range, which the bounds checks below turn into NaN.
			var min = Double.MaxValue;
			var max = Double.MinValue;
			List<DataContext> dataContexts = new List<DataContext>();
			List<object> toolTipObjects = new List<object>();
			bool horizontal = false;
			var first = true;

			for (int i = 0; i < series.Count; i++)
			{
				var currentSeries = series[i] as Series;

				if (!currentSeries.IsFinancial && !currentSeries.IsCategory)
				{
					continue;
				}
				// Stacked series are left out of the tooltip.
				if (currentSeries.IsStacked)
				{
					continue;
				}
				var hasCategoryAxis = (IHasCategoryAxis)currentSeries;
				if (!hasCategoryAxis.CategoryAxis.IsValid())
				{
					continue;
				}
				// The first accepted series fixes the orientation; later series with the other
				// orientation are skipped.
				if (first)
				{
					first = false;
					horizontal = currentSeries.IsVertical;
				}
				else
				{
					if (horizontal != currentSeries.IsVertical)
					{
						continue;
					}
				}

				var pos = currentSeries.GetSeriesValuePosition(this.CurrentPosition, useInterpolation, false);

				if (horizontal)
				{
					if (!Double.IsNaN(pos.Y))
					{
						min = Math.Min(min, pos.Y);
						max = Math.Max(max, pos.Y);
					}
				}
				else
				{
					if (!Double.IsNaN(pos.X))
					{
						min = Math.Min(min, pos.X);
						max = Math.Max(max, pos.X);
					}
				}
				// A series with a null ToolTip still counts toward the anchor but adds no row to
				// the tooltip.
				var toolTipObject = GetTooltipObject(currentSeries);
				if (toolTipObject != null)
				{
					var dataContext = new DataContext();
					dataContext.Series = currentSeries;
					dataContext.Item = currentSeries.GetItem(this.CurrentPosition);
					dataContexts.Add(dataContext);
					toolTipObjects.Add(toolTipObject);
				}

			}
			double x = 0;
			double y = 0;
			if (horizontal)
			{
				// The anchor sits midway between the series positions, e.g. values at 100 and 140
				// place it at 120.
				y = (min + max) / 2;
				var viewport = this.Viewport;
				// For vertical series the tooltip is pinned to the right edge, or the left edge
				// for the Start positions.
				x = viewport.Right;
				if (this.ToolTipPosition == CategoryTooltipLayerPosition.InsideStart
					|| this.ToolTipPosition == CategoryTooltipLayerPosition.OutsideStart)
				{
					var viewportTmp = this.Viewport;
					x = viewportTmp.Left;
				}
				if (y < 0 || y > this.Viewport.Bottom)
				{
					y = Double.NaN;
				}
			}
			else
			{
				x = (min + max) / 2;
				var viewport = this.Viewport;
				// Otherwise it is pinned to the top edge, or the bottom edge for the Start
				// positions.
				y = viewport.Top;

				if (this.ToolTipPosition == CategoryTooltipLayerPosition.InsideStart
					|| this.ToolTipPosition == CategoryTooltipLayerPosition.OutsideStart)
				{
					var viewportTmp = this.Viewport;
					y = viewportTmp.Bottom;
				}
				if (x < 0 || x > this.Viewport.Right)
				{
					x = Double.NaN;
				}
			}
			return new Tuple<Point, List<DataContext>, List<object>>(new Point(x, y), dataContexts, toolTipObjects);
		}

		private void PrepareSeries(Tuple<Point, List<DataContext>, List<object>> seriesInfo, CategoryToolTipLayerFrame f, bool useInterpolation)
		{
			var rawPosition = seriesInfo.Item1;
			var dataContexts = seriesInfo.Item2;
			var dataObjects = seriesInfo.Item3;

			var position = this.CategoryToolTipView.RelativeToAbsolute(rawPosition);
			var index = 0;
			var vp = this.View.Viewport;

			var container = this.CategoryToolTipView.GetContainer();

			// Rows are rebuilt on every frame, so the stack is cleared before adding this frame's
			// series.
			this.CategoryToolTipView.ClearTooltipContent();

			bool horizontalAxis = false;

			// With no rows the tooltip is hidden and the frame keeps its NaN coordinates, so
			// RenderFrame hides the container too.
			if (dataContexts.Count == 0)
			{
				this.CategoryToolTipView.HideContainer(container);
				return;
			}

			for (int i = 0; i < dataContexts.Count; i++)
			{
				var series = dataContexts[i].Series as Series;
				// The last series sets the orientation; GetSeriesInfo already kept only one
				// orientation, so all agree.
				horizontalAxis = series.IsVertical;
				var dataContext = dataContexts[i];
				var dataObject = dataObjects[i];
				this.CategoryToolTipView.ConfigureTooltip(series, dataObject, dataContext);

				index++;
			}

			// Size must be measured after all rows are added, since it drives every offset below.
			var dataSize = this.CategoryToolTipView.GetTooltipSize(container);


			double pointerOffsetX = 0;
			double pointerOffsetY = 0;
			double ttY = 0;
			double ttX = 0;
			bool pointerBeginning = false;
			bool tooltipInside = false;

			var tooltipPosition = this.ToolTipPosition;
			switch (tooltipPosition)
			{
				case CategoryTooltipLayerPosition.InsideStart:
					tooltipInside = true;
					break;
				case CategoryTooltipLayerPosition.InsideEnd:
					tooltipInside = true;
					break;
			}
			switch (tooltipPosition)
			{
				case CategoryTooltipLayerPosition.InsideStart:
					pointerBeginning = true;
					break;
				case CategoryTooltipLayerPosition.OutsideStart:
					pointerBeginning = true;
					break;
			}


			var validArea = this.CategoryToolTipView.GetValidAreaSize();

			// If the tooltip would leave the surface on its chosen outside side (with 10 units for
			// the pointer), it flips inside.
			if (horizontalAxis)
			{
				if (!pointerBeginning && !tooltipInside && position.X + (dataSize.Width + 10) > validArea.Width)
				{
					tooltipInside = true;
				}
				if (pointerBeginning && !tooltipInside && position.X - (dataSize.Width + 10) < 0)
				{
					tooltipInside = true;
				}
			}
			else
			{
				if (!pointerBeginning && !tooltipInside && position.Y - (dataSize.Height + 10) < 0)
				{
					tooltipInside = true;
				}
				if (pointerBeginning && !tooltipInside && position.Y + (dataSize.Height + 10) > validArea.Height)
				{
					tooltipInside = true;
				}
			}

			// The pointer is 10 units long with a 5 unit gap; these sizes shape the tooltip
			// offsets below.
			double pointerSize = 10;
			double pointerOffset = 5;

			// Deal with displaying the pointer towards the beginning of the element
			if (!pointerBeginning)
			{
				if (!horizontalAxis)
				{
					// Outside above the anchor, the box is lifted by its height plus the pointer,
					// e.g. height 40 gives an offset of 50.
					pointerOffset = dataSize.Height + pointerSize;
				}

				// Deal with being inside
				if (tooltipInside)
				{
					if (horizontalAxis)
					{
						pointerOffset = pointerOffset + dataSize.Width + pointerSize;
					}
					else
					{
						pointerOffset = 0;
					}
				}
			}
			else
			{

				if (horizontalAxis)
				{
					pointerOffset = dataSize.Width + pointerSize;
					// Deal with being inside
					if (tooltipInside)
					{
						pointerOffset = 0;
					}
				}
				else
				{
					pointerOffset = 5;
					// Deal with being inside
					if (tooltipInside)
					{
						pointerOffset = pointerOffset + dataSize.Height + pointerSize;
					}
				}
			}

			if (horizontalAxis)
			{
				pointerOffsetX = 0 - (pointerSize + 5);
				if (pointerBeginning)
				{
					pointerOffsetX = (pointerOffsetX * -1) + dataSize.Width;
				}
				pointerOffsetY = dataSize.Height / 2;
				ttY = position.Y - (dataSize.Height / 2);
				ttX = position.X - pointerOffset;
			}
			else
			{
				pointerOffsetY = dataSize.Height + 10 + 5;
				if (pointerBeginning)
				{
					pointerOffsetY = 0 - (pointerSize + 5);
				}
				pointerOffsetX = dataSize.Width / 2;
				ttX = position.X - dataSize.Width / 2;
				ttY = position.Y - pointerOffset;
			}


			// Clamp the box to the surface along the cross axis and move the pointer by the same
			// amount, so it still points at the anchor.
			if (horizontalAxis)
			{
				if (ttY < 0)
				{
					pointerOffsetY = pointerOffsetY - (0 - ttY);
					ttY = 0;
				}
				if (ttY + dataSize.Height > validArea.Height)
				{
					pointerOffsetY = pointerOffsetY + (ttY + dataSize.Height - validArea.Height);
					ttY = validArea.Height - dataSize.Height;
				}
			}
			else
			{
				if (ttX < 0)
				{
					pointerOffsetX = pointerOffsetX - (0 - ttX);
					ttX = 0;
				}
				if ((ttX + dataSize.Width) > validArea.Width)
				{
					pointerOffsetX = pointerOffsetX + (ttX + dataSize.Width - validArea.Width);
					ttX = validArea.Width - dataSize.Width;
				}
			}
			f.TooltipXCoord = ttX;
			f.TooltipYCoord = ttY;
			f.PointerPositionXCoord = pointerOffsetX;
			f.PointerPositionYCoord = pointerOffsetY;
			f.TooltipWidth = dataSize.Width;
			f.TooltipHeight = dataSize.Height;
		}

		/// <summary>
		/// The series' own ToolTip content is shown as the row content.
		/// </summary>
		private object GetTooltipObject(Series series)
		{
			return series.ToolTip;
		}

		#endregion //PrepareFrame

		#region RenderFrame

		/// <summary>
		/// Renders the visual elements for a given frame for the series. This method for the most part
		/// only needs to deal with properties that are not commonly animated (e.g. Shape, Brush, Stroke, Thickness),
		/// but can extend the values rendered by this class by retrieving the generated FrameworkElement's instance(s),
		/// FinalValues, and modifying that with any animating values.
		/// </summary>
		/// <param name="frame">The frame to render.</param>
		/// <param name="view">The current view we are rendering into.</param>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);

			CategoryToolTipLayerFrame f = (CategoryToolTipLayerFrame)frame;

			var left = view.Viewport.Left;
			var right = view.Viewport.Right;
			var top = view.Viewport.Top;
			var bottom = view.Viewport.Bottom;

			var container = this.CategoryToolTipView.GetContainer();

			// Any NaN coordinate means nothing to show, so the container is hidden rather than
			// moved.
			if (Double.IsNaN(f.TooltipXCoord) ||
				Double.IsNaN(f.TooltipYCoord) ||
				Double.IsNaN(f.PointerPositionXCoord) ||
				Double.IsNaN(f.PointerPositionYCoord))
			{
				this.CategoryToolTipView.HideContainer(container);
				return;
			}

			double ttXCoord = f.TooltipXCoord;
			double ttYCoord = f.TooltipYCoord;
			double pointerXCoord = f.PointerPositionXCoord;
			double pointerYCoord = f.PointerPositionYCoord;


			this.CategoryToolTipView.MoveTooltip(container, ttXCoord, ttYCoord, pointerXCoord, pointerYCoord);
		}

		#endregion //RenderFrame

		#endregion //Frame Processing
	}
	/// <summary>
	///  Stores the collision points.
	/// </summary>
	class CategoryToolTipCollisionInfo
	{
		public Point Position { get; set; }
		public int Index { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
	}
}
