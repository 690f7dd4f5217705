using System;
using System.Windows.Media;


namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Represents an area series.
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
	public sealed class AreaSeries : HorizontalAnchoredCategorySeries
	{
		#region Static Property Change Handlers

		/// <summary>
		/// The name passed here must equal UnknownValuePlottingPropertyName so the change triggers
		/// a re-render.
		/// </summary>
		private static System.Windows.PropertyChangedCallback UnknownValuePlottingChangedCallback = delegate(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e) { (sender as AreaSeries).RaisePropertyChanged("UnknownValuePlotting", e.OldValue, e.NewValue); };
		#endregion
		#region Overrides

		/// <summary>
		/// Creates the underlying view for this model.
		/// </summary>
		/// <returns></returns>
		protected override SeriesView CreateView()
		{
			return new AreaSeriesView(this);
		}

		/// <summary>
		/// Called when a view is created to represent this model.
		/// </summary>
		/// <param name="view">The created view.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// CreateView always returns an AreaSeriesView, so this cast holds for views created by
			// this series.
			this.AreaView = (AreaSeriesView)view;
		}
		#endregion
		#region Properties
		internal Infragistics.Controls.Charts.AreaSeriesView AreaView
		{
			get;
			set;
		}
		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AreaSeries"/> class.
		/// </summary>
		public AreaSeries()
		{
			this.DefaultStyleKey = typeof(AreaSeries);
		}
		#endregion

		/// <summary>
		/// The category mode is always Mode0, whatever axis is passed in.
		/// </summary>
		internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
		{
			return CategoryMode.Mode0;
		}

		#region Protected Overrides

		/// <summary>
		/// Called when the series is asked to clear its rendering, such as the item rendered are about to change.
		/// </summary>
		/// <param name="wipeClean">Indicates how far to go with clearing. If <b>true</b> then wipe the slate clean with regards to all rendering, otherwise only clear to the extent necessary to show transitions (if the series supports any).</param>
		/// <param name="view">The view to clear.</param>
		protected internal override void ClearRendering(bool wipeClean, SeriesView view)
		{
			// Base clearing runs first, then the area lines are cleared. The view passed in must
			// be an AreaSeriesView, or the cast throws.
			base.ClearRendering(wipeClean, view);
			AreaSeriesView areaView = (AreaSeriesView)view;
			areaView.ClearAreaLines();
		}
		#endregion

		internal override void RenderFrame(CategoryFrame frame, CategorySeriesView view)
		{
			// The base frame is rendered before the area is rasterized over it.
			base.RenderFrame(frame, view);

			// Lines, areas
			int bucketSize = view.BucketCalculator.BucketSize;
			AreaSeriesView theView = view as AreaSeriesView;
			var buckets = frame.Buckets;
			// Every bucket in the frame is rasterized. The callback closes the polygon with
			// TerminatePolygon using the frame's bucket count. NaN handling follows the current
			// UnknownValuePlotting setting.
			theView.RasterizeArea(buckets.Count, buckets, true,
				bucketSize, this.Resolution,
				delegate(
				System.Windows.Media.PointCollection p0, System.Windows.Media.PointCollection l0,
				System.Windows.Media.PointCollection p01, System.Windows.Media.PointCollection l1,
				bool f)
				{
					this.TerminatePolygon(p0, frame.Buckets.Count, view);
				},
				UnknownValuePlotting);

			// The Y axis must be a NumericYAxis here, or the cast throws. The gradient is computed
			// after rasterizing, from the value column's minimum and maximum against the axis
			// reference value and actual range.
			NumericYAxis axis = (NumericYAxis)this.GetYAxis();
			theView.CalculateGradientArea(this.ValueColumn.Minimum, this.ValueColumn.Maximum, axis.ReferenceValue,
				axis.ActualMinimumValue, axis.ActualMaximumValue);
		}

		/// <summary>
		/// Returns or sets a value that determines how unknown values are plotted (default=<b>DontPlot</b>).
		/// </summary>
		/// <remarks>
		/// Unknown values, or <b>NaN</b> values as they are internally represented, are represented on a chart if they are specified in a data
		/// source. Due to the nature of area series, <b>NaN</b> values need special consideration as to how they are drawn.
		/// By default, the <b>UnknownValuePlotting</b> is set to <see cref="Infragistics.Controls.Charts.UnknownValuePlotting">DontPlot</see> to not draw
		/// <b>NaN</b> values; other options are <see cref="Infragistics.Controls.Charts.UnknownValuePlotting">LinearInterpolate</see> and 
		/// <see cref="Infragistics.Controls.Charts.UnknownValuePlotting">CarryForwardValue</see>.<br />
		/// <i>Last result intact</i> is not supported by the area series type and falls back
		/// to <b>CarryForwardValue</b> if specified.
		/// </remarks>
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
		[System.Runtime.CompilerServices.WidgetDefaultString("dontPlot")]
		public UnknownValuePlotting UnknownValuePlotting
		{
			get
			{
				// When the property has not been set, the value is DontPlot, as given in the
				// property metadata.
				return (UnknownValuePlotting)GetValue(UnknownValuePlottingProperty);
			}
			set
			{
				this.SetValue(UnknownValuePlottingProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="UnknownValuePlotting">UnknownValuePlotting</see> Silverlight dependency property.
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
		public static readonly System.Windows.DependencyProperty UnknownValuePlottingProperty =
			System.Windows.DependencyProperty.Register("UnknownValuePlotting", typeof(UnknownValuePlotting), typeof(AreaSeries), new System.Windows.PropertyMetadata(UnknownValuePlotting.DontPlot, UnknownValuePlottingChangedCallback));

		/// <summary>
		/// Returns the value of the <see cref="UnknownValuePlottingProperty">UnknownValuePlotting</see> Silverlight dependency property.
		/// </summary>
		/// <seealso cref="UnknownValuePlotting">UnknownValuePlotting</seealso>
		private const string UnknownValuePlottingPropertyName = "UnknownValuePlotting";

		#region PropertyUpdated
		/// <summary>
		/// This method is called when a property change notification takes place and provides the property name via resolution of the delegate passed.
		/// </summary>
		/// <param name="sender">The object that originated the event.</param>
		/// <param name="propertyName">The property name that was updated.</param>
		/// <param name="oldValue">The original value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			switch (propertyName)
			{
				case AreaSeries.UnknownValuePlottingPropertyName:
                    // A change here only re-renders and notifies the thumbnail. Buckets and axis
                    // ranges are left as they are, since only the drawing of unknown values
                    // differs.
                    this.RenderSeries(false);
					this.NotifyThumbnailAppearanceChanged();
					break;
			}
		}
		#endregion PropertyUpdated
	}
}
