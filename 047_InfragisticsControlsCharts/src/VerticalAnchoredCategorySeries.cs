using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Abstract class defining the mechanism for creating a series that represents data via a combination of vertical lines versus the category axis.
	/// </summary>
	/// <remarks>
	/// <b>Sample sources</b><br />
	/// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.cs" 
	///      target="resources">Source C#</a>]<br />
	/// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.xaml" 
	///      target="resources">Source XAML</a>]<br />
	/// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.vb" 
	///      target="resources">Source VB</a>]<br/>
	/// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.xaml"
	///      target="resources">Source XAML</a>]
	/// </remarks>
	public abstract class VerticalAnchoredCategorySeries : AnchoredCategorySeries
	{
		#region Static Property Change Handlers

		/// <summary>
		/// The name passed here must equal XAxisPropertyName, otherwise PropertyUpdatedOverride
		/// never reacts to an axis change.
		/// </summary>
		private static System.Windows.PropertyChangedCallback XAxisChangedCallback = delegate(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e) { (sender as VerticalAnchoredCategorySeries).RaisePropertyChanged("XAxis", e.OldValue, e.NewValue); };
		private static System.Windows.PropertyChangedCallback YAxisChangedCallback = delegate(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e) { (sender as VerticalAnchoredCategorySeries).RaisePropertyChanged("YAxis", e.OldValue, e.NewValue); };
		#endregion

		#region Static Properties
		/// <summary>
		/// Gets and sets the horizontal axis of the series.
		/// </summary>
        /// <remarks>
        /// <b>Sample sources</b><br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.cs" 
        ///      target="resources">Source C#</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.xaml" 
        ///      target="resources">Source XAML</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.vb" 
        ///      target="resources">Source VB</a>]<br/>
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.xaml"
        ///      target="resources">Source XAML</a>]
        /// </remarks>
		public static readonly DependencyProperty XAxisProperty =
			DependencyProperty.Register("XAxis", typeof(NumericXAxis), typeof(VerticalAnchoredCategorySeries), new PropertyMetadata(null, XAxisChangedCallback));

		/// <summary>
		/// Returns the value of the <see cref="XAxisProperty"/> dependency property.
		/// </summary>
		/// <seealso cref="XAxis">
		/// <see cref="VerticalAnchoredCategorySeries.XAxis"/>
		/// </seealso>
		internal const string XAxisPropertyName = "XAxis";
		/// <summary>
		/// Gets and sets the vertical axis of the series.
		/// </summary>
        /// <remarks>
        /// <b>Sample sources</b><br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.cs" 
        ///      target="resources">Source C#</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.xaml" 
        ///      target="resources">Source XAML</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.vb" 
        ///      target="resources">Source VB</a>]<br/>
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.xaml"
        ///      target="resources">Source XAML</a>]
        /// </remarks>
		public static readonly DependencyProperty YAxisProperty =
			DependencyProperty.Register("YAxis", typeof(CategoryYAxis), typeof(VerticalAnchoredCategorySeries), new PropertyMetadata(null, YAxisChangedCallback));

		/// <summary>
		/// Returns the value of the <see cref="YAxisProperty"/> dependency property.
		/// </summary>
		/// <seealso cref="YAxis">
		/// <see cref="VerticalAnchoredCategorySeries.YAxis"/>
		/// </seealso>
		internal const string YAxisPropertyName = "YAxis";
		#endregion
		#region Properties
		/// <summary>
		/// Gets and sets the horizontal axis of the series.
		/// </summary>
        /// <remarks>
        /// <b>Sample sources</b><br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.cs" 
        ///      target="resources">Source C#</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.xaml" 
        ///      target="resources">Source XAML</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.vb" 
        ///      target="resources">Source VB</a>]<br/>
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.xaml"
        ///      target="resources">Source XAML</a>]
        /// </remarks>
		public NumericXAxis XAxis
		{
			get
			{
				return (NumericXAxis)GetValue(XAxisProperty);
			}
			set
			{
				SetValue(XAxisProperty, value);
			}
		}
		/// <summary>
		/// Gets and sets the vertical axis of the series.
		/// </summary>
        /// <remarks>
        /// <b>Sample sources</b><br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.cs" 
        ///      target="resources">Source C#</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample.xaml" 
        ///      target="resources">Source XAML</a>]<br />
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.vb" 
        ///      target="resources">Source VB</a>]<br/>
        /// &#160;&#160;&#160;&#160;[<a href="xamDataChart/Resources/Charts/SampleSources/AreaSeriesSample_vb.xaml"
        ///      target="resources">Source XAML</a>]
        /// </remarks>
		public CategoryYAxis YAxis
		{
			get
			{
				return (CategoryYAxis)GetValue(YAxisProperty);
			}
			set
			{
				SetValue(YAxisProperty, value);
			}
		}

		/// <summary>
		/// Gets a value that determines whether the data within the series is gathered vertically (<b>True</b>) or horizontally (<b>False</b>).
		/// </summary>
		/// <remarks>
		/// <b>IsVertical</b> is used by some calculations to determine in what orientation data is gathered from the series.
		/// For example, when determining category data, the <b>IsVertical</b> flag is used to determine if data should be collected
		/// in a rank from the left or the bottom (e.g. From bottom to top for vertical, and left to right for horizontal series).
		/// </remarks>
		/// <value>
		/// A value of <b>True</b> indicates that the data is gathered vertically; otherwise <b>False</b>, indicating horizontal.
		/// The default value for <b>VerticalAnchoredCategorySeries</b> is <b>True</b>.
		/// </value>
		/// <internalonly/>
		public override bool IsVertical
		{
			get
			{
				return true;
			}
		}

		#endregion

		/// <summary>
		/// This method is called to retrieve the series position on a chart that specifies where it is located.
		/// </summary>
		/// <param name="world">The world point specifying the original position on the chart.</param>
		/// <param name="useInterpolation">Indicates if the given world point should position the series as if it is doing
		/// a linear interpolation to the next data point (<b>True</b>) or whether it should not <b>False</b>; default=<b>False</b>.</param>
		/// <returns>
		/// A point containing coordinates the represent where the series is on a chart.
		/// </returns>
		/// <remarks>
		/// If a point cannot be determined due to reasons such as the mouse is outside of the chart, 
		/// then the returned point is specified as <b>Not-A-Number (NaN)</b> for both the X and Y values.
		/// This method is used by <see cref="SeriesMarkerLayout.GetPosition">GetPosition</see>.
		/// </remarks>
		public override System.Windows.Point GetSeriesValuePosition(System.Windows.Point world, bool useInterpolation)
		{
			// With no value axis, no view, or an empty window or viewport, the point is NaN on
			// both coordinates, which callers read as "no position".
			if (XAxis == null || this.View == null || this.View.WindowRect.IsEmpty || this.View.Viewport.IsEmpty)
				return new System.Windows.Point(Double.NaN, Double.NaN);

			ScalerParams xScaler = new ScalerParams(
				this.View.WindowRect,
				this.View.Viewport,
				this.XAxis.IsInverted);
			// The value scaler uses the viewer's EffectiveViewport, as does the category scaler
			// below.
			xScaler.EffectiveViewportRect = this.SeriesViewer.EffectiveViewport;
			double chartPos = world.Y;
			// This maps the world Y, a fraction of the window, to a pixel Y. For example, a
			// viewport top of 0 and height of 400, a window top of 0.25 and height of 0.5, and a
			// world Y of 0.5 give 0 + 400 * 0.25 / 0.5 = 200.
			chartPos = this.View.Viewport.Top + this.View.Viewport.Height * (chartPos - this.View.WindowRect.Top) / this.View.WindowRect.Height;
			// Without interpolation the position snaps to the nearest whole category. With no
			// category axis, the pixel Y from above is kept.
			if (!useInterpolation &&
				this.YAxis != null)
			{
				// This is -1 when no index can be found, so both the floor and the ceiling are -1
				// as well.
				double exactIndex = GetExactItemIndex(world);
				int lowIndex = (int)Math.Floor(exactIndex);
				int highIndex = (int)Math.Ceiling(exactIndex);
				// The frame preparer's offset is added so the snapped position matches where the
				// category is drawn.
				double offset = this.FramePreparer.GetOffset(this.YAxis, this.View.WindowRect, this.View.Viewport);
				ScalerParams categoryScaler = new ScalerParams(
					this.View.WindowRect,
					this.View.Viewport,
					this.YAxis.IsInverted);
				categoryScaler.EffectiveViewportRect = this.SeriesViewer.EffectiveViewport;
				// The comparison is strict, so an exact midpoint goes to the lower index. For
				// example, 4.5 snaps to 4 and 4.6 snaps to 5.
				if (Math.Abs(exactIndex - lowIndex) > Math.Abs(highIndex - exactIndex))
				{
					chartPos = this.YAxis.GetScaledValue(highIndex, categoryScaler) + offset;
				}
				else
				{
					chartPos = this.YAxis.GetScaledValue(lowIndex, categoryScaler) + offset;
				}
			}
			// The value comes from the series at the original world point; only the category
			// position is snapped.
			double seriesValue = this.GetSeriesValue(world, useInterpolation);
			double chartValue = this.XAxis.GetScaledValue(seriesValue, xScaler);
			System.Windows.Point point = new System.Windows.Point(chartValue, chartPos);
			return point;
		}

		internal override Axis GetXAxis()
		{
			return this.XAxis;
		}

		internal override Axis GetYAxis()
		{
			return this.YAxis;
		}

		internal override void SetXAxis(Axis xAxis)
		{
			this.XAxis = xAxis as NumericXAxis;
		}

		internal override void SetYAxis(Axis yAxis)
		{
			this.YAxis = yAxis as CategoryYAxis;
		}

		internal override bool UpdateNumericAxisRange()
		{
			// Returns false when there is no value axis to update.
			return this.XAxis != null ? this.XAxis.UpdateRange() : false;
		}
		/// <summary>
		/// Returns the exact index in the data source along the category axis at the given point. For example "4.4".
		/// If no index is found (for example, if no data is drawn under the cursor) this returns -1.
		/// </summary>
		/// <param name="world">The point to sample along, in world coordinates.</param>
		/// <returns>The exact sampled category item index.</returns>
		public override double GetExactItemIndex(System.Windows.Point world)
		{
			// xRange is the window in world units and yRange is the viewport in pixels. A missing
			// viewer yields Rect.Empty and so an index of -1.
			System.Windows.Rect xRange = this.SeriesViewer != null ? this.SeriesViewer.ActualWindowRect : System.Windows.Rect.Empty;
			System.Windows.Rect yRange = this.View.Viewport;
			double index = -1;
			if (this.YAxis != null && !xRange.IsEmpty && !yRange.IsEmpty)
			{
				// These are the categories at the top and bottom pixel edges of the viewport, and
				// the world Y is interpolated between them.
				double firstCategory = this.YAxis.GetUnscaledValue(yRange.Top, xRange, yRange, this.YAxis.CategoryMode);
				double lastCategory = this.YAxis.GetUnscaledValue(yRange.Bottom, xRange, yRange, this.YAxis.CategoryMode);
				double ratio = (world.Y - xRange.Top) / xRange.Height;
				// For example, a first category of 0, a last of 10, a window top of 0 and height
				// of 1, and a world Y of 0.44 give 4.4.
				double item = firstCategory + ratio * (lastCategory - firstCategory);
				// Outside Mode0 the result is shifted down by half a category, so 4.9 becomes 4.4.
				if (this.YAxis.CategoryMode != CategoryMode.Mode0)
					item -= .5;
				index = item;
			}
			return index;
		}
		/// <summary>
		/// Returns the index in the data source along the category axis at the given point. For example "4".
		/// If no index is found (for example, if no data is drawn under the cursor) this returns -1.
		/// </summary>
		/// <param name="world">The point to sample along, in world coordinates.</param>
		/// <returns>The rounded integer index corresponding to the sample position.</returns>
		public override int GetItemIndex(System.Windows.Point world)
		{
			// Math.Round defaults to rounding halves to even, so 4.5 gives 4 and 5.5 gives 6. An
			// index of -1 stays -1.
			return (int)Math.Round(this.GetExactItemIndex(world));
		}
		/// <summary>
		/// Returns the item in the data source corresponding to the category line under the given point. Returns null if there is no data under the point.
		/// </summary>
		/// <param name="world">The point to sample at, in world coordinates.</param>
		/// <returns>The item that is being displayed at the sampled position.</returns>
		public override object GetItem(System.Windows.Point world)
		{
			int index = this.GetItemIndex(world);
			// A negative index, no items source, or an index past the end all return null rather
			// than throwing.
			if (index < 0 ||
				this.FastItemsSource == null ||
				index >= this.FastItemsSource.Count)
				return null;

			return this.FastItemsSource[index];
		}

		/// <summary>
		/// This method is called when a property change notification takes place and provides the property name via resolution of the delegate passed.
		/// </summary>
		/// <param name="sender">The object that originated the event.</param>
		/// <param name="propertyName">The property name that was updated.</param>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// Base handling runs first. The old axis is deregistered before the new one is
			// registered, and the buckets are recalculated before rendering so the render uses the
			// new buckets.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			switch (propertyName)
			{
				case VerticalAnchoredCategorySeries.XAxisPropertyName:
					{
						this.DeregisterForAxis(oldValue as Axis);
						this.RegisterForAxis(newValue as Axis);
						this.CategoryView.BucketCalculator.CalculateBuckets(this.Resolution);
						this.RenderSeries(false);
						this.NotifyThumbnailAppearanceChanged();
					}
					break;
				case VerticalAnchoredCategorySeries.YAxisPropertyName:
					{
						this.DeregisterForAxis(oldValue as Axis);
						this.RegisterForAxis(newValue as Axis);
						this.CategoryView.BucketCalculator.CalculateBuckets(this.Resolution);
						// Only the category-axis change also refreshes the numeric axis range; the
						// numeric-axis case above does not.
						this.UpdateNumericAxisRange();
						this.RenderSeries(false);
						this.NotifyThumbnailAppearanceChanged();
					}
					break;
			}
		}
	}
}
