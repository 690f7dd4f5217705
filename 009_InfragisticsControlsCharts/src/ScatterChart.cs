/*
 * Defines two Cartesian chart widgets, ScatterChart and ShapeChart, that turn data-adapter series
 * into chart series drawn against one X axis and one Y axis. Each has a ChartType property whose
 * setter calls OnPropertyUpdated, which asks for series to be repopulated from the data adapter.
 * During that, GetSeriesType maps the chosen ChartType to a DataSeriesType, or uses the adapter's
 * suggestion when the type is Automatic. ShapeChart also builds polygon and polyline series
 * itself, binds them to its axes, and clears those axes on reset. Both charts give
 * ScatterPolygonSeries markers only when the user picked an explicit marker type, and the partial
 * sections at the end pass platform and override hooks through to the base, some with logging.
 */
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Infragistics.Controls.Charts.Util;
using Infragistics.Controls.Charts.DataAdapters;
using Infragistics.Controls.Charts.DataAdapters.Rules;
using Infragistics.Controls.Charts.Editors;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// ScatterChart represents a generic Scatter Chart.
	/// </summary>
    [WpfWidget("XamScatterChart")]
    [WidgetElement]
    [XamWidget("ScatterChartView")]
    [XamWrapperWidget("XamScatterChart")]
    [XamWrapper]
	[WidgetDependencyProperty]
internal partial class ScatterChart : CartesianChart

	{

		#region WidgetProperties
		/// <summary>
		/// Name that the ChartType setter passes to OnPropertyUpdated and that the handler compares
		/// against. Both must use this constant, or a ChartType change will not repopulate the
		/// series.
		/// </summary>
		private const string ChartTypePropertyName = "ChartType";
	    /// <summary>
	    /// Backing field for ChartType. Write it only through the setter so the property-updated
	    /// path runs.
	    /// </summary>
	    private ScatterChartType _ChartType;

        /// <summary>
        /// Builds the public XamScatterChart wrapper around this implementation. The wrapper gets
        /// one property-changed call with an empty name before it is returned.
        /// </summary>
        internal override XamDomainChart CreateExternalObject()
        {
            XamDomainChart xdc = new XamScatterChart(this);
            xdc.OnImplementation_PropertyChanged(string.Empty);
            return xdc;
        }
		#endregion //WidgetProperties

         /// <summary>
        /// Initializes a new instance of the ScatterChart class.
        /// </summary>
        public ScatterChart()
        {
            Log("ScatterChart", "ScatterChart() ");
        }

		/// <summary>
		/// Gets the list of supported series types.
		/// </summary>
		protected override List<DataSeriesType> SupportedDataSeries
		{
			// A new list is built on each get, so a caller that changes the result does not change
			// what the chart supports. There are seven types; Polygon and Polyline are left out
			// here, unlike ShapeChart.
			get
			{
				return new List<DataSeriesType>
				{
					#region sort
					DataSeriesType.Point, 
					DataSeriesType.Line, 
					DataSeriesType.Spline, 
                    DataSeriesType.Bubble, 
                    DataSeriesType.Heat, 
                    DataSeriesType.Area, 
                    DataSeriesType.Contour, 
					#endregion //sort
				};
			}
		}

		/// <summary>
		/// Gets the list of data adapter rules.
		/// </summary>
		protected override List<IDataSeriesAdapterRule> SupportedDataRules
		{
			// New rule instances are created on each get. Scatter data is matched by
			// ScatterDataRule, listed before SubCollectionsRule.
			get
			{
				return new List<IDataSeriesAdapterRule>
				{

					new ScatterDataRule(),
					new SubCollectionsRule()

				};
			}
		}

		/// <summary>
		/// Gets the type of the series
		/// </summary>
		/// <param name="ds">The data series.</param>
		protected override DataSeriesType GetSeriesType(DataSeries ds)
		{

			// Automatic keeps the adapter's SuggestedSeries. Every other ChartType forces one
			// series type for all series, whatever the adapter suggested. For example, HighDensity
			// always gives Heat, even when the suggestion was Line.
			if (ChartType == ScatterChartType.Automatic)
				return ds.SuggestedSeries;

			if (ChartType == ScatterChartType.Point)
				return DataSeriesType.Point;

			if (ChartType == ScatterChartType.Line)
				return DataSeriesType.Line;

			if (ChartType == ScatterChartType.Spline)
				return DataSeriesType.Spline;

			if (ChartType == ScatterChartType.Bubble)
				return DataSeriesType.Bubble;

			if (ChartType == ScatterChartType.HighDensity)
				return DataSeriesType.Heat;

			if (ChartType == ScatterChartType.Area)
				return DataSeriesType.Area;

			if (ChartType == ScatterChartType.Contour)
				return DataSeriesType.Contour;

			// Any ChartType value not matched above falls back to Point.
			return DataSeriesType.Point;

		}

		/// <summary>
		/// Creates the series.
		/// </summary>
		/// <param name="ds">The data series.</param>
		/// <param name="resolvedSeries">The resolved series.</param>
		protected override Series CreateSeries(DataSeries ds, Infragistics.Controls.Charts.DataAdapters.DataSeriesType resolvedSeries)
		{
            // Logs the suggestion next to the resolved type, for example "CreateSeries Line ->
            // Spline" when ChartType is Spline and the adapter suggested Line. ScatterChart leaves
            // all series construction to the base.
            Log("ScatterChart", "CreateSeries " + ds.SuggestedSeries + " -> " + resolvedSeries);
			return base.CreateSeries(ds, resolvedSeries);
		
		}

		/// <summary>
		/// Handles the initialization of the chart
		/// </summary>
		protected override void InitializeChart()
		{
			base.InitializeChart();

            Log("ScatterChart", "InitializeChart");

			// The axes are added after base initialization, because DataChart is used here. Series
			// created later refer to these same XAxis and YAxis objects.
			DataChart.Axes.Add(this.XAxis);
			DataChart.Axes.Add(this.YAxis);
		}

		/// <summary>
		/// Handles the initialization of a series
		/// </summary>
		protected override void InitializeSeries( Series series, int index )
		{
			base.InitializeSeries(series, index);

            Log("ScatterChart", "InitializeSeries", series);
		}

		/// <summary>
		/// Handles the initialization of the charts axes
		/// </summary>
		protected override void InitializeAxes()
		{
			base.InitializeAxes();

            Log("ScatterChart", "InitializeAxes ");
		}

		/// <summary>
		/// Applies the Trendlines.
		/// </summary>
        /// <param name="series">Target series</param>
        protected override void ApplyTrendLines(Series series, int index)
        {
            // Pure pass-through; trend-line handling is the base's.
            base.ApplyTrendLines(series, index);
        }

        /// <summary>
        /// The base markers are applied first. For a ScatterPolygonSeries, collision avoidance and
        /// marker type are then set from this chart, and this overrides whatever the base set.
        /// </summary>
        protected override void ApplyMarkers(Series series, int index)
        {
            base.ApplyMarkers(series, index);
            
            var scatterSeries = series as ScatterPolygonSeries;

            if (scatterSeries != null)
            {
                scatterSeries.MarkerCollisionAvoidance = this.MarkerCollision;
                scatterSeries.MarkerType = ResolveMarkerType(series, index);
            }
        }

        /// <summary>
        /// Polygon series get no marker unless the user's MarkerTypes list has an explicit entry
        /// for this index. An empty or null list gives None. The entry that GetModulus picks for
        /// the index also gives None when it is Automatic or None. An explicit entry such as Circle
        /// falls through to the base, which makes the final choice. Every other series type goes
        /// straight to the base.
        /// </summary>
        protected override MarkerType ResolveMarkerType(Series series, int index)
        {
            if (series is ScatterPolygonSeries)
            {
                if (this.MarkerTypes == null || this.MarkerTypes.Count == 0)
                {
                    return MarkerType.None;
                }
                else
                {
                    var userDefinedMarkerType = this.MarkerTypes.GetModulus(index);
                    if (userDefinedMarkerType == MarkerType.Automatic || userDefinedMarkerType == MarkerType.None)
                    {
                        return MarkerType.None;
                    }
                }
            }

            return base.ResolveMarkerType(series, index); 
        }

        /// <summary>
        /// Pass-through; release is handled entirely by the base.
        /// </summary>
        protected override void ReleaseChart(XamDataChart chart)
        {
            base.ReleaseChart(chart);
        }

		/// <summary>
		/// Called when a widget property was set.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// The base runs before the ChartType check, so shared properties are handled first.
			base.OnPropertyUpdated(propertyName, oldValue, newValue);

            Log("ScatterChart", "OnPropertyUpdated " + propertyName);

			#region switch
			if (propertyName == ChartTypePropertyName)
			{
				// Produces the series again from the adapter, so GetSeriesType applies the new
				// ChartType to each existing data series.
				RepopulateSeriesFromDataAdapter();
			}
			#endregion //switch

		}

		#region Properties

		/// <summary>
		/// Gets or sets the chart type.
		/// </summary>
		/// <value>The type of the chart.</value>
		public ScatterChartType ChartType
		{
			get
			{
				return _ChartType;
			}
			set
			{
				// Assigning the current value does nothing, so setting the same ChartType twice
				// does not repopulate the series.
				if (value != _ChartType)
				{
					// The old value is captured before the field is written. The new value is read
					// back through the getter after the write.
					var oldValue = this.ChartType;
					_ChartType = value; 
					OnPropertyUpdated(ChartTypePropertyName, oldValue, this.ChartType);
				}
			}
		}

		#endregion //Properties
    }

    /// <summary>
    /// ShapeChart represents a generic Shape Chart.
    /// </summary>
    [WpfWidget("XamShapeChart")]
    [WidgetElement]
    [XamWidget("ShapeChartView")]
    [XamWrapperWidget("XamShapeChart")]
    [XamWrapper]
    [WidgetDependencyProperty]
internal partial class ShapeChart : CartesianChart
    {

        #region WidgetProperties
        /// <summary>
        /// Same role as in ScatterChart: it links the ChartType setter to the repopulate check in
        /// OnPropertyUpdated.
        /// </summary>
        private const string ChartTypePropertyName = "ChartType";
        /// <summary>
        /// Backing field for ChartType. Write it only through the setter so change handling runs.
        /// </summary>
        private ShapeChartType _ChartType;

        /// <summary>
        /// Builds the XamShapeChart wrapper around this implementation and sends it one
        /// property-changed call with an empty name before it is returned.
        /// </summary>
        internal override XamDomainChart CreateExternalObject()
        {
            XamDomainChart xdc = new XamShapeChart(this);
            xdc.OnImplementation_PropertyChanged(string.Empty);
            return xdc;
        }
        #endregion //WidgetProperties

         /// <summary>
        /// Initializes a new instance of the ShapeChart class.
        /// </summary>
        public ShapeChart()
        {
            Log("ShapeChart", "ShapeChart() ");
        }

        /// <summary>
        /// Gets the list of supported series types.
        /// </summary>
        protected override List<DataSeriesType> SupportedDataSeries
        {
            get
            {
                // Nine types: the seven scatter types plus Polygon and Polyline, which
                // CreateSeries below builds itself.
                return new List<DataSeriesType>
                {
                    #region sort
                    DataSeriesType.Point, 
                    DataSeriesType.Line, 
                    DataSeriesType.Spline, 
                    DataSeriesType.Bubble, 
                    DataSeriesType.Heat, 
                    DataSeriesType.Area, 
                    DataSeriesType.Contour, 
                    DataSeriesType.Polygon, 
                    DataSeriesType.Polyline, 
                    #endregion //sort
                };
            }
        }

        /// <summary>
        /// Gets the list of data adapter rules.
        /// </summary>
        protected override List<IDataSeriesAdapterRule> SupportedDataRules
        {
            get
            {
                // New instances on each get. BreakEvenDataRule is listed first, then
                // ShapeDataRule, then SubCollectionsRule.
                return new List<IDataSeriesAdapterRule>
                {

                    new BreakEvenDataRule(),
                    new ShapeDataRule(),
                    new SubCollectionsRule()

                };
            }
        }

        /// <summary>
        /// Gets the type of the series
        /// </summary>
        /// <param name="ds">The data series.</param>
        protected override DataSeriesType GetSeriesType(DataSeries ds)
        {

            // Same mapping as ScatterChart plus Polygon and Polyline. For example, ChartType
            // Polyline makes every series a Polyline series, which CreateSeries then builds as a
            // ScatterPolylineSeries.
            if (ChartType == ShapeChartType.Automatic)
                return ds.SuggestedSeries;

            if (ChartType == ShapeChartType.Point)
                return DataSeriesType.Point;

            if (ChartType == ShapeChartType.Line)
                return DataSeriesType.Line;

            if (ChartType == ShapeChartType.Spline)
                return DataSeriesType.Spline;

            if (ChartType == ShapeChartType.Bubble)
                return DataSeriesType.Bubble;

            if (ChartType == ShapeChartType.HighDensity)
                return DataSeriesType.Heat;

            if (ChartType == ShapeChartType.Area)
                return DataSeriesType.Area;

            if (ChartType == ShapeChartType.Contour)
                return DataSeriesType.Contour;

            if (ChartType == ShapeChartType.Polygon)
                return DataSeriesType.Polygon;

            if (ChartType == ShapeChartType.Polyline)
                return DataSeriesType.Polyline;

            // Fallback for any ChartType not matched above.
            return DataSeriesType.Point;

        }

		/// <summary>
		/// Resets the series.
		/// </summary>
		/// <param name="series">The series.</param>
		protected override void ResetSeries(Series series)
		{
			// Shape series get XAxis and YAxis directly when they are created here, so a reset
			// also detaches them from the chart's axes after the base reset. Other series types
			// are left to the base.
			base.ResetSeries (series);

			var shapeSeries = series as ShapeSeriesBase;

			if (shapeSeries != null)
			{
				shapeSeries.XAxis = null;
				shapeSeries.YAxis = null;
			}
		}

        /// <summary>
        /// Creates the series.
        /// </summary>
        /// <param name="ds">The data series.</param>
        /// <param name="resolvedSeries">The resolved series.</param>
        protected override Series CreateSeries(DataSeries ds, Infragistics.Controls.Charts.DataAdapters.DataSeriesType resolvedSeries)
        {
            Log("ShapeChart", "CreateSeries " + ds.SuggestedSeries + " -> " + resolvedSeries);

            Series returnValue = null;   

            // Only Polygon and Polyline are built in this class; every other resolved type goes to
            // the base, as in ScatterChart.
            if ( resolvedSeries == DataSeriesType.Polygon )
            {
                returnValue = CreateScatterPolygonSeries(ds, resolvedSeries);
            } 
            else if ( resolvedSeries == DataSeriesType.Polyline )
            {
                returnValue = CreateScatterPolylineSeries(ds, resolvedSeries);
            }
            else
            {
                returnValue = base.CreateSeries(ds, resolvedSeries); 
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the member path for the Shapes intent from the data series and binds the new
        /// series to this chart's axes. The same axis objects are cleared again in ResetSeries.
        /// </summary>
        private Series CreateScatterPolygonSeries(DataSeries ds, DataSeriesType resolvedSeries)
        {
            var polygonSeries = new ScatterPolygonSeries
            {
                ShapeMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Shapes), 
                XAxis = this.XAxis, 
                YAxis = this.YAxis
            };

            return polygonSeries;
        }

        /// <summary>
        /// Same as the polygon builder but creates a ScatterPolylineSeries, using the Shapes member
        /// path and the chart's two axes.
        /// </summary>
        private Series CreateScatterPolylineSeries(DataSeries ds, DataSeriesType resolvedSeries)
        {
            var polylineSeries = new ScatterPolylineSeries
            {
                ShapeMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Shapes), 
                XAxis = this.XAxis,
                YAxis = this.YAxis
            };

            return polylineSeries;
        }

        /// <summary>
        /// Handles the initialization of the chart
        /// </summary>
        protected override void InitializeChart()
        {
            // Axes are added after base initialization. Polygon and polyline series assign these
            // same axes when they are created.
            base.InitializeChart();

            Log("ShapeChart", "InitializeChart");

            DataChart.Axes.Add(this.XAxis);
            DataChart.Axes.Add(this.YAxis);
        }

        /// <summary>
        /// Handles the initialization of a series
        /// </summary>
        protected override void InitializeSeries( Series series, int index )
        {
            base.InitializeSeries(series, index);

            Log("ShapeChart", "InitializeSeries", series);
        }

        /// <summary>
        /// Handles the initialization of the charts axes
        /// </summary>
        protected override void InitializeAxes()
        {
            base.InitializeAxes();

            Log("ShapeChart", "InitializeAxes ");
        }

        /// <summary>
        /// Applies the Trendlines.
        /// </summary>
        /// <param name="series">Target series</param>
        protected override void ApplyTrendLines(Series series, int index)
        {
            // Pass-through; trend-line handling is the base's.
            base.ApplyTrendLines(series, index);
        }

        /// <summary>
        /// Series resolved as Polygon are created as ScatterPolygonSeries, so they reach this
        /// branch and get the chart's collision setting and the filtered marker type.
        /// </summary>
        protected override void ApplyMarkers(Series series, int index)
        {
            base.ApplyMarkers(series, index);

            var scatterSeries = series as ScatterPolygonSeries;

            if (scatterSeries != null)
            {
                scatterSeries.MarkerCollisionAvoidance = this.MarkerCollision;
                scatterSeries.MarkerType = ResolveMarkerType(series, index);
            }
        }

        /// <summary>
        /// Same rule as ScatterChart. With MarkerTypes [Automatic] every polygon series shows no
        /// marker. With [Square] the base resolves the marker.
        /// </summary>
        protected override MarkerType ResolveMarkerType(Series series, int index)
        {
            if (series is ScatterPolygonSeries)
            {
                if (this.MarkerTypes == null || this.MarkerTypes.Count == 0)
                {
                    return MarkerType.None;
                }
                else
                {
                    var userDefinedMarkerType =  this.MarkerTypes.GetModulus(index);
                    if (userDefinedMarkerType == MarkerType.Automatic || userDefinedMarkerType == MarkerType.None)
                    {
                        return MarkerType.None;
                    }
                }
            }

            return base.ResolveMarkerType(series, index); 
        }

        /// <summary>
        /// Pass-through; release is handled entirely by the base.
        /// </summary>
        protected override void ReleaseChart(XamDataChart chart)
        {
            base.ReleaseChart(chart);
        }

        /// <summary>
        /// Called when a widget property was set.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            // Shared properties go to the base first. Only a ChartType change causes repopulation.
            base.OnPropertyUpdated(propertyName, oldValue, newValue);

            Log("ShapeChart", "OnPropertyUpdated " + propertyName);

            #region switch
            if (propertyName == ChartTypePropertyName)
            {
                RepopulateSeriesFromDataAdapter();
            }
            #endregion //switch
        }

        #region Properties

        /// <summary>
        /// Gets or sets the chart type.
        /// </summary>
        /// <value>The type of the chart.</value>
        public ShapeChartType ChartType
        {
            get
            {
                return _ChartType;
            }
            set
            {
                // Equal values are ignored, so no repopulation happens when ChartType is
                // unchanged.
                if (value != _ChartType)
                {
                    var oldValue = this.ChartType;
                    _ChartType = value;
                    OnPropertyUpdated(ChartTypePropertyName, oldValue, this.ChartType); 
                }
            }
        }



        #endregion //Properties
    }




    internal partial class ScatterChart
    {
        /// <summary>
        /// Platform-level chart hook: runs the base, then logs. It adds no behaviour of its own.
        /// </summary>
        protected override void InitializeChartOverridePlatform()
        {
            base.InitializeChartOverridePlatform();

            Log("ScatterChart", "InitializeChartOverridePlatform");
        }

        protected override void InitializeSeriesOverridePlatform(Series series, int index)
        {
            base.InitializeSeriesOverridePlatform(series, index);

            Log("ScatterChart", "InitializeSeriesOverridePlatform", series);
        }

        protected override void InitializeAxesOverridePlatform()
        {
            base.InitializeAxesOverridePlatform();

            Log("ScatterChart", "InitializeAxesOverridePlatform");
        }

        /// <summary>
        /// The override hooks in this section only forward to the base. They are the place to add
        /// ScatterChart-specific steps, keeping the base call.
        /// </summary>
        protected override void InitializeChartOverride()
        {
            base.InitializeChartOverride();
        }

        protected override void InitializeAxesOverride()
        {
            base.InitializeAxesOverride();
        }

        protected override void InitializeSeriesOverride(Series series, int index)
        {
            base.InitializeSeriesOverride(series, index);
        }

        protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// Forwards platform property updates unchanged. ChartType repopulation is done in
        /// OnPropertyUpdated, not here.
        /// </summary>
        protected override void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
        }
    }

    internal partial class ShapeChart
    {
        /// <summary>
        /// Platform chart hook for ShapeChart: runs the base, then logs.
        /// </summary>
        protected override void InitializeChartOverridePlatform()
        {
            base.InitializeChartOverridePlatform();

            Log("ShapeChart", "InitializeChartOverridePlatform");
        }

        protected override void InitializeSeriesOverridePlatform(Series series, int index)
        {
            base.InitializeSeriesOverridePlatform(series, index);

            Log("ShapeChart", "InitializeSeriesOverridePlatform", series);
        }

        protected override void InitializeAxesOverridePlatform()
        {
            base.InitializeAxesOverridePlatform();

            Log("ShapeChart", "InitializeAxesOverridePlatform");
        }

        /// <summary>
        /// Pure forwarding hooks, matching the ScatterChart section. Any added logic should keep
        /// the base call first.
        /// </summary>
        protected override void InitializeChartOverride()
        {
            base.InitializeChartOverride();
        }

        protected override void InitializeAxesOverride()
        {
            base.InitializeAxesOverride();
        }

        protected override void InitializeSeriesOverride(Series series, int index)
        {
            base.InitializeSeriesOverride(series, index);
        }

        protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// Forwards platform property updates unchanged. ChartType handling stays in
        /// OnPropertyUpdated.
        /// </summary>
        protected override void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
        }
    }
}
