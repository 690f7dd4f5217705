/*
 * Maintains a numeric X axis and a numeric Y axis for a chart, copies chart-level axis settings
 * onto them, and builds scatter-family series from data adapter series. CreateAxes builds both
 * axes and subscribes to their PropertyChanged events. The axis setters store a value and call
 * OnPropertyUpdated, which pushes that one value onto the matching axis, so CreateAxes must run
 * before any of those setters. CreateSeries picks a private builder from the resolved series type,
 * then attaches both axes to the result. Changes to an axis's actual range come back through the
 * axis handlers and are raised again under chart-level property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Charts.DataAdapters;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Internal class
	/// </summary>
	[WpfWidget("XamCartesianChart")]
	[WidgetElement]
	[XamWidget("CartesianChartView")]
	[XamWrapperWidget("XamCartesianChart")]
	[XamWrapper]
	[WidgetDependencyProperty]
	internal abstract class CartesianChart : XYChart
	{
		#region Properties

		/// <summary>
		/// Internal property
		/// </summary>
		internal NumericXAxis XAxis
		{
			// Assigned by CreateAxes. Most members here read it without a null check, so it must
			// be set before the axis setters, the actual-range getters or the scaling methods are
			// used.
			get;
			set;
		}

		/// <summary>
		/// Internal property
		/// </summary>
		internal NumericYAxis YAxis
		{
			// Assigned by CreateAxes together with XAxis, under the same rule that it must exist
			// before most members here are used.
			get;
			set;
		}

		// YAxisInterval
		private const string YAxisIntervalPropertyName = "YAxisInterval";
		/// <summary>
		/// Starts at 0. OnPropertyUpdated copies it to YAxis.Interval only when the setter sees a
		/// different value.
		/// </summary>
		private double _YAxisInterval;
		/// <summary>
		/// Internal property
		/// </summary>
		public double YAxisInterval
		{
			get { return _YAxisInterval; }
			set
			{
				// Each axis setter follows the same pattern: compare with the stored value, store,
				// then notify. Setting the same value again does nothing and does not reach the
				// axis.
				double oldValue = this.YAxisInterval;
				if (value != oldValue)
				{
					_YAxisInterval = value;
					// OnPropertyUpdated matches the name constant and writes the stored field onto
					// YAxis, so this call is what makes the change take effect on the axis.
					this.OnPropertyUpdated(
						YAxisIntervalPropertyName,
						oldValue,
						this.YAxisInterval);
				}
			}
		}
		// YAxisMinorInterval
		private const string YAxisMinorIntervalPropertyName = "YAxisMinorInterval";
		/// <summary>
		/// Starts at 0 and is pushed to YAxis.MinorInterval through OnPropertyUpdated.
		/// </summary>
		private double _YAxisMinorInterval;
		/// <summary>
		/// Internal property
		/// </summary>
		public double YAxisMinorInterval
		{
			get { return _YAxisMinorInterval; }
			set
			{
				double oldValue = this.YAxisMinorInterval;
				if (value != oldValue)
				{
					_YAxisMinorInterval = value;
					this.OnPropertyUpdated(
						YAxisMinorIntervalPropertyName,
						oldValue,
						this.YAxisMinorInterval);
				}
			}
		}

		// XAxisInterval
		private const string XAxisIntervalPropertyName = "XAxisInterval";
		/// <summary>
		/// Starts at 0 and is copied to XAxis.Interval by OnPropertyUpdated after a change.
		/// </summary>
		private double _XAxisInterval;
		/// <summary>
		/// Internal property
		/// </summary>
		public double XAxisInterval
		{
			get { return _XAxisInterval; }
			set
			{
				double oldValue = this.XAxisInterval;
				if (value != oldValue)
				{
					_XAxisInterval = value;
					this.OnPropertyUpdated(
						XAxisIntervalPropertyName,
						oldValue,
						this.XAxisInterval);
				}
			}
		}
		// XAxisMinorInterval
		private const string XAxisMinorIntervalPropertyName = "XAxisMinorInterval";
		/// <summary>
		/// Starts at 0 and is pushed to XAxis.MinorInterval through OnPropertyUpdated.
		/// </summary>
		private double _XAxisMinorInterval;
		/// <summary>
		/// Internal property
		/// </summary>
		public double XAxisMinorInterval
		{
			get { return _XAxisMinorInterval; }
			set
			{
				double oldValue = this.XAxisMinorInterval;
				if (value != oldValue)
				{
					_XAxisMinorInterval = value;
					this.OnPropertyUpdated(
						XAxisMinorIntervalPropertyName,
						oldValue,
						this.XAxisMinorInterval);
				}
			}
		}

		// YAxisIsLogarithmic
		private const string YAxisIsLogarithmicPropertyName = "YAxisIsLogarithmic";
		/// <summary>
		/// Holds the configured setting, not the axis's current state. RepopulateAxisBasedOn can
		/// switch the axis to logarithmic without changing this field, and ResetAxes writes this
		/// field back to the axis.
		/// </summary>
		private bool _YAxisIsLogarithmic = false;
		/// <summary>
		/// Internal property
		/// </summary>
		public bool YAxisIsLogarithmic
		{
			get { return _YAxisIsLogarithmic; }
			set
			{
				bool oldValue = this.YAxisIsLogarithmic;
				if (value != oldValue)
				{
					_YAxisIsLogarithmic = value;
					this.OnPropertyUpdated(
						YAxisIsLogarithmicPropertyName,
						oldValue,
						this.YAxisIsLogarithmic);
				}
			}
		}
		// YAxisLogarithmBase
		private const string YAxisLogarithmBasePropertyName = "YAxisLogarithmBase";
		/// <summary>
		/// Starts at 10. ResetAxes and OnPropertyUpdated copy it to YAxis.LogarithmBase.
		/// </summary>
		private int _YAxisLogarithmBase = 10;
		/// <summary>
		/// Internal property
		/// </summary>
		public int YAxisLogarithmBase
		{
			get { return _YAxisLogarithmBase; }
			set
			{
				int oldValue = this.YAxisLogarithmBase;
				if (value != oldValue)
				{
					_YAxisLogarithmBase = value;
					this.OnPropertyUpdated(
						YAxisLogarithmBasePropertyName,
						oldValue,
						this.YAxisLogarithmBase);
				}
			}
		}
		// YAxisMinimumValue
		private const string YAxisMinimumValuePropertyName = "YAxisMinimumValue";
		/// <summary>
		/// NaN is the default, matching the WidgetDefaultNumber attribute. Because NaN != NaN is
		/// true, setting NaN while the field is already NaN still passes the check and pushes NaN
		/// to YAxis.MinimumValue again.
		/// </summary>
		private double _YAxisMinimumValue = double.NaN;
		/// <summary>
		/// Internal property
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double YAxisMinimumValue
		{
			get { return _YAxisMinimumValue; }
			set
			{
				// For double values this inequality never treats NaN as equal, so the NaN-valued
				// minimum and maximum properties re-notify every time they are set to NaN.
				double oldValue = this.YAxisMinimumValue;
				if (value != oldValue)
				{
					_YAxisMinimumValue = value;
					this.OnPropertyUpdated(
						YAxisMinimumValuePropertyName,
						oldValue,
						this.YAxisMinimumValue);
				}
			}
		}
		// YAxisMaximumValue
		private const string YAxisMaximumValuePropertyName = "YAxisMaximumValue";
		/// <summary>
		/// Defaults to NaN and is copied to YAxis.MaximumValue through OnPropertyUpdated. It has
		/// the same NaN re-notify behavior as the minimum.
		/// </summary>
		private double _YAxisMaximumValue = double.NaN;
		/// <summary>
		/// Internal property
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double YAxisMaximumValue
		{
			get { return _YAxisMaximumValue; }
			set
			{
				double oldValue = this.YAxisMaximumValue;
				if (value != oldValue)
				{
					_YAxisMaximumValue = value;
					this.OnPropertyUpdated(
						YAxisMaximumValuePropertyName,
						oldValue,
						this.YAxisMaximumValue);
				}
			}
		}

		/// <summary>
		/// Internal property
		/// </summary>
		public double XAxisActualMinimum
		{
			get
			{
				// Read live from the axis and not cached. OnXAxisPropertyChanged raises
				// XAxisActualMinimum when the axis reports ActualMinimumValue, which lets bindings
				// refresh.
				return this.XAxis.ActualMinimumValue;
			}
		}

		/// <summary>
		/// Internal property
		/// </summary>
		public double XAxisActualMaximum
		{
			get
			{
				// Read live from XAxis. Change notification comes from the ActualMaximumValue case
				// in OnXAxisPropertyChanged.
				return this.XAxis.ActualMaximumValue;
			}
		}

		/// <summary>
		/// Internal property
		/// </summary>
		public double YAxisActualMinimum
		{
			get
			{
				// Read live from YAxis. OnYAxisPropertyChanged raises this name when the axis's
				// ActualMinimumValue changes.
				return this.YAxis.ActualMinimumValue;
			}
		}

		/// <summary>
		/// Internal property
		/// </summary>
		public double YAxisActualMaximum
		{
			get
			{
				// Read live from YAxis and raised by OnYAxisPropertyChanged on ActualMaximumValue.
				return this.YAxis.ActualMaximumValue;
			}
		}

		// XAxisIsLogarithmic
		private const string XAxisIsLogarithmicPropertyName = "XAxisIsLogarithmic";
		/// <summary>
		/// Configured value only. A Log suggestion from a data series can still make the axis
		/// logarithmic while this stays false, until ResetAxes copies it back.
		/// </summary>
		private bool _XAxisIsLogarithmic = false;
		/// <summary>
		/// Internal property
		/// </summary>
		public bool XAxisIsLogarithmic
		{
			get { return _XAxisIsLogarithmic; }
			set
			{
				bool oldValue = this.XAxisIsLogarithmic;
				if (value != oldValue)
				{
					_XAxisIsLogarithmic = value;
					this.OnPropertyUpdated(
						XAxisIsLogarithmicPropertyName,
						oldValue,
						this.XAxisIsLogarithmic);
				}
			}
		}
		// XAxisLogarithmBase
		private const string XAxisLogarithmBasePropertyName = "XAxisLogarithmBase";
		/// <summary>
		/// Starts at 10. RepopulateAxisBasedOn also uses base 10 when it forces logarithmic mode,
		/// so the two agree unless this value is changed.
		/// </summary>
		private int _XAxisLogarithmBase = 10;
		/// <summary>
		/// Internal property
		/// </summary>
		public int XAxisLogarithmBase
		{
			get { return _XAxisLogarithmBase; }
			set
			{
				int oldValue = this.XAxisLogarithmBase;
				if (value != oldValue)
				{
					_XAxisLogarithmBase = value;
					this.OnPropertyUpdated(
						XAxisLogarithmBasePropertyName,
						oldValue,
						this.XAxisLogarithmBase);
				}
			}
		}
		// XAxisMinimumValue
		private const string XAxisMinimumValuePropertyName = "XAxisMinimumValue";
		/// <summary>
		/// Defaults to NaN, which is pushed to XAxis.MinimumValue on change. Setting NaN again
		/// re-notifies because NaN never equals itself.
		/// </summary>
		private double _XAxisMinimumValue = double.NaN;
		/// <summary>
		/// Internal property
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double XAxisMinimumValue
		{
			get { return _XAxisMinimumValue; }
			set
			{
				double oldValue = this.XAxisMinimumValue;
				if (value != oldValue)
				{
					_XAxisMinimumValue = value;
					this.OnPropertyUpdated(
						XAxisMinimumValuePropertyName,
						oldValue,
						this.XAxisMinimumValue);
				}
			}
		}
		// XAxisMaximumValue
		private const string XAxisMaximumValuePropertyName = "XAxisMaximumValue";
		/// <summary>
		/// Defaults to NaN, which is pushed to XAxis.MaximumValue on change. It has the same NaN
		/// behavior as the other bound properties.
		/// </summary>
		private double _XAxisMaximumValue = double.NaN;
		/// <summary>
		/// Internal property
		/// </summary>
		[WidgetDefaultNumber(double.NaN)]
		public double XAxisMaximumValue
		{
			get { return _XAxisMaximumValue; }
			set
			{
				double oldValue = this.XAxisMaximumValue;
				if (value != oldValue)
				{
					_XAxisMaximumValue = value;
					this.OnPropertyUpdated(
						XAxisMaximumValuePropertyName,
						oldValue,
						this.XAxisMaximumValue);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Constructor for the internal class CartesianChart
		/// </summary>
		public CartesianChart() : base()
		{

			// Only logs. All setup happens in the base constructor and the Create/Initialize
			// overrides.
			Log("CartesianChart", "CartesianChart() ");
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="ds"></param>
		protected override void RepopulateAxisBasedOn(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			// The primary suggestion drives the X axis and the secondary drives the Y axis. A Log
			// suggestion forces logarithmic mode with base 10, ignoring XAxisLogarithmBase.
			// Nothing here turns logarithmic mode off; only ResetAxes or the property setters do
			// that.
			if (ds.SuggestedPrimaryAxis == DataSeriesAxisType.Log)
			{
				this.XAxis.IsLogarithmic = true;
				this.XAxis.LogarithmBase = 10;
			}
			// The Y axis is handled on its own, so a series can make one axis logarithmic and
			// leave the other linear.
			if (ds.SuggestedSecondaryAxis == DataSeriesAxisType.Log)
			{
				this.YAxis.IsLogarithmic = true;
				this.YAxis.LogarithmBase = 10;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		protected override bool IsValid(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			// The base check runs first, and its rejection is final.
			if (!base.IsValid(ds))
			{
				return false;
			}
			// Only Linear or Log are accepted on each axis, because both axes here are numeric. A
			// series whose primary or secondary suggestion is any other DataSeriesAxisType is
			// rejected.
			if (ds.SuggestedPrimaryAxis != DataSeriesAxisType.Linear && ds.SuggestedPrimaryAxis != DataSeriesAxisType.Log)
			{
				return false;
			}
			if (ds.SuggestedSecondaryAxis != DataSeriesAxisType.Linear && ds.SuggestedSecondaryAxis != DataSeriesAxisType.Log)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Internal method
		/// </summary>
		protected override void ResetAxes()
		{
			// Restores the configured logarithmic flags and bases, undoing any base-10 log mode
			// that RepopulateAxisBasedOn forced from series suggestions.
			this.XAxis.IsLogarithmic = this.XAxisIsLogarithmic;
			this.YAxis.IsLogarithmic = this.YAxisIsLogarithmic;
			this.XAxis.LogarithmBase = this.XAxisLogarithmBase;
			this.YAxis.LogarithmBase = this.YAxisLogarithmBase;
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="series"></param>
		protected override void ResetSeries(Series series)
		{
			// Detaches the series from data and legend before axes are cleared, so a reused series
			// no longer points at this chart's objects.
			series.ItemsSource = null;
			series.Legend = null;
			// These are three separate checks rather than an else-if chain. Each type that can
			// hold XAxis and YAxis gets its axes nulled.
			if (series is ScatterBase)
			{
				((ScatterBase)series).XAxis = null;
				((ScatterBase)series).YAxis = null;
			}
			if (series is ScatterTriangulationSeries)
			{
				((ScatterTriangulationSeries)series).XAxis = null;
				((ScatterTriangulationSeries)series).YAxis = null;
			}
			if (series is HighDensityScatterSeries)
			{
				((HighDensityScatterSeries)series).XAxis = null;
				((HighDensityScatterSeries)series).YAxis = null;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="resolvedSeries"></param>
		/// <returns></returns>
		protected override Series CreateSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds, Infragistics.Controls.Charts.DataAdapters.DataSeriesType resolvedSeries)
		{
			// Logs both the adapter's suggested series and the resolved type, which can differ.
			Log("CartesianChart", "CreateSeries " + ds.SuggestedSeries + " suggestion -> " + resolvedSeries + " chart type");

			// Stays null when resolvedSeries matches none of the scatter types. Then no axis
			// wiring applies and null is returned.
			Series item = null;
			// Scatter, ScatterLine and ScatterSpline share one builder that differs only in the
			// concrete class it creates.
			if (resolvedSeries == DataSeriesType.Scatter ||
				resolvedSeries == DataSeriesType.ScatterLine ||
				resolvedSeries == DataSeriesType.ScatterSpline)
			{
				item = this.CreateScatterBasicSeries(ds, resolvedSeries);
			}
			else if (resolvedSeries == DataSeriesType.ScatterBubble)
			{
				item = this.CreateScatterBubbleSeries(ds);
			}
			else if (resolvedSeries == DataSeriesType.ScatterHighDensity)
			{
				item = this.CreateScatterHDSeries(ds);
			}
			else if (resolvedSeries == DataSeriesType.ScatterArea)
			{
				item = this.CreateScatterAreaSeries(ds);
			}
			else if (resolvedSeries == DataSeriesType.ScatterContour)
			{
				item = this.CreateScatterContourSeries(ds);
			}
            
            // Every built series gets this chart's shared X and Y axes. Only ScatterBase series
            // also get the marker limit and collision setting here; ApplyMarkers sets these again
            // later.
            if (item is ScatterBase)
			{
				(item as ScatterBase).XAxis = this.XAxis;
				(item as ScatterBase).YAxis = this.YAxis;
				(item as ScatterBase).MaximumMarkers = this.MarkerMaxCount;
				(item as ScatterBase).MarkerCollisionAvoidance = this.MarkerCollision;
			}
			else if (item is ScatterTriangulationSeries)
			{
				(item as ScatterTriangulationSeries).XAxis = this.XAxis;
				(item as ScatterTriangulationSeries).YAxis = this.YAxis;
			}
			else if (item is HighDensityScatterSeries)
			{
				(item as HighDensityScatterSeries).XAxis = this.XAxis;
				(item as HighDensityScatterSeries).YAxis = this.YAxis;
			}

			return item;
		}

		/// <summary>
		/// Any resolvedSeries other than ScatterLine or ScatterSpline falls through to
		/// ScatterSeries. In practice only Scatter reaches that branch, because of the filter in
		/// CreateSeries.
		/// </summary>
		private Series CreateScatterBasicSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds, DataSeriesType resolvedSeries)
		{
			ScatterBase scatterBasicSeries;
			if (resolvedSeries == DataSeriesType.ScatterLine)
			{
				scatterBasicSeries = new ScatterLineSeries();
			}
			else if (resolvedSeries == DataSeriesType.ScatterSpline)
			{
				scatterBasicSeries = new ScatterSplineSeries();
			}
			else
			{
				scatterBasicSeries = new ScatterSeries();
			}
			// X values come from the path the adapter maps to the CategoryX intent, and Y values
			// from ValueY. The other scatter builders use the same mapping.
			scatterBasicSeries.XMemberPath = ds.GetMemberPathFor(DataSeriesIntent.CategoryX);
			scatterBasicSeries.YMemberPath = ds.GetMemberPathFor(DataSeriesIntent.ValueY);

			return scatterBasicSeries;
		}

		private Series CreateScatterHDSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			// Heat coloring runs from this series' palette color, chosen by ds.Index, at the
			// minimum to black at the maximum. Mouse-over is enabled on the new series.
			return new HighDensityScatterSeries
			{
				XMemberPath = ds.GetMemberPathFor(DataSeriesIntent.CategoryX),
				YMemberPath = ds.GetMemberPathFor(DataSeriesIntent.ValueY),
				HeatMinimumColor = GetPaletteColor(ds.Index),
				HeatMaximumColor = ColorUtil.FromString("Black"),
				MouseOverEnabled = true
			};
		}

		private Series CreateScatterBubbleSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			// The fill scale is built whether or not a Color hint exists. It is attached only
			// inside the hint check below.
			Color seriesColor = GetPaletteColor(ds.Index);
			ValueBrushScale fillScale = new ValueBrushScale();
			fillScale.Brushes = GetPaletteBrushes(seriesColor);

			BubbleSeries s = new BubbleSeries
			{
				XMemberPath = ds.GetMemberPathFor(DataSeriesIntent.CategoryX),
				YMemberPath = ds.GetMemberPathFor(DataSeriesIntent.ValueY),
				LabelMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Label),
				RadiusMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Size),
				RadiusScale = new SizeScale { MinimumValue = 10, MaximumValue = 50 }
			};
			// Without a Color hint the bubble gets no FillScale or FillMemberPath and keeps its
			// default fill.
			if (ds.HasMatchingHint(DataSeriesIntent.Color))
			{
				s.FillScale = fillScale;
				s.FillMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Color);
			}
			return s;
		}

		private Series CreateScatterContourSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			// Builds a brush scale from palette brushes derived from this series' palette color.
			// It is used only when a Weight or Color hint is present.
			Color seriesColor = GetPaletteColor(ds.Index);
			ValueBrushScale fillScale = new ValueBrushScale();
			fillScale.Brushes = GetPaletteBrushes(seriesColor);

			ScatterContourSeries s = new ScatterContourSeries
			{
				XMemberPath = ds.GetMemberPathFor(DataSeriesIntent.CategoryX),
				YMemberPath = ds.GetMemberPathFor(DataSeriesIntent.ValueY),
			};
			// Contour values prefer the Weight intent and fall back to Color. With neither,
			// ValueMemberPath and FillScale stay unset.
			if (ds.HasMatchingHint(DataSeriesIntent.Weight))
			{
				s.FillScale = fillScale;
				s.ValueMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Weight);
			}
			else if (ds.HasMatchingHint(DataSeriesIntent.Color))
			{
				s.FillScale = fillScale;
				s.ValueMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Color);
			}
			return s;
		}

		private Series CreateScatterAreaSeries(Infragistics.Controls.Charts.DataAdapters.DataSeries ds)
		{
			Color seriesColor = GetPaletteColor(ds.Index);
			CustomPaletteColorScale fillScale = new CustomPaletteColorScale();
			// Colors between palette entries are blended in HSV space rather than RGB.
			fillScale.InterpolationMode = ColorScaleInterpolationMode.InterpolateHSV;
			fillScale.Palette = GetPaletteColors(seriesColor);

			// The 0.6 opacity lets overlapping areas and the series beneath them show through.
			ScatterAreaSeries s = new ScatterAreaSeries
			{
				XMemberPath = ds.GetMemberPathFor(DataSeriesIntent.CategoryX),
				YMemberPath = ds.GetMemberPathFor(DataSeriesIntent.ValueY),
				Opacity = 0.6
			};
			// The order here is the reverse of the contour builder: Color is checked before
			// Weight. A series with both hints colors areas by Color here but contours by Weight.
			if (ds.HasMatchingHint(DataSeriesIntent.Color))
			{
				s.ColorMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Color);
				s.ColorScale = fillScale;
			}
			else if (ds.HasMatchingHint(DataSeriesIntent.Weight))
			{
				s.ColorMemberPath = ds.GetMemberPathFor(DataSeriesIntent.Weight);
				s.ColorScale = fillScale;
			}
			return s;
		}

		/// <summary>
		/// Does nothing when DataChart is null, and skips whichever axis is null. Callers can run
		/// it before CreateAxes without error.
		/// </summary>
		private void ForEachAxis(Action<NumericAxisBase> action)
		{
            if (this.DataChart == null)
				return;
            if (this.XAxis != null)
				action(this.XAxis);
            if (this.YAxis != null)
				action(this.YAxis);
		}

        /// <summary>
        /// Unlike ForEachAxis, this passes XAxis to the action without checking for null.
        /// </summary>
        protected override void OnXAxis(Action<Axis> action)
		{
            action(this.XAxis);
		}
        /// <summary>
        /// Passes YAxis straight to the action with no null check.
        /// </summary>
        protected override void OnYAxis(Action<Axis> action)
		{
            action(this.YAxis);
		}

        /// <summary>
        /// Title settings are applied through the shared ApplyTitleSetting helper, with XAxis as
        /// the target.
        /// </summary>
        protected override void OnXAxisTitle(Action<TitleSettings> action)
		{
            ApplyTitleSetting(this.XAxis, action);
		}
        /// <summary>
        /// Uses the same title path as OnXAxisTitle, with YAxis as the target.
        /// </summary>
        protected override void OnYAxisTitle(Action<TitleSettings> action)
		{
            ApplyTitleSetting(this.YAxis, action);
		}

        /// <summary>
        /// Label settings go through ApplyLabelSetting. CreateAxes has already given YAxis a
        /// LabelSettings object.
        /// </summary>
        protected override void OnYAxisLabel(Action<AxisLabelSettings> action)
		{
            ApplyLabelSetting(this.YAxis, action);
		}
        /// <summary>
        /// Uses the same label path for XAxis, whose LabelSettings CreateAxes also ensures.
        /// </summary>
        protected override void OnXAxisLabel(Action<AxisLabelSettings> action)
        {
            ApplyLabelSetting(this.XAxis, action);
        }

        /// <summary>
        /// Internal method
        /// </summary>
        /// <param name="unscaledValue"></param>
        /// <returns></returns>
		[TreatAsPX]
		public double GetScaledValueX(double unscaledValue)
		{
			// Maps a data value to a pixel position using the current WindowRect (zoom window),
			// Viewport and the axis inversion flag. A new ScalerParams is built on every call.
			return this.XAxis.GetScaledValue(unscaledValue, new ScalerParams(this.WindowRect, this.Viewport, this.XAxis.IsInverted));
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="scaledValue"></param>
		/// <returns></returns>
		public double GetUnscaledValueX([TreatAsPX] double scaledValue)
		{
			// Inverse of GetScaledValueX: turns a pixel position back into a data value, using the
			// same WindowRect, Viewport and inversion inputs.
			return this.XAxis.GetUnscaledValue(scaledValue, new ScalerParams(this.WindowRect, this.Viewport, this.XAxis.IsInverted));
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="unscaledValue"></param>
		/// <returns></returns>
		[TreatAsPX]
		public double GetScaledValueY(double unscaledValue)
		{
			// Y counterpart of GetScaledValueX, using YAxis and its own IsInverted flag.
			return this.YAxis.GetScaledValue(unscaledValue, new ScalerParams(this.WindowRect, this.Viewport, this.YAxis.IsInverted));
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="scaledValue"></param>
		/// <returns></returns>
        public double GetUnscaledValueY([TreatAsPX] double scaledValue)
		{
			// Inverse of GetScaledValueY. A scaled value from GetScaledValueY under the same
			// window and viewport should map back to its input.
			return this.YAxis.GetUnscaledValue(scaledValue, new ScalerParams(this.WindowRect, this.Viewport, this.YAxis.IsInverted));
		}

		/// <summary>
		/// Internal method
		/// </summary>
		protected override void InitializeChart()
		{
			// All chart initialization is in the base class; this override only adds a log entry
			// afterwards.
			base.InitializeChart();

			Log("CartesianChart", "InitializeChart");
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="series"></param>
		/// <param name="index"></param>
		protected override void InitializeSeries(Series series, int index)
		{
			// Series setup is entirely in the base class. The series is passed to the log for
			// context.
			base.InitializeSeries(series, index);

			Log("CartesianChart", "InitializeSeries", series);
		}

		/// <summary>
		/// Internal method
		/// </summary>
		protected override void CreateAxes()
		{
			Log("CartesianChart", "CreateAxes ");

			// Each call makes new axis instances and subscribes the handlers to them. Earlier axes
			// are not unsubscribed here.
			this.XAxis = new NumericXAxis();
			this.XAxis.Name = "xAxis";
			this.XAxis.PropertyChanged += new PropertyChangedEventHandler(OnXAxisPropertyChanged);
			this.YAxis = new NumericYAxis();
			this.YAxis.Name = "yAxis";
			this.YAxis.PropertyChanged += new PropertyChangedEventHandler(OnYAxisPropertyChanged);
            // Ensures both axes carry a LabelSettings object once CreateAxes finishes.
            if (this.XAxis.LabelSettings == null)
				this.XAxis.LabelSettings = new AxisLabelSettings();
            if (this.YAxis.LabelSettings == null)
				this.YAxis.LabelSettings = new AxisLabelSettings();
		}

		/// <summary>
		/// Internal method
		/// </summary>
		protected override void InitializeAxes()
		{
			// The base class does the axis initialization; this override only logs afterwards.
			base.InitializeAxes();

			Log("CartesianChart", "InitializeAxes");
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnXAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Log("CartesianChart", "OnPropertyChanged XAxis." + e.PropertyName);
			// Translates the axis's own property names into chart-level names, so bindings to
			// XAxisActualMinimum and XAxisActualMaximum refresh. Any other axis property is only
			// logged.
			switch (e.PropertyName)
			{
				case ("ActualMinimumValue"):
					this.RaisePropertyChanged("XAxisActualMinimum");
					break;
				case ("ActualMaximumValue"):
					this.RaisePropertyChanged("XAxisActualMaximum");
					break;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected virtual void OnYAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Log("CartesianChart", "OnPropertyChanged YAxis." + e.PropertyName);
			// Mirrors the X handler: the Y axis's actual minimum and maximum are re-raised as
			// YAxisActualMinimum and YAxisActualMaximum.
			switch (e.PropertyName)
			{
				case ("ActualMinimumValue"):
					this.RaisePropertyChanged("YAxisActualMinimum");
					break;
				case ("ActualMaximumValue"):
					this.RaisePropertyChanged("YAxisActualMaximum");
					break;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="series"></param>
		/// <param name="index"></param>
		protected override void ApplyTrendLines(Series series, int index)
		{
			// Trend lines are applied only to ScatterBase series; other series types are left
			// unchanged.
			ScatterBase scatterSeriesBase = series as ScatterBase;
			if (scatterSeriesBase != null)
			{
				// The brush is taken from TrendLineBrushes through ArrayUtil.GetModulus using the
				// series index. Thickness and type are shared by all series.
				scatterSeriesBase.TrendLineBrush = ArrayUtil.GetModulus<Brush>(this.TrendLineBrushes, index);
				scatterSeriesBase.TrendLineThickness = this.TrendLineThickness;
				scatterSeriesBase.TrendLineType = this.TrendLineType;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="series"></param>
		/// <param name="index"></param>
		protected override void ApplyMarkers(Series series, int index)
		{
			// Only ScatterBase series take markers here. The marker type is resolved per series
			// and index, while the collision setting and the maximum count come from the chart.
			ScatterBase scatterSeriesBase = series as ScatterBase;
			if (scatterSeriesBase != null)
			{
				scatterSeriesBase.MarkerCollisionAvoidance = MarkerCollision;
				scatterSeriesBase.MarkerType = ResolveMarkerType(series, index);
				scatterSeriesBase.MaximumMarkers = MarkerMaxCount;
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="chart"></param>
		protected override void ReleaseChart(XamDataChart chart)
		{
            // Removes only this chart's two axes and only if they are present, so a repeat call or
            // a chart without them does nothing. Series are not touched here.
            if (chart == null)
				return;
            if (chart.Axes != null)
			{
				if (chart.Axes.Contains(this.XAxis))
					chart.Axes.Remove(this.XAxis);
				if (chart.Axes.Contains(this.YAxis))
					chart.Axes.Remove(this.YAxis);
			}
		}

		/// <summary>
		/// Internal method
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
        protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// Base handling runs first. The switch then pushes the single changed value onto the
			// matching axis, and names it does not know fall through to default. Because XAxis and
			// YAxis are dereferenced directly, a matching property must not be set before
			// CreateAxes.
			base.OnPropertyUpdated(propertyName, oldValue, newValue);
			Log("CartesianChart", "OnPropertyUpdated " + propertyName);
			switch (propertyName)
			{
				case XAxisIntervalPropertyName:
					this.XAxis.Interval = this.XAxisInterval;
					break;
				case YAxisIntervalPropertyName:
					this.YAxis.Interval = this.YAxisInterval;
					break;
				case XAxisMinorIntervalPropertyName:
					this.XAxis.MinorInterval = this.XAxisMinorInterval;
					break;
				case YAxisMinorIntervalPropertyName:
					this.YAxis.MinorInterval = this.YAxisMinorInterval;
					break;
				case XAxisIsLogarithmicPropertyName:
					this.XAxis.IsLogarithmic = this.XAxisIsLogarithmic;
					break;
				case YAxisIsLogarithmicPropertyName:
					this.YAxis.IsLogarithmic = this.YAxisIsLogarithmic;
					break;
				case XAxisLogarithmBasePropertyName:
					this.XAxis.LogarithmBase = this.XAxisLogarithmBase;
					break;
				case YAxisLogarithmBasePropertyName:
					this.YAxis.LogarithmBase = this.YAxisLogarithmBase;
					break;
				case XAxisMinimumValuePropertyName:
					this.XAxis.MinimumValue = this.XAxisMinimumValue;
					break;
				case YAxisMinimumValuePropertyName:
					this.YAxis.MinimumValue = this.YAxisMinimumValue;
					break;
				case XAxisMaximumValuePropertyName:
					this.XAxis.MaximumValue = this.XAxisMaximumValue;
					break;
				case YAxisMaximumValuePropertyName:
					this.YAxis.MaximumValue = this.YAxisMaximumValue;
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Platform hooks call the base first and then log. The log reflects completion, not the
        /// start.
        /// </summary>
        protected override void InitializeChartOverridePlatform()
        {
            base.InitializeChartOverridePlatform();
            Log("CartesianChart", "InitializeChartOverridePlatform");
        }

        /// <summary>
        /// Defers to the base platform series initialization, then logs with the series as context.
        /// </summary>
        protected override void InitializeSeriesOverridePlatform(Series series, int index)
        {
            base.InitializeSeriesOverridePlatform(series, index);
            Log("CartesianChart", "InitializeSeriesOverridePlatform", series);
        }

        /// <summary>
        /// Defers to the base platform axis initialization, then logs.
        /// </summary>
        protected override void InitializeAxesOverridePlatform()
        {
            base.InitializeAxesOverridePlatform();
            Log("CartesianChart", "InitializeAxesOverridePlatform");
        }
        /// <summary>
        /// Pass-through override that adds no behavior beyond the base.
        /// </summary>
        protected override void InitializeChartOverride()
		{
            base.InitializeChartOverride();
        }
        /// <summary>
        /// Pass-through to the base axis initialization override.
        /// </summary>
        protected override void InitializeAxesOverride()
		{
            base.InitializeAxesOverride();
        }
        /// <summary>
        /// Pass-through to the base series initialization override.
        /// </summary>
        protected override void InitializeSeriesOverride(Series series, int index)
		{
            base.InitializeSeriesOverride(series, index);
        }
        /// <summary>
        /// Pass-through. The work for this class's own properties is done in OnPropertyUpdated, not
        /// here.
        /// </summary>
        protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
            base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }
        /// <summary>
        /// Pass-through to the base platform property-update hook.
        /// </summary>
        protected override void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
		{
            base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
        }
		#endregion
	}}
