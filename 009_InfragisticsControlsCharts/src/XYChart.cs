/*
 * Stores every x and y axis appearance setting of a chart in plain fields and copies each one onto
 * the concrete axes and their label and title settings objects. A setter stores a changed value
 * and calls OnPropertyUpdated with that property's name constant. The switch there, or the one in
 * PropertyUpdatedOverridePlatform, then picks a lambda that copies the current field value into
 * the matching axis member. The six abstract hooks, implemented by a subclass, decide which axis
 * objects receive those lambdas; ApplyLabelSetting and ApplyTitleSetting create or unfreeze a
 * settings object before writing to it. InitializeAxes and InitializeAxesOverridePlatform copy
 * part of the stored values again during setup, and RepopulateSeriesBasedOn adds one series for
 * each data series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Infragistics.Controls.Charts.DataAdapters;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// An XYChart is a view onto data that can be plotted against an x and y axis. 
	/// </summary>
	[WpfWidget("XamXYChart")]
	[WidgetElement]
	[XamWidget("XYChartView")]
	[XamWrapperWidget("XamXYChart")]
	[XamWrapper]
	[WidgetDependencyProperty]
	internal abstract class XYChart : Infragistics.Controls.Charts.DomainChart
	{
		/// <summary>
		/// Each name constant is used twice: the setter passes it to OnPropertyUpdated, and a
		/// switch uses it as a case label to route the change. Their string values must stay
		/// distinct, because the compiler rejects two equal labels in one switch.
		/// </summary>
		private const string XAxisLabelPropertyName = "XAxisLabel";
		/// <summary>
		/// Typed as object so the value can be handed unchanged to the axis Label member. It starts
		/// as null, like every other reference-typed field here that has no initializer.
		/// </summary>
		private object _XAxisLabel;
		private const string YAxisLabelPropertyName = "YAxisLabel";
		private object _YAxisLabel;
		private const string XAxisMajorStrokePropertyName = "XAxisMajorStroke";
		private Brush _XAxisMajorStroke;
		private const string YAxisMajorStrokePropertyName = "YAxisMajorStroke";
		private Brush _YAxisMajorStroke;
		private const string XAxisMajorStrokeThicknessPropertyName = "XAxisMajorStrokeThickness";
		/// <summary>
		/// Both major stroke thicknesses start at 1, which agrees with the WidgetDefaultNumber(1d)
		/// attribute on each property.
		/// </summary>
		private double _XAxisMajorStrokeThickness = 1d;
		private const string YAxisMajorStrokeThicknessPropertyName = "YAxisMajorStrokeThickness";
		private double _YAxisMajorStrokeThickness = 1d;
		private const string XAxisMinorStrokeThicknessPropertyName = "XAxisMinorStrokeThickness";
		/// <summary>
		/// Minor stroke thicknesses and axis line thicknesses have no initializer, so they start at
		/// 0, the default for double.
		/// </summary>
		private double _XAxisMinorStrokeThickness;
		private const string YAxisMinorStrokeThicknessPropertyName = "YAxisMinorStrokeThickness";
		private double _YAxisMinorStrokeThickness;
		private const string XAxisStripPropertyName = "XAxisStrip";
		private Brush _XAxisStrip;
		private const string YAxisStripPropertyName = "YAxisStrip";
		private Brush _YAxisStrip;
		private const string XAxisStrokePropertyName = "XAxisStroke";
		private Brush _XAxisStroke;
		private const string YAxisStrokePropertyName = "YAxisStroke";
		private Brush _YAxisStroke;
		private const string XAxisStrokeThicknessPropertyName = "XAxisStrokeThickness";
		private double _XAxisStrokeThickness;
		private const string YAxisStrokeThicknessPropertyName = "YAxisStrokeThickness";
		private double _YAxisStrokeThickness;
		private const string XAxisTickLengthPropertyName = "XAxisTickLength";
		/// <summary>
		/// The x axis tick length starts at 5 and the y axis tick length starts at 0. The
		/// WidgetDefaultNumber attributes on the two properties state the same values.
		/// </summary>
		private double _XAxisTickLength = 5d;
		private const string YAxisTickLengthPropertyName = "YAxisTickLength";
		private double _YAxisTickLength;
		private const string XAxisTickStrokePropertyName = "XAxisTickStroke";
		private Brush _XAxisTickStroke;
		private const string YAxisTickStrokePropertyName = "YAxisTickStroke";
		private Brush _YAxisTickStroke;
		private const string XAxisTickStrokeThicknessPropertyName = "XAxisTickStrokeThickness";
		/// <summary>
		/// Both tick stroke thicknesses start at 2, which agrees with their WidgetDefaultNumber(2d)
		/// attributes.
		/// </summary>
		private double _XAxisTickStrokeThickness = 2d;
		private const string YAxisTickStrokeThicknessPropertyName = "YAxisTickStrokeThickness";
		private double _YAxisTickStrokeThickness = 2d;
		private const string XAxisTitlePropertyName = "XAxisTitle";
		private string _XAxisTitle;
		private const string YAxisTitlePropertyName = "YAxisTitle";
		private string _YAxisTitle;
		private const string XAxisMinorStrokePropertyName = "XAxisMinorStroke";
		private Brush _XAxisMinorStroke;
		private const string YAxisMinorStrokePropertyName = "YAxisMinorStroke";
		private Brush _YAxisMinorStroke;
		private const string XAxisLabelAnglePropertyName = "XAxisLabelAngle";
		private double _XAxisLabelAngle;
		private const string YAxisLabelAnglePropertyName = "YAxisLabelAngle";
		private double _YAxisLabelAngle;
		private const string XAxisExtentPropertyName = "XAxisExtent";
		/// <summary>
		/// Both label extents start at 50. InitializeAxes writes them into the label settings only
		/// where the settings hold a different extent.
		/// </summary>
		private double _XAxisExtent = 50d;
		private const string YAxisExtentPropertyName = "YAxisExtent";
		private double _YAxisExtent = 50d;
		private const string XAxisTitleAnglePropertyName = "XAxisTitleAngle";
		private double _XAxisTitleAngle;
		private const string YAxisTitleAnglePropertyName = "YAxisTitleAngle";
		private double _YAxisTitleAngle;
		private const string XAxisInvertedPropertyName = "XAxisInverted";
		private bool _XAxisInverted;
		private const string YAxisInvertedPropertyName = "YAxisInverted";
		private bool _YAxisInverted;
		private const string XAxisTitleAlignmentPropertyName = "XAxisTitleAlignment";
		/// <summary>
		/// The x title alignment is a HorizontalAlignment and the y title alignment a
		/// VerticalAlignment; both start centered.
		/// </summary>
		private HorizontalAlignment _XAxisTitleAlignment = HorizontalAlignment.Center;
		private const string YAxisTitleAlignmentPropertyName = "YAxisTitleAlignment";
		private VerticalAlignment _YAxisTitleAlignment = VerticalAlignment.Center;
		private const string XAxisLabelHorizontalAlignmentPropertyName = "XAxisLabelHorizontalAlignment";
		private HorizontalAlignment _XAxisLabelHorizontalAlignment = HorizontalAlignment.Center;
		private const string YAxisLabelHorizontalAlignmentPropertyName = "YAxisLabelHorizontalAlignment";
		/// <summary>
		/// Y axis labels start right-aligned, while x axis labels start centered.
		/// </summary>
		private HorizontalAlignment _YAxisLabelHorizontalAlignment = HorizontalAlignment.Right;
		private const string XAxisLabelVerticalAlignmentPropertyName = "XAxisLabelVerticalAlignment";
		/// <summary>
		/// This field has no initializer, so it starts at VerticalAlignment.Top, the enum's zero
		/// member. That agrees with the "top" WidgetDefaultString on its property.
		/// </summary>
		private VerticalAlignment _XAxisLabelVerticalAlignment;
		private const string YAxisLabelVerticalAlignmentPropertyName = "YAxisLabelVerticalAlignment";
		private VerticalAlignment _YAxisLabelVerticalAlignment = VerticalAlignment.Center;
		private const string XAxisLabelVisibilityPropertyName = "XAxisLabelVisibility";
		/// <summary>
		/// Visible is the zero member of Visibility, so both label visibilities start visible.
		/// </summary>
		private Visibility _XAxisLabelVisibility;
		private const string YAxisLabelVisibilityPropertyName = "YAxisLabelVisibility";
		private Visibility _YAxisLabelVisibility;
		/// <summary>
		/// From here on the name constants are protected rather than private, so derived classes
		/// can match these names too. No case in OnPropertyUpdated handles them; only the switch in
		/// PropertyUpdatedOverridePlatform does.
		/// </summary>
		protected const string XAxisLabelFontFamilyPropertyName = "XAxisLabelFontFamily";
		private FontFamily _XAxisLabelFontFamily;
		protected const string YAxisLabelFontFamilyPropertyName = "YAxisLabelFontFamily";
		private FontFamily _YAxisLabelFontFamily;
		protected const string XAxisLabelFontStretchPropertyName = "XAxisLabelFontStretch";
		private FontStretch _XAxisLabelFontStretch;
		protected const string YAxisLabelFontStretchPropertyName = "YAxisLabelFontStretch";
		private FontStretch _YAxisLabelFontStretch;
		protected const string XAxisLabelFontStylePropertyName = "XAxisLabelFontStyle";
		private FontStyle _XAxisLabelFontStyle;
		protected const string YAxisLabelFontStylePropertyName = "YAxisLabelFontStyle";
		private FontStyle _YAxisLabelFontStyle;
		protected const string XAxisLabelFontWeightPropertyName = "XAxisLabelFontWeight";
		private FontWeight _XAxisLabelFontWeight;
		protected const string YAxisLabelFontWeightPropertyName = "YAxisLabelFontWeight";
		private FontWeight _YAxisLabelFontWeight;
		protected const string XAxisLabelForegroundPropertyName = "XAxisLabelForeground";
		private Brush _XAxisLabelForeground;
		protected const string YAxisLabelForegroundPropertyName = "YAxisLabelForeground";
		private Brush _YAxisLabelForeground;
		protected const string XAxisLabelMarginPropertyName = "XAxisLabelMargin";
		private Thickness _XAxisLabelMargin;
		protected const string YAxisLabelMarginPropertyName = "YAxisLabelMargin";
		private Thickness _YAxisLabelMargin;
		protected const string XAxisLabelOpacityPropertyName = "XAxisLabelOpacity";
		/// <summary>
		/// Label opacities start at 1, fully opaque, rather than at the double default of 0.
		/// </summary>
		private double _XAxisLabelOpacity = 1d;
		protected const string YAxisLabelOpacityPropertyName = "YAxisLabelOpacity";
		private double _YAxisLabelOpacity = 1d;
		protected const string XAxisLabelPaddingPropertyName = "XAxisLabelPadding";
		private Thickness _XAxisLabelPadding;
		protected const string YAxisLabelPaddingPropertyName = "YAxisLabelPadding";
		private Thickness _YAxisLabelPadding;
		protected const string XAxisLabelTextDecorationsPropertyName = "XAxisLabelTextDecorations";
		private TextDecorationCollection _XAxisLabelTextDecorations;
		protected const string YAxisLabelTextDecorationsPropertyName = "YAxisLabelTextDecorations";
		private TextDecorationCollection _YAxisLabelTextDecorations;
		protected const string XAxisLabelTextWrappingPropertyName = "XAxisLabelTextWrapping";
		private TextWrapping _XAxisLabelTextWrapping;
		protected const string YAxisLabelTextWrappingPropertyName = "YAxisLabelTextWrapping";
		private TextWrapping _YAxisLabelTextWrapping;
		protected const string XAxisLabelFontSizePropertyName = "XAxisLabelFontSize";
		/// <summary>
		/// Label font sizes start at 0. InitializeAxesOverridePlatform assigns that value to both
		/// label settings as it stands.
		/// </summary>
		private double _XAxisLabelFontSize;
		protected const string YAxisLabelFontSizePropertyName = "YAxisLabelFontSize";
		private double _YAxisLabelFontSize;
		protected const string XAxisTitleFontFamilyPropertyName = "XAxisTitleFontFamily";
		/// <summary>
		/// The title text fields below have no initializers except the two opacities. They reach
		/// the axes only when changed, through PropertyUpdatedOverridePlatform.
		/// </summary>
		private FontFamily _XAxisTitleFontFamily;
		protected const string YAxisTitleFontFamilyPropertyName = "YAxisTitleFontFamily";
		private FontFamily _YAxisTitleFontFamily;
		protected const string XAxisTitleFontStretchPropertyName = "XAxisTitleFontStretch";
		private FontStretch _XAxisTitleFontStretch;
		protected const string YAxisTitleFontStretchPropertyName = "YAxisTitleFontStretch";
		private FontStretch _YAxisTitleFontStretch;
		protected const string XAxisTitleFontStylePropertyName = "XAxisTitleFontStyle";
		private FontStyle _XAxisTitleFontStyle;
		protected const string YAxisTitleFontStylePropertyName = "YAxisTitleFontStyle";
		private FontStyle _YAxisTitleFontStyle;
		protected const string XAxisTitleFontWeightPropertyName = "XAxisTitleFontWeight";
		private FontWeight _XAxisTitleFontWeight;
		protected const string YAxisTitleFontWeightPropertyName = "YAxisTitleFontWeight";
		private FontWeight _YAxisTitleFontWeight;
		protected const string XAxisTitleForegroundPropertyName = "XAxisTitleForeground";
		private Brush _XAxisTitleForeground;
		protected const string YAxisTitleForegroundPropertyName = "YAxisTitleForeground";
		private Brush _YAxisTitleForeground;
		protected const string XAxisTitleMarginPropertyName = "XAxisTitleMargin";
		private Thickness _XAxisTitleMargin;
		protected const string YAxisTitleMarginPropertyName = "YAxisTitleMargin";
		private Thickness _YAxisTitleMargin;
		protected const string XAxisTitleOpacityPropertyName = "XAxisTitleOpacity";
		private double _XAxisTitleOpacity = 1d;
		protected const string YAxisTitleOpacityPropertyName = "YAxisTitleOpacity";
		private double _YAxisTitleOpacity = 1d;
		protected const string XAxisTitleFontSizePropertyName = "XAxisTitleFontSize";
		private double _XAxisTitleFontSize;
		protected const string YAxisTitleFontSizePropertyName = "YAxisTitleFontSize";
		private double _YAxisTitleFontSize;

		/// <summary>
		/// A subclass decides which axis, if any, each callback runs on. Every axis write in this
		/// class goes through these hooks or the Apply helpers, so a subclass that never invokes
		/// the callback leaves that axis untouched.
		/// </summary>
		protected abstract void OnXAxis(Action<Axis> action);
		protected abstract void OnYAxis(Action<Axis> action);
		/// <summary>
		/// These hooks pass settings objects instead of axes. ApplyLabelSetting and
		/// ApplyTitleSetting show one way to get a writable settings object for a given axis.
		/// </summary>
		protected abstract void OnXAxisLabel(Action<AxisLabelSettings> action);
		protected abstract void OnYAxisLabel(Action<AxisLabelSettings> action);
		protected abstract void OnXAxisTitle(Action<TitleSettings> action);
		protected abstract void OnYAxisTitle(Action<TitleSettings> action);

		/// <summary>
		/// The constructor only logs. The field initializers have already set all defaults before
		/// this body runs.
		/// </summary>
		public XYChart()
		{
			Log("XYChart", "XYChart() ");
		}

		/// <summary>
		/// Builds one chart series from one data series. GetSeriesType chooses the kind, and
		/// CreateSeries builds it; a null result means nothing is added and Flush is not called.
		/// </summary>
		protected override void RepopulateSeriesBasedOn(DataSeries ds)
		{
			DataSeriesType seriesType = GetSeriesType(ds);
			Log("XYChart", "RepopulateSeriesBasedOn " + seriesType);
			Series series = CreateSeries(ds, seriesType);
			if (series == null)
			{
				return;
			}
			// The data object is cast, not converted. A non-null value that does not implement
			// IEnumerable throws InvalidCastException here, while null passes through as a null
			// source.
			series.ItemsSource = (IEnumerable)ds.Data;
			// Name, title and the default tooltip flag are all set before the Add below, so the
			// series joins DataChart.Series already configured.
			series.Name = GetSeriesName(ds);
			series.Title = GetSeriesTitle(ds, seriesType);
			Log("XYChart", "RepopulateSeries created: " + series.GetType().Name);
			series.ShowDefaultTooltip = true;
			DataChart.Series.Add(series);
			// Flush runs once for each series added, after that series is in the collection.
			Flush();
		}

		/// <summary>
		/// Base initialization runs first. Each axis that OnXAxis and then OnYAxis hands to its
		/// callback is then added to DataChart.Axes, x before y.
		/// </summary>
		protected override void InitializeChart()
		{
			base.InitializeChart();
			Log("XYChart", "InitializeChart");
			// Each invocation of the callback adds one entry. A hook that never runs its callback
			// leaves the chart without that axis.
			OnXAxis((axis) => DataChart.Axes.Add(axis));
			OnYAxis((axis) => DataChart.Axes.Add(axis));
		}

		protected override void InitializeSeries(Series series, int index)
		{
			base.InitializeSeries(series, index);
			Log("XYChart", "InitializeSeries", series);
		}

		/// <summary>
		/// Copies the stored label angle, extent, horizontal and vertical alignment and visibility
		/// onto both axes' label settings. Strokes, ticks, strips, inversion, label objects and
		/// titles are not copied here; in this class they reach the axes only through
		/// OnPropertyUpdated.
		/// </summary>
		protected override void InitializeAxes()
		{
			base.InitializeAxes();
			Log("XYChart", "InitializeAxes");
			// Each lambda reads the property when the hook invokes it, not when the lambda is
			// created. The value written is therefore the one current at that moment.
			OnXAxisLabel((settings) => settings.Angle = XAxisLabelAngle);
			OnYAxisLabel((settings) => settings.Angle = YAxisLabelAngle);
			OnXAxisLabel((settings) =>
			{
				// Extent is the only setting written conditionally, so an equal value causes no
				// assignment at all. Example: with XAxisExtent left at 50 and settings.Extent
				// already 50, nothing is written; with settings.Extent at 30, it becomes 50.
				if (settings.Extent != XAxisExtent)
				{
					settings.Extent = XAxisExtent;
				}
			});
			OnYAxisLabel((settings) =>
			{
				if (settings.Extent != YAxisExtent)
				{
					settings.Extent = YAxisExtent;
				}
			});
			// Each setting is applied through its own hook call. If a subclass routes these
			// through ApplyLabelSetting, a frozen settings object is replaced by a clone on the
			// first call, and the later calls write to that clone.
			OnXAxisLabel((settings) => settings.HorizontalAlignment = XAxisLabelHorizontalAlignment);
			OnYAxisLabel((settings) => settings.HorizontalAlignment = YAxisLabelHorizontalAlignment);
			OnXAxisLabel((settings) => settings.VerticalAlignment = XAxisLabelVerticalAlignment);
			OnYAxisLabel((settings) => settings.VerticalAlignment = YAxisLabelVerticalAlignment);
			OnXAxisLabel((settings) => settings.Visibility = XAxisLabelVisibility);
			OnYAxisLabel((settings) => settings.Visibility = YAxisLabelVisibility);
		}

		/// <summary>
		/// Runs a label-settings callback against one axis. A null axis makes the call a no-op. A
		/// missing settings object is first created from the axis's own defaults, and a frozen one
		/// is swapped for a modifiable clone.
		/// </summary>
		protected virtual void ApplyLabelSetting(Axis axis, Action<AxisLabelSettings> action)
		{
			if (axis == null)
			{
				return;
			}
			if (axis.LabelSettings == null)
			{
				// A new settings object gets its angle, margin, both alignments and location from
				// the axis. Extent, visibility and font values keep whatever a new
				// AxisLabelSettings starts with until a callback writes them.
				axis.LabelSettings = new AxisLabelSettings();
				axis.LabelSettings.Angle = axis.GetDefaultLabelSettingsAngle();
				// The margin is built from four per-side defaults in Thickness constructor order:
				// left, top, right, bottom.
				axis.LabelSettings.Margin = new Thickness(axis.GetDefaultLabelSettingsLeftMargin(), axis.GetDefaultLabelSettingsTopMargin(), axis.GetDefaultLabelSettingsRightMargin(), axis.GetDefaultLabelSettingsBottomMargin());
				axis.LabelSettings.HorizontalAlignment = axis.GetDefaultLabelSettingsHorizontalAlignment();
				axis.LabelSettings.Location = axis.GetDefaultLabelSettingsLocation();
				axis.LabelSettings.VerticalAlignment = axis.GetDefaultLabelSettingsVerticalAlignment();
			}
			// A frozen Freezable cannot be modified, so the axis gets a clone instead and the
			// callback writes to the clone. The frozen original stays as it was for anything else
			// that holds it.
			if (axis.LabelSettings.IsFrozen)
			{
				axis.LabelSettings = axis.LabelSettings.Clone() as AxisLabelSettings;
			}
			// By this point the axis holds either its original settings, a new object or a clone.
			// The callback receives that same instance, so its writes land on what the axis uses.
			action(axis.LabelSettings);
		}

		/// <summary>
		/// Same steps as ApplyLabelSetting, applied to TitleSettings. A null axis does nothing, a
		/// missing object is created from the axis defaults, and a frozen object is cloned before
		/// the callback runs.
		/// </summary>
		protected virtual void ApplyTitleSetting(Axis axis, Action<TitleSettings> action)
		{
			if (axis == null)
			{
				return;
			}
			if (axis.TitleSettings == null)
			{
				// New title settings take their margin, angle and both alignments from the axis.
				// Unlike label settings, they get no location default.
				axis.TitleSettings = new TitleSettings();
				axis.TitleSettings.Margin = new Thickness(axis.GetDefaultTitleSettingsLeftMargin(), axis.GetDefaultTitleSettingsTopMargin(), axis.GetDefaultTitleSettingsRightMargin(), axis.GetDefaultTitleSettingsBottomMargin());
				axis.TitleSettings.Angle = axis.GetDefaultTitleSettingsAngle();
				axis.TitleSettings.HorizontalAlignment = axis.GetDefaultTitleSettingsHorizontalAlignment();
				axis.TitleSettings.VerticalAlignment = axis.GetDefaultTitleSettingsVerticalAlignment();
			}
			// Writing to a frozen settings object would throw, so it is replaced by its clone
			// before the callback runs.
			if (axis.TitleSettings.IsFrozen)
			{
				axis.TitleSettings = axis.TitleSettings.Clone() as TitleSettings;
			}
			action(axis.TitleSettings);
		}

		/// <summary>
		/// Base handling runs first. The switch then maps the name to one hook call that copies the
		/// current value to an axis, its label settings or its title settings. Names with no case
		/// here, including every protected name constant, pass through without effect in this
		/// method.
		/// </summary>
		protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyUpdated(propertyName, oldValue, newValue);
			Log("XYChart", "OnPropertyUpdated " + propertyName);
			// Each case reads the property again rather than using newValue. Both give the same
			// value, because every setter passes its freshly stored value as newValue.
			switch (propertyName)
			{
				case XAxisLabelAnglePropertyName:
					OnXAxisLabel((settings) => settings.Angle = XAxisLabelAngle);
					break;
				case YAxisLabelAnglePropertyName:
					OnYAxisLabel((settings) => settings.Angle = YAxisLabelAngle);
					break;
				case XAxisLabelHorizontalAlignmentPropertyName:
					OnXAxisLabel((settings) => settings.HorizontalAlignment = XAxisLabelHorizontalAlignment);
					break;
				case YAxisLabelHorizontalAlignmentPropertyName:
					OnYAxisLabel((settings) => settings.HorizontalAlignment = YAxisLabelHorizontalAlignment);
					break;
				case XAxisLabelVerticalAlignmentPropertyName:
					OnXAxisLabel((settings) => settings.VerticalAlignment = XAxisLabelVerticalAlignment);
					break;
				case YAxisLabelVerticalAlignmentPropertyName:
					OnYAxisLabel((settings) => settings.VerticalAlignment = YAxisLabelVerticalAlignment);
					break;
				case XAxisLabelVisibilityPropertyName:
					OnXAxisLabel((settings) => settings.Visibility = XAxisLabelVisibility);
					break;
				case YAxisLabelVisibilityPropertyName:
					OnYAxisLabel((settings) => settings.Visibility = YAxisLabelVisibility);
					break;
				// The label object and the title text go straight to members of the axis itself,
				// not to its settings objects.
				case XAxisLabelPropertyName:
					OnXAxis((axis) => axis.Label = XAxisLabel);
					break;
				case YAxisLabelPropertyName:
					OnYAxis((axis) => axis.Label = YAxisLabel);
					break;
				// Only the title angle and alignment are handled through TitleSettings in this
				// switch. Title font, foreground, margin, opacity and size are handled in
				// PropertyUpdatedOverridePlatform.
				case XAxisTitleAnglePropertyName:
					OnXAxisTitle((settings) => settings.Angle = XAxisTitleAngle);
					break;
				case YAxisTitleAnglePropertyName:
					OnYAxisTitle((settings) => settings.Angle = YAxisTitleAngle);
					break;
				// XAxisTitleAlignment sets the title's HorizontalAlignment and YAxisTitleAlignment
				// sets its VerticalAlignment. The other alignment of each title keeps whatever its
				// settings already hold.
				case XAxisTitleAlignmentPropertyName:
					OnXAxisTitle((settings) => settings.HorizontalAlignment = XAxisTitleAlignment);
					break;
				case YAxisTitleAlignmentPropertyName:
					OnYAxisTitle((settings) => settings.VerticalAlignment = YAxisTitleAlignment);
					break;
				case XAxisTitlePropertyName:
					OnXAxis((axis) => axis.Title = XAxisTitle);
					break;
				case YAxisTitlePropertyName:
					OnYAxis((axis) => axis.Title = YAxisTitle);
					break;
				case XAxisMajorStrokePropertyName:
					OnXAxis((axis) => axis.MajorStroke = XAxisMajorStroke);
					break;
				case YAxisMajorStrokePropertyName:
					OnYAxis((axis) => axis.MajorStroke = YAxisMajorStroke);
					break;
				case XAxisMajorStrokeThicknessPropertyName:
					OnXAxis((axis) => axis.MajorStrokeThickness = XAxisMajorStrokeThickness);
					break;
				case YAxisMajorStrokeThicknessPropertyName:
					OnYAxis((axis) => axis.MajorStrokeThickness = YAxisMajorStrokeThickness);
					break;
				case XAxisMinorStrokePropertyName:
					OnXAxis((axis) => axis.MinorStroke = XAxisMinorStroke);
					break;
				case YAxisMinorStrokePropertyName:
					OnYAxis((axis) => axis.MinorStroke = YAxisMinorStroke);
					break;
				case XAxisMinorStrokeThicknessPropertyName:
					OnXAxis((axis) => axis.MinorStrokeThickness = XAxisMinorStrokeThickness);
					break;
				case YAxisMinorStrokeThicknessPropertyName:
					OnYAxis((axis) => axis.MinorStrokeThickness = YAxisMinorStrokeThickness);
					break;
				case XAxisTickLengthPropertyName:
					OnXAxis((axis) => axis.TickLength = XAxisTickLength);
					break;
				case YAxisTickLengthPropertyName:
					OnYAxis((axis) => axis.TickLength = YAxisTickLength);
					break;
				case XAxisTickStrokePropertyName:
					OnXAxis((axis) => axis.TickStroke = XAxisTickStroke);
					break;
				case YAxisTickStrokePropertyName:
					OnYAxis((axis) => axis.TickStroke = YAxisTickStroke);
					break;
				case XAxisTickStrokeThicknessPropertyName:
					OnXAxis((axis) => axis.TickStrokeThickness = XAxisTickStrokeThickness);
					break;
				case YAxisTickStrokeThicknessPropertyName:
					OnYAxis((axis) => axis.TickStrokeThickness = YAxisTickStrokeThickness);
					break;
				case XAxisStrokePropertyName:
					OnXAxis((axis) => axis.Stroke = XAxisStroke);
					break;
				case YAxisStrokePropertyName:
					OnYAxis((axis) => axis.Stroke = YAxisStroke);
					break;
				case XAxisStrokeThicknessPropertyName:
					OnXAxis((axis) => axis.StrokeThickness = XAxisStrokeThickness);
					break;
				case YAxisStrokeThicknessPropertyName:
					OnYAxis((axis) => axis.StrokeThickness = YAxisStrokeThickness);
					break;
				// Here the extent is written even when equal, unlike the guarded write in
				// InitializeAxes.
				case XAxisExtentPropertyName:
					OnXAxisLabel((settings) => settings.Extent = XAxisExtent);
					break;
				case YAxisExtentPropertyName:
					OnYAxisLabel((settings) => settings.Extent = YAxisExtent);
					break;
				case XAxisStripPropertyName:
					OnXAxis((axis) => axis.Strip = XAxisStrip);
					break;
				case YAxisStripPropertyName:
					OnYAxis((axis) => axis.Strip = YAxisStrip);
					break;
				// Inversion is written to the axis IsInverted member each time the bool actually
				// changes.
				case XAxisInvertedPropertyName:
					OnXAxis((axis) => axis.IsInverted = XAxisInverted);
					break;
				case YAxisInvertedPropertyName:
					OnYAxis((axis) => axis.IsInverted = YAxisInverted);
					break;
			}
		}

		/// <summary>
		/// The label is compared as object, which means by reference. A boxed number or a
		/// separately built string equal in content to the old value still counts as a change and
		/// raises an update.
		/// </summary>
		public object XAxisLabel
		{
			get { return _XAxisLabel; }
			set
			{
				// Each setter reads the old value through the getter and stores the new one only
				// if it differs. It then reports the stored value, read back through the getter,
				// as newValue; the same pattern repeats for every property below.
				object oldValue = XAxisLabel;
				if (value != oldValue)
				{
					_XAxisLabel = value;
					OnPropertyUpdated(XAxisLabelPropertyName, oldValue, XAxisLabel);
				}
			}
		}

		public object YAxisLabel
		{
			get { return _YAxisLabel; }
			set
			{
				object oldValue = YAxisLabel;
				if (value != oldValue)
				{
					_YAxisLabel = value;
					OnPropertyUpdated(YAxisLabelPropertyName, oldValue, YAxisLabel);
				}
			}
		}

		/// <summary>
		/// Brush has no == overload, so brushes are compared by reference. A new brush of the same
		/// color raises an update, while changing the stored brush in place raises none.
		/// </summary>
		public Brush XAxisMajorStroke
		{
			get { return _XAxisMajorStroke; }
			set
			{
				Brush oldValue = XAxisMajorStroke;
				if (value != oldValue)
				{
					_XAxisMajorStroke = value;
					OnPropertyUpdated(XAxisMajorStrokePropertyName, oldValue, XAxisMajorStroke);
				}
			}
		}

		public Brush YAxisMajorStroke
		{
			get { return _YAxisMajorStroke; }
			set
			{
				Brush oldValue = YAxisMajorStroke;
				if (value != oldValue)
				{
					_YAxisMajorStroke = value;
					OnPropertyUpdated(YAxisMajorStrokePropertyName, oldValue, YAxisMajorStroke);
				}
			}
		}

		/// <summary>
		/// This is a double comparison. Assigning NaN again counts as a change every time, because
		/// NaN never equals itself.
		/// </summary>
		[TreatAsDP]
		[WidgetDefaultNumber(1d)]
		public double XAxisMajorStrokeThickness
		{
			get { return _XAxisMajorStrokeThickness; }
			set
			{
				double oldValue = XAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					_XAxisMajorStrokeThickness = value;
					OnPropertyUpdated(XAxisMajorStrokeThicknessPropertyName, oldValue, XAxisMajorStrokeThickness);
				}
			}
		}

		[TreatAsDP]
		[WidgetDefaultNumber(1d)]
		public double YAxisMajorStrokeThickness
		{
			get { return _YAxisMajorStrokeThickness; }
			set
			{
				double oldValue = YAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					_YAxisMajorStrokeThickness = value;
					OnPropertyUpdated(YAxisMajorStrokeThicknessPropertyName, oldValue, YAxisMajorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Starts at 0 and is not among the values InitializeAxes copies. The axis keeps its own
		/// minor stroke thickness until this property changes.
		/// </summary>
		[TreatAsDP]
		public double XAxisMinorStrokeThickness
		{
			get { return _XAxisMinorStrokeThickness; }
			set
			{
				double oldValue = XAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					_XAxisMinorStrokeThickness = value;
					OnPropertyUpdated(XAxisMinorStrokeThicknessPropertyName, oldValue, XAxisMinorStrokeThickness);
				}
			}
		}

		[TreatAsDP]
		public double YAxisMinorStrokeThickness
		{
			get { return _YAxisMinorStrokeThickness; }
			set
			{
				double oldValue = YAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					_YAxisMinorStrokeThickness = value;
					OnPropertyUpdated(YAxisMinorStrokeThicknessPropertyName, oldValue, YAxisMinorStrokeThickness);
				}
			}
		}

		/// <summary>
		/// Strip brushes are compared by reference, like the other brushes. A change is written to
		/// the axis Strip member.
		/// </summary>
		public Brush XAxisStrip
		{
			get { return _XAxisStrip; }
			set
			{
				Brush oldValue = XAxisStrip;
				if (value != oldValue)
				{
					_XAxisStrip = value;
					OnPropertyUpdated(XAxisStripPropertyName, oldValue, XAxisStrip);
				}
			}
		}

		public Brush YAxisStrip
		{
			get { return _YAxisStrip; }
			set
			{
				Brush oldValue = YAxisStrip;
				if (value != oldValue)
				{
					_YAxisStrip = value;
					OnPropertyUpdated(YAxisStripPropertyName, oldValue, YAxisStrip);
				}
			}
		}

		/// <summary>
		/// Sets the axis line brush through OnXAxis when the reference changes. Until then, the
		/// axis keeps its own Stroke.
		/// </summary>
		public Brush XAxisStroke
		{
			get { return _XAxisStroke; }
			set
			{
				Brush oldValue = XAxisStroke;
				if (value != oldValue)
				{
					_XAxisStroke = value;
					OnPropertyUpdated(XAxisStrokePropertyName, oldValue, XAxisStroke);
				}
			}
		}

		public Brush YAxisStroke
		{
			get { return _YAxisStroke; }
			set
			{
				Brush oldValue = YAxisStroke;
				if (value != oldValue)
				{
					_YAxisStroke = value;
					OnPropertyUpdated(YAxisStrokePropertyName, oldValue, YAxisStroke);
				}
			}
		}

		/// <summary>
		/// The axis line thickness starts at 0 here but is only written on change. Setting 0 while
		/// the field holds 0 therefore never reaches the axis.
		/// </summary>
		[TreatAsDP]
		public double XAxisStrokeThickness
		{
			get { return _XAxisStrokeThickness; }
			set
			{
				double oldValue = XAxisStrokeThickness;
				if (value != oldValue)
				{
					_XAxisStrokeThickness = value;
					OnPropertyUpdated(XAxisStrokeThicknessPropertyName, oldValue, XAxisStrokeThickness);
				}
			}
		}

		[TreatAsDP]
		public double YAxisStrokeThickness
		{
			get { return _YAxisStrokeThickness; }
			set
			{
				double oldValue = YAxisStrokeThickness;
				if (value != oldValue)
				{
					_YAxisStrokeThickness = value;
					OnPropertyUpdated(YAxisStrokeThicknessPropertyName, oldValue, YAxisStrokeThickness);
				}
			}
		}

		/// <summary>
		/// The default 5 matches the field initializer. Setting 5 while the field holds 5 raises
		/// nothing, so the axis receives 5 only after the value has been changed away and back.
		/// </summary>
		[WidgetDefaultNumber(5d)]
		[TreatAsDP]
		public double XAxisTickLength
		{
			get { return _XAxisTickLength; }
			set
			{
				double oldValue = XAxisTickLength;
				if (value != oldValue)
				{
					_XAxisTickLength = value;
					OnPropertyUpdated(XAxisTickLengthPropertyName, oldValue, XAxisTickLength);
				}
			}
		}

		/// <summary>
		/// Unlike the x axis, the y tick length starts at 0. The same rule applies: only a
		/// different value is pushed to the axis.
		/// </summary>
		[WidgetDefaultNumber(0d)]
		[TreatAsDP]
		public double YAxisTickLength
		{
			get { return _YAxisTickLength; }
			set
			{
				double oldValue = YAxisTickLength;
				if (value != oldValue)
				{
					_YAxisTickLength = value;
					OnPropertyUpdated(YAxisTickLengthPropertyName, oldValue, YAxisTickLength);
				}
			}
		}

		/// <summary>
		/// The tick brush is compared by reference and copied to the axis TickStroke member when it
		/// changes.
		/// </summary>
		public Brush XAxisTickStroke
		{
			get { return _XAxisTickStroke; }
			set
			{
				Brush oldValue = XAxisTickStroke;
				if (value != oldValue)
				{
					_XAxisTickStroke = value;
					OnPropertyUpdated(XAxisTickStrokePropertyName, oldValue, XAxisTickStroke);
				}
			}
		}

		public Brush YAxisTickStroke
		{
			get { return _YAxisTickStroke; }
			set
			{
				Brush oldValue = YAxisTickStroke;
				if (value != oldValue)
				{
					_YAxisTickStroke = value;
					OnPropertyUpdated(YAxisTickStrokePropertyName, oldValue, YAxisTickStroke);
				}
			}
		}

		/// <summary>
		/// The attribute default of 2 matches the initializer. As with the tick length, the value
		/// reaches the axis only when a different one is assigned.
		/// </summary>
		[TreatAsDP]
		[WidgetDefaultNumber(2d)]
		public double XAxisTickStrokeThickness
		{
			get { return _XAxisTickStrokeThickness; }
			set
			{
				double oldValue = XAxisTickStrokeThickness;
				if (value != oldValue)
				{
					_XAxisTickStrokeThickness = value;
					OnPropertyUpdated(XAxisTickStrokeThicknessPropertyName, oldValue, XAxisTickStrokeThickness);
				}
			}
		}

		[TreatAsDP]
		[WidgetDefaultNumber(2d)]
		public double YAxisTickStrokeThickness
		{
			get { return _YAxisTickStrokeThickness; }
			set
			{
				double oldValue = YAxisTickStrokeThickness;
				if (value != oldValue)
				{
					_YAxisTickStrokeThickness = value;
					OnPropertyUpdated(YAxisTickStrokeThicknessPropertyName, oldValue, YAxisTickStrokeThickness);
				}
			}
		}

		/// <summary>
		/// String == compares content, so assigning an equal string, even a different instance,
		/// raises no update. Null and any non-null string count as different.
		/// </summary>
		public string XAxisTitle
		{
			get { return _XAxisTitle; }
			set
			{
				string oldValue = XAxisTitle;
				if (value != oldValue)
				{
					_XAxisTitle = value;
					OnPropertyUpdated(XAxisTitlePropertyName, oldValue, XAxisTitle);
				}
			}
		}

		public string YAxisTitle
		{
			get { return _YAxisTitle; }
			set
			{
				string oldValue = YAxisTitle;
				if (value != oldValue)
				{
					_YAxisTitle = value;
					OnPropertyUpdated(YAxisTitlePropertyName, oldValue, YAxisTitle);
				}
			}
		}

		/// <summary>
		/// Minor gridline brushes follow the same reference comparison as the major ones and go to
		/// the axis MinorStroke member.
		/// </summary>
		public Brush XAxisMinorStroke
		{
			get { return _XAxisMinorStroke; }
			set
			{
				Brush oldValue = XAxisMinorStroke;
				if (value != oldValue)
				{
					_XAxisMinorStroke = value;
					OnPropertyUpdated(XAxisMinorStrokePropertyName, oldValue, XAxisMinorStroke);
				}
			}
		}

		public Brush YAxisMinorStroke
		{
			get { return _YAxisMinorStroke; }
			set
			{
				Brush oldValue = YAxisMinorStroke;
				if (value != oldValue)
				{
					_YAxisMinorStroke = value;
					OnPropertyUpdated(YAxisMinorStrokePropertyName, oldValue, YAxisMinorStroke);
				}
			}
		}

		/// <summary>
		/// The label angle is copied by InitializeAxes and pushed again on each change. It
		/// therefore reaches the label settings whether it is set before or after axis setup, as
		/// long as the hooks have axes to act on.
		/// </summary>
		public double XAxisLabelAngle
		{
			get { return _XAxisLabelAngle; }
			set
			{
				double oldValue = XAxisLabelAngle;
				if (value != oldValue)
				{
					_XAxisLabelAngle = value;
					OnPropertyUpdated(XAxisLabelAnglePropertyName, oldValue, XAxisLabelAngle);
				}
			}
		}

		public double YAxisLabelAngle
		{
			get { return _YAxisLabelAngle; }
			set
			{
				double oldValue = YAxisLabelAngle;
				if (value != oldValue)
				{
					_YAxisLabelAngle = value;
					OnPropertyUpdated(YAxisLabelAnglePropertyName, oldValue, YAxisLabelAngle);
				}
			}
		}

		/// <summary>
		/// A change here always writes the label settings extent. InitializeAxes writes it only
		/// when the settings differ.
		/// </summary>
		[TreatAsDP]
		public double XAxisExtent
		{
			get { return _XAxisExtent; }
			set
			{
				double oldValue = XAxisExtent;
				if (value != oldValue)
				{
					_XAxisExtent = value;
					OnPropertyUpdated(XAxisExtentPropertyName, oldValue, XAxisExtent);
				}
			}
		}

		[TreatAsDP]
		public double YAxisExtent
		{
			get { return _YAxisExtent; }
			set
			{
				double oldValue = YAxisExtent;
				if (value != oldValue)
				{
					_YAxisExtent = value;
					OnPropertyUpdated(YAxisExtentPropertyName, oldValue, YAxisExtent);
				}
			}
		}

		/// <summary>
		/// The title angle is not copied during axis initialization in this class. It reaches
		/// TitleSettings only when this value changes.
		/// </summary>
		public double XAxisTitleAngle
		{
			get { return _XAxisTitleAngle; }
			set
			{
				double oldValue = XAxisTitleAngle;
				if (value != oldValue)
				{
					_XAxisTitleAngle = value;
					OnPropertyUpdated(XAxisTitleAnglePropertyName, oldValue, XAxisTitleAngle);
				}
			}
		}

		public double YAxisTitleAngle
		{
			get { return _YAxisTitleAngle; }
			set
			{
				double oldValue = YAxisTitleAngle;
				if (value != oldValue)
				{
					_YAxisTitleAngle = value;
					OnPropertyUpdated(YAxisTitleAnglePropertyName, oldValue, YAxisTitleAngle);
				}
			}
		}

		/// <summary>
		/// A bool comparison, so toggling the value always raises exactly one update per actual
		/// change.
		/// </summary>
		public bool XAxisInverted
		{
			get { return _XAxisInverted; }
			set
			{
				bool oldValue = XAxisInverted;
				if (value != oldValue)
				{
					_XAxisInverted = value;
					OnPropertyUpdated(XAxisInvertedPropertyName, oldValue, XAxisInverted);
				}
			}
		}

		public bool YAxisInverted
		{
			get { return _YAxisInverted; }
			set
			{
				bool oldValue = YAxisInverted;
				if (value != oldValue)
				{
					_YAxisInverted = value;
					OnPropertyUpdated(YAxisInvertedPropertyName, oldValue, YAxisInverted);
				}
			}
		}

		/// <summary>
		/// The attribute states "center", which matches the field initializer
		/// HorizontalAlignment.Center.
		/// </summary>
		[WidgetDefaultString("center")]
		public HorizontalAlignment XAxisTitleAlignment
		{
			get { return _XAxisTitleAlignment; }
			set
			{
				HorizontalAlignment oldValue = XAxisTitleAlignment;
				if (value != oldValue)
				{
					_XAxisTitleAlignment = value;
					OnPropertyUpdated(XAxisTitleAlignmentPropertyName, oldValue, XAxisTitleAlignment);
				}
			}
		}

		/// <summary>
		/// This is a VerticalAlignment even though the name matches the x property. The switch
		/// writes it to the title's VerticalAlignment.
		/// </summary>
		[WidgetDefaultString("center")]
		public VerticalAlignment YAxisTitleAlignment
		{
			get { return _YAxisTitleAlignment; }
			set
			{
				VerticalAlignment oldValue = YAxisTitleAlignment;
				if (value != oldValue)
				{
					_YAxisTitleAlignment = value;
					OnPropertyUpdated(YAxisTitleAlignmentPropertyName, oldValue, YAxisTitleAlignment);
				}
			}
		}

		/// <summary>
		/// Copied into label settings both by InitializeAxes and on every change.
		/// </summary>
		[WidgetDefaultString("center")]
		public HorizontalAlignment XAxisLabelHorizontalAlignment
		{
			get { return _XAxisLabelHorizontalAlignment; }
			set
			{
				HorizontalAlignment oldValue = XAxisLabelHorizontalAlignment;
				if (value != oldValue)
				{
					_XAxisLabelHorizontalAlignment = value;
					OnPropertyUpdated(XAxisLabelHorizontalAlignmentPropertyName, oldValue, XAxisLabelHorizontalAlignment);
				}
			}
		}

		/// <summary>
		/// The "right" default matches the field initializer HorizontalAlignment.Right.
		/// </summary>
		[WidgetDefaultString("right")]
		public HorizontalAlignment YAxisLabelHorizontalAlignment
		{
			get { return _YAxisLabelHorizontalAlignment; }
			set
			{
				HorizontalAlignment oldValue = YAxisLabelHorizontalAlignment;
				if (value != oldValue)
				{
					_YAxisLabelHorizontalAlignment = value;
					OnPropertyUpdated(YAxisLabelHorizontalAlignmentPropertyName, oldValue, YAxisLabelHorizontalAlignment);
				}
			}
		}

		/// <summary>
		/// The "top" default agrees with the field's uninitialized value, VerticalAlignment.Top.
		/// </summary>
		[WidgetDefaultString("top")]
		public VerticalAlignment XAxisLabelVerticalAlignment
		{
			get { return _XAxisLabelVerticalAlignment; }
			set
			{
				VerticalAlignment oldValue = XAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					_XAxisLabelVerticalAlignment = value;
					OnPropertyUpdated(XAxisLabelVerticalAlignmentPropertyName, oldValue, XAxisLabelVerticalAlignment);
				}
			}
		}

		/// <summary>
		/// The "center" default matches the field initializer VerticalAlignment.Center.
		/// </summary>
		[WidgetDefaultString("center")]
		public VerticalAlignment YAxisLabelVerticalAlignment
		{
			get { return _YAxisLabelVerticalAlignment; }
			set
			{
				VerticalAlignment oldValue = YAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					_YAxisLabelVerticalAlignment = value;
					OnPropertyUpdated(YAxisLabelVerticalAlignmentPropertyName, oldValue, YAxisLabelVerticalAlignment);
				}
			}
		}

		/// <summary>
		/// Enum values compare by value, so assigning Visible while the field already holds Visible
		/// raises nothing.
		/// </summary>
		public Visibility XAxisLabelVisibility
		{
			get { return _XAxisLabelVisibility; }
			set
			{
				Visibility oldValue = XAxisLabelVisibility;
				if (value != oldValue)
				{
					_XAxisLabelVisibility = value;
					OnPropertyUpdated(XAxisLabelVisibilityPropertyName, oldValue, XAxisLabelVisibility);
				}
			}
		}

		public Visibility YAxisLabelVisibility
		{
			get { return _YAxisLabelVisibility; }
			set
			{
				Visibility oldValue = YAxisLabelVisibility;
				if (value != oldValue)
				{
					_YAxisLabelVisibility = value;
					OnPropertyUpdated(YAxisLabelVisibilityPropertyName, oldValue, YAxisLabelVisibility);
				}
			}
		}

		/// <summary>
		/// Adds only a log entry after the base step.
		/// </summary>
		protected override void InitializeChartOverridePlatform()
		{
			base.InitializeChartOverridePlatform();
			Log("XYChart", "InitializeChartOverridePlatform");
		}

		/// <summary>
		/// Adds only a log entry, with the series, after the base step.
		/// </summary>
		protected override void InitializeSeriesOverridePlatform(Series series, int index)
		{
			base.InitializeSeriesOverridePlatform(series, index);
			Log("XYChart", "InitializeSeriesOverridePlatform", series);
		}

		/// <summary>
		/// Copies every stored label text setting onto both axes' label settings: font family,
		/// stretch, style, weight, foreground, margin, opacity, padding, decorations, wrapping and
		/// size. Title text settings are not copied in this method.
		/// </summary>
		protected override void InitializeAxesOverridePlatform()
		{
			base.InitializeAxesOverridePlatform();
			Log("XYChart", "InitializeAxesOverridePlatform");
			// As in InitializeAxes, each lambda reads the property when the hook runs it, so it
			// copies the value current at that moment.
			OnXAxisLabel((settings) => settings.FontFamily = XAxisLabelFontFamily);
			OnYAxisLabel((settings) => settings.FontFamily = YAxisLabelFontFamily);
			OnXAxisLabel((settings) => settings.FontStretch = XAxisLabelFontStretch);
			OnYAxisLabel((settings) => settings.FontStretch = YAxisLabelFontStretch);
			OnXAxisLabel((settings) => settings.FontStyle = XAxisLabelFontStyle);
			OnYAxisLabel((settings) => settings.FontStyle = YAxisLabelFontStyle);
			OnXAxisLabel((settings) => settings.FontWeight = XAxisLabelFontWeight);
			OnYAxisLabel((settings) => settings.FontWeight = YAxisLabelFontWeight);
			OnXAxisLabel((settings) => settings.Foreground = XAxisLabelForeground);
			OnYAxisLabel((settings) => settings.Foreground = YAxisLabelForeground);
			// If ApplyLabelSetting has just created the settings, this line replaces the per-side
			// axis default margin with XAxisLabelMargin. Left untouched, that margin is 0 on every
			// side.
			OnXAxisLabel((settings) => settings.Margin = XAxisLabelMargin);
			OnYAxisLabel((settings) => settings.Margin = YAxisLabelMargin);
			OnXAxisLabel((settings) => settings.Opacity = XAxisLabelOpacity);
			OnYAxisLabel((settings) => settings.Opacity = YAxisLabelOpacity);
			OnXAxisLabel((settings) => settings.Padding = XAxisLabelPadding);
			OnYAxisLabel((settings) => settings.Padding = YAxisLabelPadding);
			OnXAxisLabel((settings) => settings.TextDecorations = XAxisLabelTextDecorations);
			OnYAxisLabel((settings) => settings.TextDecorations = YAxisLabelTextDecorations);
			OnXAxisLabel((settings) => settings.TextWrapping = XAxisLabelTextWrapping);
			OnYAxisLabel((settings) => settings.TextWrapping = YAxisLabelTextWrapping);
			// Font size is copied as stored, including its starting value of 0.
			OnXAxisLabel((settings) => settings.FontSize = XAxisLabelFontSize);
			OnYAxisLabel((settings) => settings.FontSize = YAxisLabelFontSize);
		}

		/// <summary>
		/// Adds nothing to the base implementation; the overrides up to PropertyUpdatedOverride
		/// behave the same way.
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
		/// Handles the protected name constants. These cover font, foreground, margin, opacity and
		/// size changes for labels and titles, plus label padding, decorations and wrapping. Base
		/// handling runs first, and each matched name causes one hook call on the matching axis.
		/// </summary>
		protected override void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
			// The property is read again in each case, as in OnPropertyUpdated, instead of using
			// newValue.
			switch (propertyName)
			{
				case XAxisLabelFontFamilyPropertyName:
					OnXAxisLabel((settings) => settings.FontFamily = XAxisLabelFontFamily);
					break;
				case YAxisLabelFontFamilyPropertyName:
					OnYAxisLabel((settings) => settings.FontFamily = YAxisLabelFontFamily);
					break;
				case XAxisLabelFontStretchPropertyName:
					OnXAxisLabel((settings) => settings.FontStretch = XAxisLabelFontStretch);
					break;
				case YAxisLabelFontStretchPropertyName:
					OnYAxisLabel((settings) => settings.FontStretch = YAxisLabelFontStretch);
					break;
				case XAxisLabelFontStylePropertyName:
					OnXAxisLabel((settings) => settings.FontStyle = XAxisLabelFontStyle);
					break;
				case YAxisLabelFontStylePropertyName:
					OnYAxisLabel((settings) => settings.FontStyle = YAxisLabelFontStyle);
					break;
				case XAxisLabelFontWeightPropertyName:
					OnXAxisLabel((settings) => settings.FontWeight = XAxisLabelFontWeight);
					break;
				case YAxisLabelFontWeightPropertyName:
					OnYAxisLabel((settings) => settings.FontWeight = YAxisLabelFontWeight);
					break;
				case XAxisLabelForegroundPropertyName:
					OnXAxisLabel((settings) => settings.Foreground = XAxisLabelForeground);
					break;
				case YAxisLabelForegroundPropertyName:
					OnYAxisLabel((settings) => settings.Foreground = YAxisLabelForeground);
					break;
				case XAxisLabelMarginPropertyName:
					OnXAxisLabel((settings) => settings.Margin = XAxisLabelMargin);
					break;
				case YAxisLabelMarginPropertyName:
					OnYAxisLabel((settings) => settings.Margin = YAxisLabelMargin);
					break;
				case XAxisLabelOpacityPropertyName:
					OnXAxisLabel((settings) => settings.Opacity = XAxisLabelOpacity);
					break;
				case YAxisLabelOpacityPropertyName:
					OnYAxisLabel((settings) => settings.Opacity = YAxisLabelOpacity);
					break;
				case XAxisLabelPaddingPropertyName:
					OnXAxisLabel((settings) => settings.Padding = XAxisLabelPadding);
					break;
				case YAxisLabelPaddingPropertyName:
					OnYAxisLabel((settings) => settings.Padding = YAxisLabelPadding);
					break;
				case XAxisLabelTextDecorationsPropertyName:
					OnXAxisLabel((settings) => settings.TextDecorations = XAxisLabelTextDecorations);
					break;
				case YAxisLabelTextDecorationsPropertyName:
					OnYAxisLabel((settings) => settings.TextDecorations = YAxisLabelTextDecorations);
					break;
				case XAxisLabelTextWrappingPropertyName:
					OnXAxisLabel((settings) => settings.TextWrapping = XAxisLabelTextWrapping);
					break;
				case YAxisLabelTextWrappingPropertyName:
					OnYAxisLabel((settings) => settings.TextWrapping = YAxisLabelTextWrapping);
					break;
				case XAxisLabelFontSizePropertyName:
					OnXAxisLabel((settings) => settings.FontSize = XAxisLabelFontSize);
					break;
				case YAxisLabelFontSizePropertyName:
					OnYAxisLabel((settings) => settings.FontSize = YAxisLabelFontSize);
					break;
				// Title text changes are applied only through these cases. No initialization step
				// in this class copies title font, foreground, margin, opacity or size.
				case XAxisTitleFontFamilyPropertyName:
					OnXAxisTitle((settings) => settings.FontFamily = XAxisTitleFontFamily);
					break;
				case YAxisTitleFontFamilyPropertyName:
					OnYAxisTitle((settings) => settings.FontFamily = YAxisTitleFontFamily);
					break;
				case XAxisTitleFontStretchPropertyName:
					OnXAxisTitle((settings) => settings.FontStretch = XAxisTitleFontStretch);
					break;
				case YAxisTitleFontStretchPropertyName:
					OnYAxisTitle((settings) => settings.FontStretch = YAxisTitleFontStretch);
					break;
				case XAxisTitleFontStylePropertyName:
					OnXAxisTitle((settings) => settings.FontStyle = XAxisTitleFontStyle);
					break;
				case YAxisTitleFontStylePropertyName:
					OnYAxisTitle((settings) => settings.FontStyle = YAxisTitleFontStyle);
					break;
				case XAxisTitleFontWeightPropertyName:
					OnXAxisTitle((settings) => settings.FontWeight = XAxisTitleFontWeight);
					break;
				case YAxisTitleFontWeightPropertyName:
					OnYAxisTitle((settings) => settings.FontWeight = YAxisTitleFontWeight);
					break;
				case XAxisTitleForegroundPropertyName:
					OnXAxisTitle((settings) => settings.Foreground = XAxisTitleForeground);
					break;
				case YAxisTitleForegroundPropertyName:
					OnYAxisTitle((settings) => settings.Foreground = YAxisTitleForeground);
					break;
				case XAxisTitleMarginPropertyName:
					OnXAxisTitle((settings) => settings.Margin = XAxisTitleMargin);
					break;
				case YAxisTitleMarginPropertyName:
					OnYAxisTitle((settings) => settings.Margin = YAxisTitleMargin);
					break;
				case XAxisTitleOpacityPropertyName:
					OnXAxisTitle((settings) => settings.Opacity = XAxisTitleOpacity);
					break;
				case YAxisTitleOpacityPropertyName:
					OnYAxisTitle((settings) => settings.Opacity = YAxisTitleOpacity);
					break;
				case XAxisTitleFontSizePropertyName:
					OnXAxisTitle((settings) => settings.FontSize = XAxisTitleFontSize);
					break;
				case YAxisTitleFontSizePropertyName:
					OnYAxisTitle((settings) => settings.FontSize = YAxisTitleFontSize);
					break;
			}
		}

		/// <summary>
		/// Both sides are cast to object, so the test is a reference comparison. A new FontFamily
		/// built with the same name still counts as a change.
		/// </summary>
		public FontFamily XAxisLabelFontFamily
		{
			get { return _XAxisLabelFontFamily; }
			set
			{
				FontFamily oldValue = XAxisLabelFontFamily;
				if ((object)value != (object)oldValue)
				{
					_XAxisLabelFontFamily = value;
					OnPropertyUpdated(XAxisLabelFontFamilyPropertyName, oldValue, XAxisLabelFontFamily);
				}
			}
		}

		public FontFamily YAxisLabelFontFamily
		{
			get { return _YAxisLabelFontFamily; }
			set
			{
				FontFamily oldValue = YAxisLabelFontFamily;
				if ((object)value != (object)oldValue)
				{
					_YAxisLabelFontFamily = value;
					OnPropertyUpdated(YAxisLabelFontFamilyPropertyName, oldValue, YAxisLabelFontFamily);
				}
			}
		}

		/// <summary>
		/// FontStretch, FontStyle and FontWeight are structs with value equality. Assigning an
		/// equal value, for example the same weight again, raises nothing.
		/// </summary>
		public FontStretch XAxisLabelFontStretch
		{
			get { return _XAxisLabelFontStretch; }
			set
			{
				FontStretch oldValue = XAxisLabelFontStretch;
				if (value != oldValue)
				{
					_XAxisLabelFontStretch = value;
					OnPropertyUpdated(XAxisLabelFontStretchPropertyName, oldValue, XAxisLabelFontStretch);
				}
			}
		}

		public FontStretch YAxisLabelFontStretch
		{
			get { return _YAxisLabelFontStretch; }
			set
			{
				FontStretch oldValue = YAxisLabelFontStretch;
				if (value != oldValue)
				{
					_YAxisLabelFontStretch = value;
					OnPropertyUpdated(YAxisLabelFontStretchPropertyName, oldValue, YAxisLabelFontStretch);
				}
			}
		}

		public FontStyle XAxisLabelFontStyle
		{
			get { return _XAxisLabelFontStyle; }
			set
			{
				FontStyle oldValue = XAxisLabelFontStyle;
				if (value != oldValue)
				{
					_XAxisLabelFontStyle = value;
					OnPropertyUpdated(XAxisLabelFontStylePropertyName, oldValue, XAxisLabelFontStyle);
				}
			}
		}

		public FontStyle YAxisLabelFontStyle
		{
			get { return _YAxisLabelFontStyle; }
			set
			{
				FontStyle oldValue = YAxisLabelFontStyle;
				if (value != oldValue)
				{
					_YAxisLabelFontStyle = value;
					OnPropertyUpdated(YAxisLabelFontStylePropertyName, oldValue, YAxisLabelFontStyle);
				}
			}
		}

		public FontWeight XAxisLabelFontWeight
		{
			get { return _XAxisLabelFontWeight; }
			set
			{
				FontWeight oldValue = XAxisLabelFontWeight;
				if (value != oldValue)
				{
					_XAxisLabelFontWeight = value;
					OnPropertyUpdated(XAxisLabelFontWeightPropertyName, oldValue, XAxisLabelFontWeight);
				}
			}
		}

		public FontWeight YAxisLabelFontWeight
		{
			get { return _YAxisLabelFontWeight; }
			set
			{
				FontWeight oldValue = YAxisLabelFontWeight;
				if (value != oldValue)
				{
					_YAxisLabelFontWeight = value;
					OnPropertyUpdated(YAxisLabelFontWeightPropertyName, oldValue, YAxisLabelFontWeight);
				}
			}
		}

		/// <summary>
		/// Label foregrounds are compared by reference. Changing the stored brush's color in place
		/// raises no update.
		/// </summary>
		public Brush XAxisLabelForeground
		{
			get { return _XAxisLabelForeground; }
			set
			{
				Brush oldValue = XAxisLabelForeground;
				if (value != oldValue)
				{
					_XAxisLabelForeground = value;
					OnPropertyUpdated(XAxisLabelForegroundPropertyName, oldValue, XAxisLabelForeground);
				}
			}
		}

		public Brush YAxisLabelForeground
		{
			get { return _YAxisLabelForeground; }
			set
			{
				Brush oldValue = YAxisLabelForeground;
				if (value != oldValue)
				{
					_YAxisLabelForeground = value;
					OnPropertyUpdated(YAxisLabelForegroundPropertyName, oldValue, YAxisLabelForeground);
				}
			}
		}

		/// <summary>
		/// Thickness compares all four sides by value. Assigning new Thickness(2) twice raises one
		/// update only.
		/// </summary>
		public Thickness XAxisLabelMargin
		{
			get { return _XAxisLabelMargin; }
			set
			{
				Thickness oldValue = XAxisLabelMargin;
				if (value != oldValue)
				{
					_XAxisLabelMargin = value;
					OnPropertyUpdated(XAxisLabelMarginPropertyName, oldValue, XAxisLabelMargin);
				}
			}
		}

		public Thickness YAxisLabelMargin
		{
			get { return _YAxisLabelMargin; }
			set
			{
				Thickness oldValue = YAxisLabelMargin;
				if (value != oldValue)
				{
					_YAxisLabelMargin = value;
					OnPropertyUpdated(YAxisLabelMarginPropertyName, oldValue, YAxisLabelMargin);
				}
			}
		}

		/// <summary>
		/// Starts at 1. A different value is copied to the label settings Opacity as given.
		/// </summary>
		public double XAxisLabelOpacity
		{
			get { return _XAxisLabelOpacity; }
			set
			{
				double oldValue = XAxisLabelOpacity;
				if (value != oldValue)
				{
					_XAxisLabelOpacity = value;
					OnPropertyUpdated(XAxisLabelOpacityPropertyName, oldValue, XAxisLabelOpacity);
				}
			}
		}

		public double YAxisLabelOpacity
		{
			get { return _YAxisLabelOpacity; }
			set
			{
				double oldValue = YAxisLabelOpacity;
				if (value != oldValue)
				{
					_YAxisLabelOpacity = value;
					OnPropertyUpdated(YAxisLabelOpacityPropertyName, oldValue, YAxisLabelOpacity);
				}
			}
		}

		/// <summary>
		/// Padding uses the same four-sided value comparison as the margin.
		/// </summary>
		public Thickness XAxisLabelPadding
		{
			get { return _XAxisLabelPadding; }
			set
			{
				Thickness oldValue = XAxisLabelPadding;
				if (value != oldValue)
				{
					_XAxisLabelPadding = value;
					OnPropertyUpdated(XAxisLabelPaddingPropertyName, oldValue, XAxisLabelPadding);
				}
			}
		}

		public Thickness YAxisLabelPadding
		{
			get { return _YAxisLabelPadding; }
			set
			{
				Thickness oldValue = YAxisLabelPadding;
				if (value != oldValue)
				{
					_YAxisLabelPadding = value;
					OnPropertyUpdated(YAxisLabelPaddingPropertyName, oldValue, YAxisLabelPadding);
				}
			}
		}

		/// <summary>
		/// TextDecorationCollection is compared by reference. Adding to or removing from the stored
		/// collection raises no update.
		/// </summary>
		public TextDecorationCollection XAxisLabelTextDecorations
		{
			get { return _XAxisLabelTextDecorations; }
			set
			{
				TextDecorationCollection oldValue = XAxisLabelTextDecorations;
				if (value != oldValue)
				{
					_XAxisLabelTextDecorations = value;
					OnPropertyUpdated(XAxisLabelTextDecorationsPropertyName, oldValue, XAxisLabelTextDecorations);
				}
			}
		}

		public TextDecorationCollection YAxisLabelTextDecorations
		{
			get { return _YAxisLabelTextDecorations; }
			set
			{
				TextDecorationCollection oldValue = YAxisLabelTextDecorations;
				if (value != oldValue)
				{
					_YAxisLabelTextDecorations = value;
					OnPropertyUpdated(YAxisLabelTextDecorationsPropertyName, oldValue, YAxisLabelTextDecorations);
				}
			}
		}

		/// <summary>
		/// An enum value comparison; the field starts at the TextWrapping member whose value is 0.
		/// </summary>
		public TextWrapping XAxisLabelTextWrapping
		{
			get { return _XAxisLabelTextWrapping; }
			set
			{
				TextWrapping oldValue = XAxisLabelTextWrapping;
				if (value != oldValue)
				{
					_XAxisLabelTextWrapping = value;
					OnPropertyUpdated(XAxisLabelTextWrappingPropertyName, oldValue, XAxisLabelTextWrapping);
				}
			}
		}

		public TextWrapping YAxisLabelTextWrapping
		{
			get { return _YAxisLabelTextWrapping; }
			set
			{
				TextWrapping oldValue = YAxisLabelTextWrapping;
				if (value != oldValue)
				{
					_YAxisLabelTextWrapping = value;
					OnPropertyUpdated(YAxisLabelTextWrappingPropertyName, oldValue, YAxisLabelTextWrapping);
				}
			}
		}

		/// <summary>
		/// Any different double, including NaN on every assignment, raises an update that writes
		/// FontSize on the x label settings.
		/// </summary>
		public double XAxisLabelFontSize
		{
			get { return _XAxisLabelFontSize; }
			set
			{
				double oldValue = XAxisLabelFontSize;
				if (value != oldValue)
				{
					_XAxisLabelFontSize = value;
					OnPropertyUpdated(XAxisLabelFontSizePropertyName, oldValue, XAxisLabelFontSize);
				}
			}
		}

		public double YAxisLabelFontSize
		{
			get { return _YAxisLabelFontSize; }
			set
			{
				double oldValue = YAxisLabelFontSize;
				if (value != oldValue)
				{
					_YAxisLabelFontSize = value;
					OnPropertyUpdated(YAxisLabelFontSizePropertyName, oldValue, YAxisLabelFontSize);
				}
			}
		}

		/// <summary>
		/// Compared by reference through the object casts, like the label font families.
		/// </summary>
		public FontFamily XAxisTitleFontFamily
		{
			get { return _XAxisTitleFontFamily; }
			set
			{
				FontFamily oldValue = XAxisTitleFontFamily;
				if ((object)value != (object)oldValue)
				{
					_XAxisTitleFontFamily = value;
					OnPropertyUpdated(XAxisTitleFontFamilyPropertyName, oldValue, XAxisTitleFontFamily);
				}
			}
		}

		public FontFamily YAxisTitleFontFamily
		{
			get { return _YAxisTitleFontFamily; }
			set
			{
				FontFamily oldValue = YAxisTitleFontFamily;
				if ((object)value != (object)oldValue)
				{
					_YAxisTitleFontFamily = value;
					OnPropertyUpdated(YAxisTitleFontFamilyPropertyName, oldValue, YAxisTitleFontFamily);
				}
			}
		}

		/// <summary>
		/// Struct value comparison, as with the label stretch. A change is written only to the x
		/// axis title settings.
		/// </summary>
		public FontStretch XAxisTitleFontStretch
		{
			get { return _XAxisTitleFontStretch; }
			set
			{
				FontStretch oldValue = XAxisTitleFontStretch;
				if (value != oldValue)
				{
					_XAxisTitleFontStretch = value;
					OnPropertyUpdated(XAxisTitleFontStretchPropertyName, oldValue, XAxisTitleFontStretch);
				}
			}
		}

		public FontStretch YAxisTitleFontStretch
		{
			get { return _YAxisTitleFontStretch; }
			set
			{
				FontStretch oldValue = YAxisTitleFontStretch;
				if (value != oldValue)
				{
					_YAxisTitleFontStretch = value;
					OnPropertyUpdated(YAxisTitleFontStretchPropertyName, oldValue, YAxisTitleFontStretch);
				}
			}
		}

		public FontStyle XAxisTitleFontStyle
		{
			get { return _XAxisTitleFontStyle; }
			set
			{
				FontStyle oldValue = XAxisTitleFontStyle;
				if (value != oldValue)
				{
					_XAxisTitleFontStyle = value;
					OnPropertyUpdated(XAxisTitleFontStylePropertyName, oldValue, XAxisTitleFontStyle);
				}
			}
		}

		public FontStyle YAxisTitleFontStyle
		{
			get { return _YAxisTitleFontStyle; }
			set
			{
				FontStyle oldValue = YAxisTitleFontStyle;
				if (value != oldValue)
				{
					_YAxisTitleFontStyle = value;
					OnPropertyUpdated(YAxisTitleFontStylePropertyName, oldValue, YAxisTitleFontStyle);
				}
			}
		}

		/// <summary>
		/// Value comparison on FontWeight. Assigning the current weight again does nothing.
		/// </summary>
		public FontWeight XAxisTitleFontWeight
		{
			get { return _XAxisTitleFontWeight; }
			set
			{
				FontWeight oldValue = XAxisTitleFontWeight;
				if (value != oldValue)
				{
					_XAxisTitleFontWeight = value;
					OnPropertyUpdated(XAxisTitleFontWeightPropertyName, oldValue, XAxisTitleFontWeight);
				}
			}
		}

		public FontWeight YAxisTitleFontWeight
		{
			get { return _YAxisTitleFontWeight; }
			set
			{
				FontWeight oldValue = YAxisTitleFontWeight;
				if (value != oldValue)
				{
					_YAxisTitleFontWeight = value;
					OnPropertyUpdated(YAxisTitleFontWeightPropertyName, oldValue, YAxisTitleFontWeight);
				}
			}
		}

		/// <summary>
		/// Title foregrounds are compared by reference, like every other brush property here.
		/// </summary>
		public Brush XAxisTitleForeground
		{
			get { return _XAxisTitleForeground; }
			set
			{
				Brush oldValue = XAxisTitleForeground;
				if (value != oldValue)
				{
					_XAxisTitleForeground = value;
					OnPropertyUpdated(XAxisTitleForegroundPropertyName, oldValue, XAxisTitleForeground);
				}
			}
		}

		public Brush YAxisTitleForeground
		{
			get { return _YAxisTitleForeground; }
			set
			{
				Brush oldValue = YAxisTitleForeground;
				if (value != oldValue)
				{
					_YAxisTitleForeground = value;
					OnPropertyUpdated(YAxisTitleForegroundPropertyName, oldValue, YAxisTitleForeground);
				}
			}
		}

		/// <summary>
		/// Starts as a zero Thickness but is written only on change. A title settings object
		/// created by ApplyTitleSetting keeps its axis default margin until then.
		/// </summary>
		public Thickness XAxisTitleMargin
		{
			get { return _XAxisTitleMargin; }
			set
			{
				Thickness oldValue = XAxisTitleMargin;
				if (value != oldValue)
				{
					_XAxisTitleMargin = value;
					OnPropertyUpdated(XAxisTitleMarginPropertyName, oldValue, XAxisTitleMargin);
				}
			}
		}

		public Thickness YAxisTitleMargin
		{
			get { return _YAxisTitleMargin; }
			set
			{
				Thickness oldValue = YAxisTitleMargin;
				if (value != oldValue)
				{
					_YAxisTitleMargin = value;
					OnPropertyUpdated(YAxisTitleMarginPropertyName, oldValue, YAxisTitleMargin);
				}
			}
		}

		/// <summary>
		/// Starts at 1. A different value is copied to the title settings Opacity.
		/// </summary>
		public double XAxisTitleOpacity
		{
			get { return _XAxisTitleOpacity; }
			set
			{
				double oldValue = XAxisTitleOpacity;
				if (value != oldValue)
				{
					_XAxisTitleOpacity = value;
					OnPropertyUpdated(XAxisTitleOpacityPropertyName, oldValue, XAxisTitleOpacity);
				}
			}
		}

		public double YAxisTitleOpacity
		{
			get { return _YAxisTitleOpacity; }
			set
			{
				double oldValue = YAxisTitleOpacity;
				if (value != oldValue)
				{
					_YAxisTitleOpacity = value;
					OnPropertyUpdated(YAxisTitleOpacityPropertyName, oldValue, YAxisTitleOpacity);
				}
			}
		}

		/// <summary>
		/// Starts at 0 and is not copied during axis initialization in this class. The title keeps
		/// its own font size until a different value is assigned.
		/// </summary>
		public double XAxisTitleFontSize
		{
			get { return _XAxisTitleFontSize; }
			set
			{
				double oldValue = XAxisTitleFontSize;
				if (value != oldValue)
				{
					_XAxisTitleFontSize = value;
					OnPropertyUpdated(XAxisTitleFontSizePropertyName, oldValue, XAxisTitleFontSize);
				}
			}
		}

		public double YAxisTitleFontSize
		{
			get { return _YAxisTitleFontSize; }
			set
			{
				double oldValue = YAxisTitleFontSize;
				if (value != oldValue)
				{
					_YAxisTitleFontSize = value;
					OnPropertyUpdated(YAxisTitleFontSizePropertyName, oldValue, YAxisTitleFontSize);
				}
			}
		}
	}
}
