/*
 * Keeps the settings of a simplified chart and pushes them onto an inner XamDataChart, which does
 * the drawing. Each property setter stores its value and calls OnPropertyUpdated. That method
 * raises PropertyChanged, then copies the value either to the chart or to every series, but only
 * once a chart is attached. The items source and the property filters go to a DataSeriesAdapter.
 * When the adapter's DataSeries collection changes, a rebuild is queued: it clears the chart, has
 * derived classes build axes and series for each valid data series, and applies the stored
 * defaults to each series. Assigning DataChart releases the old chart and runs InitializeChart, so
 * values set before a chart exists still reach it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Infragistics;
using Infragistics.Controls.Charts.DataAdapters;
using Infragistics.Controls.Charts.VisualData;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Derived charts supply the external control, the supported series types and rules, and the
	/// logic that creates and resets axes and series. The constructor calls InitializeDataAdapter
	/// and InitializeAxes, which read the abstract members SupportedDataSeries and
	/// SupportedDataRules and call CreateAxes. Those overrides therefore run before the body of any
	/// derived constructor, and only derived field initializers have taken effect by then.
	/// </summary>
	[WpfWidget( "XamDomainChart" )]
	[WidgetElement]
	[XamWidget( "DomainChartView" )]
	[XamWrapperWidget( "XamDomainChart" )]
	[XamWrapper]
	[WidgetDependencyProperty]
	internal abstract class DomainChart : IWidgetInternalObject, INotifyPropertyChanged
	{
		/// <summary>
		/// The public control that wraps this object. QueueWork passes it to the async check and
		/// uses its Dispatcher to post work. The interface getter below falls back to
		/// CreateExternalObject while this is null.
		/// </summary>
		internal XamDomainChart ExternalObject;
		#region Members

		#region Protected Constants

		/// <summary>
		/// These names are passed to OnPropertyUpdated, matched in its switch and in
		/// PropertyUpdatedOverridePlatform, and raised as the PropertyChanged name. Editing a
		/// string therefore changes both the routing and what binding clients see.
		/// </summary>
		protected const string DataChartPropertyName = "DataChart";

		protected const string ItemsSourcePropertyName = "ItemsSource";
        protected const string IncludedPropertiesPropertyName = "IncludedProperties";

		protected const string ExcludedPropertiesPropertyName = "ExcludedProperties";

		protected const string BrushesPropertyName = "Brushes";

		protected const string OutlinesPropertyName = "Outlines";

		protected const string LegendPropertyName = "Legend";

		protected const string IsHorizontalZoomEnabledPropertyName = "IsHorizontalZoomEnabled";

		protected const string IsVerticalZoomEnabledPropertyName = "IsVerticalZoomEnabled";

		protected const string WindowRectPropertyName = "WindowRect";

		protected const string TitlePropertyName = "Title";

		protected const string SubtitlePropertyName = "Subtitle";

		protected const string TitleAlignmentPropertyName = "TitleAlignment";

		protected const string SubtitleAlignmentPropertyName = "SubtitleAlignment";

		protected const string UnknownValuePlottingPropertyName = "UnknownValuePlotting";
		/// <summary>
		/// <see cref="Resolution"/>
		/// </summary>
		protected const string ResolutionPropertyName = "Resolution";

		/// <summary>
		/// <see cref="Thickness"/>
		/// </summary>
		protected const string ThicknessPropertyName = "Thickness";

		protected const string MarkerTypesPropertyName = "MarkerTypes";
		/// <summary>
		/// <see cref="MarkerBrushes"/>
		/// </summary>
		protected const string MarkerBrushesPropertyName = "MarkerBrushes";

		/// <summary>
		/// <see cref="MarkerOutlines"/>
		/// </summary>
		protected const string MarkerOutlinesPropertyName = "MarkerOutlines";

		protected const string MarkerCollisionPropertyName = "MarkerCollision";

		protected const string MarkerMaxCountPropertyName = "MarkerMaxCount";

		protected const string TrendLineBrushesPropertyName = "TrendLineBrushes";

		protected const string TrendLineTypePropertyName = "TrendLineType";

		protected const string TrendLineThicknessPropertyName = "TrendLineThickness";

		protected const string AlignsGridLinesToPixelsPropertyName = "AlignsGridLinesToPixels";

		protected const string TitleForegroundPropertyName = "TitleForeground";

		protected const string ToolTipStylePropertyName = "ToolTipStyle";

		protected const string TransitionInDurationPropertyName = "TransitionInDuration";

		protected const string TransitionInEasingFunctionPropertyName = "TransitionInEasingFunction";

		protected const string TransitionEasingFunctionPropertyName = "TransitionEasingFunction";

		protected const string TransitionDurationPropertyName = "TransitionDuration";

		protected const string TitleFontFamilyPropertyName = "TitleFontFamily";

		protected const string TitleFontSizePropertyName = "TitleFontSize";

		protected const string TitleFontStretchPropertyName = "TitleFontStretch";

		protected const string TitleFontStylePropertyName = "TitleFontStyle";

		protected const string TitleFontWeightPropertyName = "TitleFontWeight";

		protected const string TitleMarginPropertyName = "TitleMargin";

		protected const string SubtitleFontFamilyPropertyName = "SubtitleFontFamily";

		protected const string SubtitleFontSizePropertyName = "SubtitleFontSize";

		protected const string SubtitleFontStretchPropertyName = "SubtitleFontStretch";

		protected const string SubtitleFontStylePropertyName = "SubtitleFontStyle";

		protected const string SubtitleFontWeightPropertyName = "SubtitleFontWeight";

		protected const string SubtitleMarginPropertyName = "SubtitleMargin";

		protected const string SubtitleForegroundPropertyName = "SubtitleForeground";

		protected const string ToolTipsPropertyName = "ToolTips";
		#endregion Protected Constants
		/// <summary>
		/// Stays null until a chart is assigned through DataChart. Every method below that touches
		/// the chart either checks for null first or is reached only after InitializeChart.
		/// </summary>
		private XamDataChart _DataChart;

		private int _seriesID;

		/// <summary>
		/// True from the moment QueueWork schedules a rebuild until RepopulateSeriesFromDataAdapter
		/// starts. While it is set, OnDataSeriesChanged queues nothing more and Flush runs the
		/// rebuild at once.
		/// </summary>
		private bool IsRepopulatingSeries;

		private System.Collections.IEnumerable _ItemsSource;

		/// <summary>
		/// <see cref="IncludedProperties"/>
		/// </summary>
		private string[] _includedProperties;

		/// <summary>
		/// <see cref="ExcludedProperties"/>
		/// </summary>
		private string[] _excludedProperties;

        private Infragistics.BrushCollection _Brushes;

        private Infragistics.BrushCollection _Outlines;

        private Legend _Legend;

		private bool _IsHorizontalZoomEnabled;

		private bool _IsVerticalZoomEnabled;

		/// <summary>
		/// Starts as the rectangle at (0,0) with width and height 1. InitializeChart copies it to
		/// the chart, and later changes are forwarded by OnPropertyUpdated.
		/// </summary>
		private Rect _WindowRect = new Rect(0, 0, 1, 1);

		private string _Title;

		private string _Subtitle;

		private HorizontalAlignment _TitleAlignment = HorizontalAlignment.Center;

		private HorizontalAlignment _SubtitleAlignment = HorizontalAlignment.Center;

		private UnknownValuePlotting _UnknownValuePlotting;
		/// <summary>
		/// <see cref="Resolution"/>
		/// </summary>
		private double _Resolution = 1;

		private double _Thickness = 1;
        private MarkerTypeCollection _MarkerTypes;

		/// <summary>
		/// <see cref="MarkerBrushes"/>
		/// </summary>
        private Infragistics.BrushCollection _MarkerBrushes;

		/// <summary>
		/// <see cref="MarkerOutlines"/>
		/// </summary>
        private Infragistics.BrushCollection _MarkerOutlines;

		private CollisionAvoidanceType _MarkerCollision;

		/// <summary>
		/// Starts at 400. A change reruns ApplyMarkers on every series, so derived ApplyMarkers
		/// code is where the count takes effect.
		/// </summary>
		private int _MarkerMaxCount = 400;

        private Infragistics.BrushCollection _TrendLineBrushes;
        private TrendLineType _TrendLineType;
		/// <summary>
		/// Matches the WidgetDefaultNumber(1.5) on the property. A change reruns ApplyTrendLines on
		/// every series.
		/// </summary>
		private double _TrendLineThickness = 1.5;

		private bool _AlignsGridLinesToPixels;

		#region Platform-specific

		/// <summary>
		/// <see cref="TitleForeground"/>
		/// </summary>
		private Brush _TitleForeground;

		/// <summary>
		/// <see cref="ToolTipStyle"/>
		/// </summary>
		private Style _ToolTipStyle;

		/// <summary>
		/// <see cref="TransitionInDuration"/>
		/// </summary>
		private TimeSpan _TransitionInDuration;

		/// <summary>
		/// <see cref="TransitionInEasingFunction"/>
		/// </summary>
		private EasingFunctionBase _TransitionInEasingFunction;

		/// <summary>
		/// <see cref="TransitionEasingFunction"/>
		/// </summary>
		private EasingFunctionBase _TransitionEasingFunction;

		/// <summary>
		/// <see cref="TransitionDuration"/>
		/// </summary>
		private TimeSpan _TransitionDuration;

		/// <summary>
		/// <see cref="TitleFontFamily"/>
		/// </summary>
		private FontFamily _TitleFontFamily;

		/// <summary>
		/// <see cref="TitleFontSize"/>
		/// </summary>
		private double _TitleFontSize;

		/// <summary>
		/// <see cref="TitleFontStretch"/>
		/// </summary>
		private FontStretch _TitleFontStretch;

		/// <summary>
		/// <see cref="TitleFontStyle"/>
		/// </summary>
		private FontStyle _TitleFontStyle;

		/// <summary>
		/// <see cref="TitleFontWeight"/>
		/// </summary>
		private FontWeight _TitleFontWeight;

		/// <summary>
		/// <see cref="TitleMargin"/>
		/// </summary>
		private Thickness _TitleMargin;

		/// <summary>
		/// <see cref="SubtitleFontFamily"/>
		/// </summary>
		private FontFamily _SubtitleFontFamily;

		/// <summary>
		/// <see cref="SubtitleFontSize"/>
		/// </summary>
		private double _SubtitleFontSize;

		/// <summary>
		/// <see cref="SubtitleFontStretch"/>
		/// </summary>
		private FontStretch _SubtitleFontStretch;

		/// <summary>
		/// <see cref="SubtitleFontStyle"/>
		/// </summary>
		private FontStyle _SubtitleFontStyle;

		/// <summary>
		/// <see cref="SubtitleFontWeight"/>
		/// </summary>
		private FontWeight _SubtitleFontWeight;

		/// <summary>
		/// <see cref="SubtitleMargin"/>
		/// </summary>
		private Thickness _SubtitleMargin;

		/// <summary>
		/// <see cref="SubtitleForeground"/>
		/// </summary>
		private Brush _SubtitleForeground;

		/// <summary>
		/// <see cref="ToolTips"/>
		/// </summary>
		private System.Collections.IList _ToolTips;
		#endregion Platform-specific
		#endregion Members

		#region Constructor
		/// <summary>
		/// Runs before any DataChart is attached, so DataSeries changes raised meanwhile are
		/// dropped by OnDataSeriesChanged. InitializeChart rebuilds from the adapter once a chart
		/// arrives. The axes made here are reset by ResetAxes at the start of every rebuild.
		/// </summary>
		public DomainChart()
		{
			Log( "DomainChart", "DomainChart()" );
			InitializeDataAdapter();
			InitializeAxes();
		}
		#endregion Constructor

		#region Method Overrides
		/// <summary>
		/// Called by the IWidgetInternalObject getter below whenever ExternalObject is still null.
		/// </summary>
		internal abstract XamDomainChart CreateExternalObject();
		#endregion Method Overrides

		object IWidgetInternalObject.ExternalObject
		{
			get
			{
				return this.ExternalObject ?? this.CreateExternalObject();
			}
		}

		#region Properties

		#region Public

		#region DataChart

		/// <summary>
		/// Gets/Sets the XamDataChart to provide the visual rendering via swappable rendering engines.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[WpfSuppressWidgetMember()]
		public XamDataChart DataChart
		{
			get
			{
				return this._DataChart;
			}
			// Assigning a different chart leads OnPropertyUpdated to call ReleaseChart with the
			// previous chart, which is null on first assignment, and then InitializeChart against
			// the new one.
			internal set
			{
				object oldValue = this.DataChart;
				// Reference comparison, so assigning the chart that is already held does not
				// release or reinitialize anything.
				if ( oldValue != value )
				{
					this._DataChart = value;
					this.OnPropertyUpdated( DataChartPropertyName, oldValue, this.DataChart );
				}
			}
		}
		#endregion DataChart

		#region ItemsSource

		/// <summary>
		/// Gets/Sets the IEnumerable object that is the data source for the Chart.
		/// </summary>
		/// <remarks>
		/// Expects the data to be bound to a collection of classes with public properties. 
		/// Properties (supplied by <see cref="IncludedProperties"/> or <see cref="ExcludedProperties"/>) will 
		/// be used to generate visualized data.
		/// </remarks>
		/// <seealso cref="IncludedProperties"/>
		/// <seealso cref="ExcludedProperties"/>
		[TSSuppressWidgetMember()]
		public System.Collections.IEnumerable ItemsSource
		{
			get
			{
				return this._ItemsSource;
			}
			// OnPropertyUpdated hands the new source to DataAdapter. Series are rebuilt later,
			// when the adapter's DataSeries collection raises CollectionChanged.
			set
			{
				System.Collections.IEnumerable oldValue = this.ItemsSource;
				// Reference comparison: assigning the same collection instance again, even after
				// its contents changed, raises nothing and leaves the adapter untouched.
				if ( oldValue != value )
				{
					this._ItemsSource = value;
					this.OnPropertyUpdated( ItemsSourcePropertyName, oldValue, this.ItemsSource );
				}
			}
		}
		#endregion ItemsSource

		#region IncludedProperties

		/// <summary>
		/// Gets/Sets the name of the properties of the <see cref="ItemsSource"/> objects that will be included for visualization.
		/// </summary>
		/// <remarks>
		/// If this value is set manually, only the properties listed in <see cref="IncludedProperties"/> will be visualized.
		/// If this value is not set manually (<see langword="null"/>), then all properties will be automatically visualized, unless they have also been excluded using <see cref="ExcludedProperties"/>.
		/// </remarks>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="ExcludedProperties"/>
		[TypeConverter( typeof( Infragistics.Controls.StringArrayConverter ) )]
		public string[] IncludedProperties
		{
			get
			{
				return this._includedProperties;
			}
			// The field is overwritten before the comparison, and arrays compare by reference. A
			// new array holding the same names, such as a second {"A","B"}, still counts as a
			// change and is passed to DataAdapter again.
			set
			{
				string[] oldValue = this._includedProperties;
				this._includedProperties = value;
				if ( oldValue != this._includedProperties )
				{
					this.OnPropertyUpdated( IncludedPropertiesPropertyName, oldValue, this._includedProperties );
				}
			}
		}
		#endregion IncludedProperties

		#region ExcludedProperties

		/// <summary>
		/// Gets/Sets the name of properties of the <see cref="ItemsSource"/> objects that will be excluded from being visualized.
		/// </summary>
		/// <remarks>
		/// If this value is set manually, all properties except for the ones listed in <see cref="ExcludedProperties"/> will be visualized.
		/// If this value is not set manually (<see langword="null"/>), then all properties will be automatically visualized.
		/// </remarks>
		/// <seealso cref="ItemsSource"/>
		/// <seealso cref="IncludedProperties"/>
		[TypeConverter( typeof( Infragistics.Controls.StringArrayConverter ) )]
		public string[] ExcludedProperties
		{
			get
			{
				return this._excludedProperties;
			}
			// Same pattern as IncludedProperties: a new array instance always counts as a change,
			// even when its names match the old ones.
			set
			{
				string[] oldValue = this._excludedProperties;
				this._excludedProperties = value;
				if ( oldValue != this._excludedProperties )
				{
					this.OnPropertyUpdated( ExcludedPropertiesPropertyName, oldValue, this._excludedProperties );
				}
			}
		}
		#endregion ExcludedProperties

		#region Brushes

		/// <summary>
		/// Gets/Sets the collection that provides a series to brush mapping when the brush is not explicityl specified in the ItemsSource.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		public Infragistics.BrushCollection Brushes
		{
			get
			{
				return this._Brushes;
			}
			// Forwarded to the chart's Brushes when a chart exists. GetBrushByIndex and
			// GetPaletteColor also read it directly.
			set
			{
                Infragistics.BrushCollection oldValue = this.Brushes;
                if (value != oldValue)
				{
					this._Brushes = value;
					this.OnPropertyUpdated( BrushesPropertyName, oldValue, this.Brushes );
				}
			}
		}

		#endregion
		#region Outlines

		/// <summary>
		/// Gets/Sets the collection that provides a series to outline mapping when the outline is not explicityl specified in the ItemsSource.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		public Infragistics.BrushCollection Outlines
		{
			get
			{
				return this._Outlines;
			}
			set
			{
                Infragistics.BrushCollection oldValue = this.Outlines;
                if (value != oldValue)
				{
					this._Outlines = value;
					this.OnPropertyUpdated( OutlinesPropertyName, oldValue, this.Outlines );
				}
			}
		}
		#endregion Outlines
		#region Legend

		/// <summary>
		/// Gets/Sets the Legend.
		/// </summary>
		public Legend Legend
		{
            get
            {
                return this._Legend;
            }
            set
            {
                Legend oldValue = this.Legend;
                if ( value != oldValue )
                {
                    this._Legend = value;
                    this.OnPropertyUpdated( LegendPropertyName, oldValue, this.Legend );
                }
            }
		}
		#endregion Legend

		#region IsHorizontalZoomEnabled
		/// <summary>
		/// Gets/Sets whether manual horizontal zooming will be enabled.
		/// </summary>
		[WidgetDefaultBoolean( false )]
		public bool IsHorizontalZoomEnabled
		{
			get
			{
				return this._IsHorizontalZoomEnabled;
			}
			set
			{
				bool oldValue = this.IsHorizontalZoomEnabled;
				if ( value != oldValue )
				{
					this._IsHorizontalZoomEnabled = value;
                    this.OnPropertyUpdated(IsHorizontalZoomEnabledPropertyName, oldValue, IsHorizontalZoomEnabled);
				}
			}
		}
		#endregion IsHorizontalZoomEnabled

		#region IsVerticalZoomEnabled
		/// <summary>
		/// Gets/Sets whether manual vertical zooming will be enabled.
		/// </summary>
		[WidgetDefaultBoolean( false )]
		public bool IsVerticalZoomEnabled
		{
			get
			{
				return this._IsVerticalZoomEnabled;
			}
			set
			{
				bool oldValue = this.IsVerticalZoomEnabled;
				if ( value != oldValue )
				{
					this._IsVerticalZoomEnabled = value;
					this.OnPropertyUpdated(IsVerticalZoomEnabledPropertyName, oldValue, IsVerticalZoomEnabled);
				}
			}
		}
		#endregion IsVerticalZoomEnabled

		#region WindowRect

		/// <summary>
		/// Gets/Sets zoom level.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				return this._WindowRect;
			}
			// Rect compares by value, so assigning an equal rectangle, for example (0,0,1,1)
			// again, is ignored.
			set
			{
				Rect oldValue = this.WindowRect;
				if ( value != oldValue )
				{
					this._WindowRect = value;
					this.OnPropertyUpdated(WindowRectPropertyName, oldValue, WindowRect);
				}
			}
		}
		#endregion WindowRect

		#region Viewport

		/// <summary>
		/// Gets the Viewport of the chart.
		/// </summary>
		public Rect Viewport
		{
			// Returns Rect.Empty while no chart is attached. Otherwise it returns the chart's
			// ViewportRect, which is never cached here.
			get
			{
				if ( this.DataChart == null )
					return Rect.Empty;
				return this.DataChart.ViewportRect;
			}
		}
		#endregion Viewport

		#region Title

		/// <summary>
		/// Gets/Sets the title of the chart.
		/// </summary>
		public string Title
		{
			get
			{
				return this._Title;
			}
			// Strings compare by value, so setting the same text again raises nothing. A null
			// title is stored and forwarded as null.
			set
			{
				string oldValue = this.Title;
				if ( value != oldValue )
				{
					this._Title = value;
					this.OnPropertyUpdated(TitlePropertyName, oldValue, Title);
				}
			}
		}
		#endregion Title

		#region Subtitle

		/// <summary>
		/// Gets/Sets the subtitle of the chart.
		/// </summary>
		public string Subtitle
		{
			get
			{
				return this._Subtitle;
			}
			set
			{
				string oldValue = this.Subtitle;
				if ( value != oldValue )
				{
					this._Subtitle = value;
					this.OnPropertyUpdated(SubtitlePropertyName, oldValue, Subtitle);
				}
			}
		}
		#endregion Subtitle

		#region TitleAlignment

		/// <summary>
		/// Gets/Sets the TitleAlignment.
		/// </summary>
		[WidgetDefaultString( "center" )]
		public HorizontalAlignment TitleAlignment
		{
			get
			{
				return this._TitleAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = this.TitleAlignment;
				if (oldValue != value)
				{
					this._TitleAlignment = value;
					this.OnPropertyUpdated( TitleAlignmentPropertyName, oldValue, this.TitleAlignment );
				}
			}
		}
		#endregion TitleAlignment
		#region SubtitleAlignment

		/// <summary>
		/// Gets/Sets the SubtitleAlignment.
		/// </summary>
		[WidgetDefaultString( "center" )]
		public HorizontalAlignment SubtitleAlignment
		{
			get
			{
				return this._SubtitleAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = this.SubtitleAlignment;
				if ( oldValue != value )
				{
					this._SubtitleAlignment = value;
					this.OnPropertyUpdated( SubtitleAlignmentPropertyName, oldValue, this.SubtitleAlignment );
				}
			}
		}
		#endregion SubtitleAlignment

		#region UnknownValuePlotting
		/// <summary>
		/// Gets/Sets whether unknown values will be plotted on the outer extent of axes and whether they will be included in auto range calulations.
		/// </summary>
		/// <remarks>
		/// Only valid for those derived DomainCharts that use axes that supports this feature.
		/// </remarks>
		public UnknownValuePlotting UnknownValuePlotting
		{
			get
			{
				return this._UnknownValuePlotting;
			}
			set
			{
				UnknownValuePlotting oldValue = this.UnknownValuePlotting;
				if (value != oldValue)
				{
					this._UnknownValuePlotting = value;
					this.OnPropertyUpdated( UnknownValuePlottingPropertyName, oldValue, this.UnknownValuePlotting );
				}
			}
		}
		#endregion UnknownValuePlotting

		#region Resolution

		/// <summary>
		/// Gets/Sets resolution at which the chart will be rendered. The default value is 1.
		/// </summary>
		[WidgetDefaultNumber( 1 )]
		[TreatAsDP()]
		public double Resolution
		{
			get
			{
				return this._Resolution;
			}
			// Double comparison with != is false only for equal numbers. NaN never equals itself,
			// so assigning NaN over NaN raises an update every time.
			set
			{
				double oldValue = Resolution;
				if ( value != oldValue )
				{
					this._Resolution = value;
					this.OnPropertyUpdated(ResolutionPropertyName, oldValue, Resolution);
				}
			}
		}

		#endregion Resolution
		#region Thickness

		/// <summary>
		/// Gets/sets thickness at which the series (line, spline, area) will be rendered. The default value is 1.
		/// </summary>
		[WidgetDefaultNumber( 1 )]
		[TreatAsDP()]
		public double Thickness
		{
			get
			{
				return this._Thickness;
			}
			// Applied to every existing series through ForEachSeries, and to series created later
			// in InitializeSeries.
			set
			{
				double oldValue = this.Thickness;
				if ( value != oldValue )
				{
					this._Thickness = value;
					this.OnPropertyUpdated(ThicknessPropertyName, oldValue, Thickness);
				}
			}
		}
		#endregion Thickness

		#region MarkerTypes

		/// <summary>
		/// Gets/Sets the MarkerType of all series that don't have their MarkerType explicity set.
		/// </summary>				
		public MarkerTypeCollection MarkerTypes
		{
			get
			{
				return this._MarkerTypes;
			}
			// OnPropertyUpdated moves the CollectionChanged subscription from the old collection
			// to the new one, but only when each is an ObservableCollection<MarkerType>. It then
			// reapplies markers.
			set
			{
				MarkerTypeCollection oldValue = this.MarkerTypes;
				if ( value != oldValue )
				{
					this._MarkerTypes = value;
					this.OnPropertyUpdated( DomainChart.MarkerTypesPropertyName, oldValue, this.MarkerTypes );
				}
			}
		}
		#endregion MarkerTypes
		#region MarkerBrushes

        /// <summary>
        /// Gets/Sets the collection that provides a series to marker brush mapping when MarkerBrush is not specified in source.
        /// </summary>
		[XamWrapperCreateDefaultValue]
        public Infragistics.BrushCollection MarkerBrushes
		{
			get
			{
                return this._MarkerBrushes;
			}
			set
			{
                Infragistics.BrushCollection oldValue = this.MarkerBrushes;
                if (value != oldValue)
				{
					this._MarkerBrushes = value;
					this.OnPropertyUpdated( MarkerBrushesPropertyName, oldValue, this.MarkerBrushes );
				}
			}
		}
		#endregion MarkerBrushes
		#region MarkerOutlines

        /// <summary>
        /// Gets/Sets the collection that provides a series to marker outline mapping when MarkerOutline is not specified in source.
        /// </summary>
		[XamWrapperCreateDefaultValue]
        public Infragistics.BrushCollection MarkerOutlines
		{
			get
			{
                return this._MarkerOutlines;
			}
			set
			{
                Infragistics.BrushCollection oldValue = this.MarkerOutlines;
                // Compares with object.Equals rather than the != used by the other brush setters.
                // Any Equals override on the collection therefore decides whether an update is
                // raised.
                if (!object.Equals(value, oldValue))
				{
					this._MarkerOutlines = value;
					this.OnPropertyUpdated( MarkerOutlinesPropertyName, oldValue, this.MarkerOutlines );
				}
			}
		}
		#endregion MarkerOutlines
		#region MarkerCollision

		/// <summary>
		/// Gets/Sets measure how markers should be positioned to avoid collision.
		/// </summary>	
		public CollisionAvoidanceType MarkerCollision
		{
			get
			{
				return this._MarkerCollision;
			}
			// Holds no logic of its own. A change reruns ApplyMarkers on every series, so derived
			// ApplyMarkers code decides how collision avoidance is set.
			set
			{
				CollisionAvoidanceType oldValue = this._MarkerCollision;
				if ( value != oldValue )
				{
					this._MarkerCollision = value;
					this.OnPropertyUpdated( MarkerCollisionPropertyName, oldValue, this._MarkerCollision );
				}
			}
		}
		#endregion MarkerCollision
		#region MarkerMaxCount

		/// <summary>
		/// Gets/Sets the number representing the max count of markers, per series, to be displayed.
		/// </summary>
		public int MarkerMaxCount
		{
			get
			{
				return this._MarkerMaxCount;
			}
			set
			{
				// No range check. Any int, including zero or a negative, is stored and handed on
				// through ApplyMarkers.
				int oldValue = this._MarkerMaxCount;
				if ( value != oldValue )
				{
					this._MarkerMaxCount = value;
					this.OnPropertyUpdated( MarkerMaxCountPropertyName, oldValue, this._MarkerMaxCount );
				}
			}
		}
		#endregion MarkerMaxCount
		#region TrendLineBrushes

        /// <summary>
        /// Gets/Sets the collection that provides a series to trendline brush mapping when TrendLineType is specified in source.
		/// </summary>
		[XamWrapperCreateDefaultValue]
        public Infragistics.BrushCollection TrendLineBrushes
		{
			get
			{
				return this._TrendLineBrushes;
			}
			// Not copied to the chart itself. A change only reruns ApplyTrendLines for each series
			// with its index, as do changes to TrendLineType and TrendLineThickness.
			set
			{
                Infragistics.BrushCollection oldValue = this.TrendLineBrushes;
                if (value != oldValue)
				{
					this._TrendLineBrushes = value;
					this.OnPropertyUpdated( TrendLineBrushesPropertyName, oldValue, this.TrendLineBrushes );
				}
			}
		}
		#endregion TrendLineBrushes
		#region TrendLineType

		/// <summary>
		/// Gets/Sets the TrendLineType of all CategorySeries that don't have their TrendLineType explicity set.
		/// </summary>				
		public TrendLineType TrendLineType
		{
			get
			{
				return this._TrendLineType;
			}
			set
			{
				TrendLineType oldValue = this.TrendLineType;
				if ( value != oldValue )
				{
					this._TrendLineType = value;
					this.OnPropertyUpdated( TrendLineTypePropertyName, oldValue, this.TrendLineType );
				}
			}
		}
		#endregion TrendLineType

		#region TrendLineThickness

		/// <summary>
		/// Gets/Sets the width of trendlines in pixels.
		/// </summary>	
		[TreatAsDP]
		[WidgetDefaultNumber(1.5)]
		public double TrendLineThickness
		{
			get
			{
				return this._TrendLineThickness;
			}
			set
			{
				double oldValue = this.TrendLineThickness;
				if ( value != oldValue )
				{
					this._TrendLineThickness = value;
					this.OnPropertyUpdated( TrendLineThicknessPropertyName, oldValue, this.TrendLineThickness );
				}
			}
		}

		#endregion TrendLineThickness
		#region AlignsGridLinesToPixels

		/// <summary>
		/// Gets/Sets whether the gridlines are aligned to pixel boundaries.
		/// </summary>		
		[WidgetDefaultBoolean(false)]
		public bool AlignsGridLinesToPixels
		{
			get
			{
				return this._AlignsGridLinesToPixels;
			}
			set
			{
				bool oldValue = this.AlignsGridLinesToPixels;
				if ( value != oldValue )
				{
					this._AlignsGridLinesToPixels = value;
					this.OnPropertyUpdated( AlignsGridLinesToPixelsPropertyName, oldValue, this.AlignsGridLinesToPixels );
				}
			}
		}
		#endregion AlignsGridLinesToPixels
		#endregion Public

		#region Public (Platform-specific)

		#region TitleForeground

		/// <summary>
		/// <see cref="TitleForeground"/>
		/// </summary>
		public Brush TitleForeground
		{
			get
			{
				return this._TitleForeground;
			}
			set
			{
				// This and the other title, subtitle and tooltip properties below have no case in
				// the main switch of OnPropertyUpdated. They reach the chart through
				// PropertyUpdatedOverridePlatform, and at attach time through
				// InitializeChartOverridePlatform.
				Brush oldValue = TitleForeground;
				if ( value != oldValue )
				{
					_TitleForeground = value;
					OnPropertyUpdated( TitleForegroundPropertyName, oldValue, TitleForeground );
				}
			}
		}
		#endregion TitleForeground
		#region ToolTipStyle

		/// <summary>
		/// <see cref="ToolTipStyle"/>
		/// </summary>
		public Style ToolTipStyle
		{
			get
			{
				return this._ToolTipStyle;
			}
			set
			{
				Style oldValue = ToolTipStyle;
				if ( value != oldValue )
				{
					_ToolTipStyle = value;
					OnPropertyUpdated( ToolTipStylePropertyName, oldValue, ToolTipStyle );
				}
			}
		}
		#endregion ToolTipStyle

		#region TransitionInDuration

		/// <summary>
		/// Gets/Sets the duration of the show transition
		/// </summary>
		public TimeSpan TransitionInDuration
		{
			get
			{
				return this._TransitionInDuration;
			}
			set
			{
				// Starts as TimeSpan.Zero. A change is pushed to every series, and new series get
				// it in InitializeSeriesOverridePlatform.
				TimeSpan oldValue = TransitionInDuration;
				if ( value != oldValue )
				{
					_TransitionInDuration = value;
					OnPropertyUpdated( TransitionInDurationPropertyName, oldValue, TransitionInDuration );
				}
			}
		}
		#endregion TransitionInDuration

		#region TransitionInEasingFunction

		/// <summary>
		/// Gets/Sets the easing function for the show transition
		/// </summary>
		public EasingFunctionBase TransitionInEasingFunction
		{
			get
			{
				return this._TransitionInEasingFunction;
			}
			set
			{
				EasingFunctionBase oldValue = TransitionInEasingFunction;
				if ( value != oldValue )
				{
					_TransitionInEasingFunction = value;
					OnPropertyUpdated( TransitionInEasingFunctionPropertyName, oldValue, TransitionInEasingFunction );
				}
			}
		}
		#endregion TransitionInEasingFunction

		#region TransitionEasingFunction

		/// <summary>
		/// Gets/Sets the easing function for the transition
		/// </summary>
		public EasingFunctionBase TransitionEasingFunction
		{
			get
			{
				return this._TransitionEasingFunction;
			}
			set
			{
				EasingFunctionBase oldValue = TransitionEasingFunction;
				if ( value != oldValue )
				{
					_TransitionEasingFunction = value;
					OnPropertyUpdated( TransitionEasingFunctionPropertyName, oldValue, TransitionEasingFunction );
				}
			}
		}
		#endregion TransitionEasingFunction

		#region TransitionDuration

		/// <summary>
		/// Gets/Sets the duration of the transition
		/// </summary>
		public TimeSpan TransitionDuration
		{
			get
			{
				return this._TransitionDuration;
			}
			set
			{
				TimeSpan oldValue = TransitionDuration;
				if ( value != oldValue )
				{
					_TransitionDuration = value;
					OnPropertyUpdated( TransitionDurationPropertyName, oldValue, TransitionDuration );
				}
			}
		}
		#endregion TransitionDuration

		#region TitleFontFamily

		/// <summary>
		/// <see cref="TitleFontFamily"/>
		/// </summary>
		public FontFamily TitleFontFamily
		{
			get
			{
				return this._TitleFontFamily;
			}
			set
			{
				FontFamily oldValue = TitleFontFamily;
				if ( value != oldValue )
				{
					_TitleFontFamily = value;
					OnPropertyUpdated( TitleFontFamilyPropertyName, oldValue, TitleFontFamily );
				}
			}
		}
		#endregion TitleFontFamily

		#region TitleFontSize

		/// <summary>
		/// <see cref="TitleFontSize"/>
		/// </summary>
		public double TitleFontSize
		{
			get
			{
				return this._TitleFontSize;
			}
			set
			{
				// Starts at 0, since the field has no initializer. InitializeChartOverridePlatform
				// copies whatever value is stored onto the chart.
				double oldValue = TitleFontSize;
				if ( value != oldValue )
				{
					_TitleFontSize = value;
					OnPropertyUpdated( TitleFontSizePropertyName, oldValue, TitleFontSize );
				}
			}
		}
		#endregion TitleFontSize

		#region TitleFontStretch

		/// <summary>
		/// <see cref="TitleFontStretch"/>
		/// </summary>
		public FontStretch TitleFontStretch
		{
			get
			{
				return this._TitleFontStretch;
			}
			set
			{
				FontStretch oldValue = TitleFontStretch;
				if ( value != oldValue )
				{
					_TitleFontStretch = value;
					OnPropertyUpdated( TitleFontStretchPropertyName, oldValue, TitleFontStretch );
				}
			}
		}
		#endregion TitleFontStretch

		#region TitleFontStyle

		/// <summary>
		/// <see cref="TitleFontStyle"/>
		/// </summary>
		public FontStyle TitleFontStyle
		{
			get
			{
				return this._TitleFontStyle;
			}
			set
			{
				FontStyle oldValue = TitleFontStyle;
				if ( value != oldValue )
				{
					_TitleFontStyle = value;
					OnPropertyUpdated( TitleFontStylePropertyName, oldValue, TitleFontStyle );
				}
			}
		}
		#endregion TitleFontStyle

		#region TitleFontWeight

		/// <summary>
		/// <see cref="TitleFontWeight"/>
		/// </summary>
		public FontWeight TitleFontWeight
		{
			get
			{
				return this._TitleFontWeight;
			}
			set
			{
				FontWeight oldValue = TitleFontWeight;
				if ( value != oldValue )
				{
					_TitleFontWeight = value;
					OnPropertyUpdated( TitleFontWeightPropertyName, oldValue, TitleFontWeight );
				}
			}
		}
		#endregion TitleFontWeight

		#region TitleMargin

		/// <summary>
		/// <see cref="TitleMargin"/>
		/// </summary>
		public Thickness TitleMargin
		{
			get
			{
				return this._TitleMargin;
			}
			set
			{
				Thickness oldValue = TitleMargin;
				if ( value != oldValue )
				{
					_TitleMargin = value;
					OnPropertyUpdated( TitleMarginPropertyName, oldValue, TitleMargin );
				}
			}
		}

		#endregion TitleMargin

		#region SubtitleFontFamily

		/// <summary>
		/// <see cref="SubtitleFontFamily"/>
		/// </summary>
		public FontFamily SubtitleFontFamily
		{
			get
			{
				return this._SubtitleFontFamily;
			}
			set
			{
				FontFamily oldValue = SubtitleFontFamily;
				if ( value != oldValue )
				{
					_SubtitleFontFamily = value;
					OnPropertyUpdated( SubtitleFontFamilyPropertyName, oldValue, SubtitleFontFamily );
				}
			}
		}
		#endregion SubtitleFontFamily

		#region SubtitleFontSize

		/// <summary>
		/// <see cref="SubtitleFontSize"/>
		/// </summary>
		public double SubtitleFontSize
		{
			get
			{
				return this._SubtitleFontSize;
			}
			set
			{
				double oldValue = SubtitleFontSize;
				if ( value != oldValue )
				{
					_SubtitleFontSize = value;
					OnPropertyUpdated( SubtitleFontSizePropertyName, oldValue, SubtitleFontSize );
				}
			}
		}
		#endregion SubtitleFontSize

		#region SubtitleFontStretch

		/// <summary>
		/// <see cref="SubtitleFontStretch"/>
		/// </summary>
		public FontStretch SubtitleFontStretch
		{
			get
			{
				return this._SubtitleFontStretch;
			}
			set
			{
				FontStretch oldValue = SubtitleFontStretch;
				if ( value != oldValue )
				{
					_SubtitleFontStretch = value;
					OnPropertyUpdated( SubtitleFontStretchPropertyName, oldValue, SubtitleFontStretch );
				}
			}
		}
		#endregion SubtitleFontStretch

		#region SubtitleFontStyle

		/// <summary>
		/// <see cref="SubtitleFontStyle"/>
		/// </summary>
		public FontStyle SubtitleFontStyle
		{
			get
			{
				return this._SubtitleFontStyle;
			}
			set
			{
				FontStyle oldValue = SubtitleFontStyle;
				if ( value != oldValue )
				{
					_SubtitleFontStyle = value;
					OnPropertyUpdated( SubtitleFontStylePropertyName, oldValue, SubtitleFontStyle );
				}
			}
		}
		#endregion SubtitleFontStyle

		#region SubtitleFontWeight

		/// <summary>
		/// <see cref="SubtitleFontWeight"/>
		/// </summary>
		public FontWeight SubtitleFontWeight
		{
			get
			{
				return this._SubtitleFontWeight;
			}
			set
			{
				FontWeight oldValue = SubtitleFontWeight;
				if ( value != oldValue )
				{
					_SubtitleFontWeight = value;
					OnPropertyUpdated( SubtitleFontWeightPropertyName, oldValue, SubtitleFontWeight );
				}
			}
		}
		#endregion SubtitleFontWeight

		#region SubtitleMargin

		/// <summary>
		/// <see cref="SubtitleMargin"/>
		/// </summary>
		public Thickness SubtitleMargin
		{
			get
			{
				return this._SubtitleMargin;
			}
			set
			{
				Thickness oldValue = SubtitleMargin;
				if ( value != oldValue )
				{
					_SubtitleMargin = value;
					OnPropertyUpdated( SubtitleMarginPropertyName, oldValue, SubtitleMargin );
				}
			}
		}

		#endregion SubtitleMargin

		#region SubtitleForeground

		/// <summary>
		/// <see cref="SubtitleForeground"/>
		/// </summary>
		public Brush SubtitleForeground
		{
			get
			{
				return this._SubtitleForeground;
			}
			set
			{
				Brush oldValue = SubtitleForeground;
				if ( value != oldValue )
				{
					_SubtitleForeground = value;
					OnPropertyUpdated( SubtitleForegroundPropertyName, oldValue, SubtitleForeground );
				}
			}
		}
		#endregion SubtitleForeground

		#region ToolTips

		/// <summary>
		/// <see cref="ToolTips"/>
		/// </summary>
		public System.Collections.IList ToolTips
		{
			get
			{
				return this._ToolTips;
			}
			set
			{
				// Reference comparison on the list. A change reassigns each series its tooltip
				// entry by series index through ArrayUtil.GetModulusObject.
				System.Collections.IList oldValue = ToolTips;
				if ( value != oldValue )
				{
					_ToolTips = value;
					OnPropertyUpdated( ToolTipsPropertyName, oldValue, ToolTips );
				}
			}
		}
		#endregion ToolTips
		#endregion Public (Platform-specific)
		#region Protected
		/// <summary>
		/// Read during base construction, by InitializeDataAdapter, to set the adapter's supported
		/// types. IsSupported reads it again for each data series in a rebuild.
		/// </summary>
		protected abstract List<DataSeriesType> SupportedDataSeries
		{
			get;
		}

		/// <summary>
		/// Read during base construction. InitializeDataAdapter clears the adapter's rules and then
		/// adds these, so only the derived chart's rules apply.
		/// </summary>
		protected abstract List<IDataSeriesAdapterRule> SupportedDataRules
		{
			get;
		}

		#endregion Protected
		#region Internal

		// Provides the data interpretation engine
		internal Infragistics.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter DataAdapter
		{
			// Created in InitializeDataAdapter. It receives ItemsSource and the property filters
			// from OnPropertyUpdated, and its DataSeries collection drives every rebuild.
			get; set;
		}
		#endregion Internal
		#endregion Properties

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised from InitializeSeries once a series has all defaults applied. SeriesRemoved is
		/// raised from ResetChart before any series is detached.
		/// </summary>
		public event ChartSeriesEventHandler SeriesAdded;

		public event ChartSeriesEventHandler SeriesRemoved;
		#endregion Events

		#region Event Raisers

		/// <summary>
		/// Raises PropertyChanged without touching the chart or series, unlike OnPropertyUpdated.
		/// It suits derived properties that need notification only.
		/// </summary>
		protected void RaisePropertyChanged( string propertyName )
		{
			Log( "DomainChart", "RaisePropertyChanged " + propertyName );
			if ( null != this.PropertyChanged )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}
		#endregion Event Raisers

		#region Utility methods

		/// <summary>
		/// Wraps the action for the indexed overload. It does nothing while no chart is attached,
		/// so property changes made before then are applied later by InitializeChart and
		/// InitializeSeries.
		/// </summary>
		protected virtual void ForEachSeries( Action<Series> action )
		{
			if ( this.DataChart == null )
				return;
			ForEachSeries( ( series, index ) => action( series ) );
		}

		protected virtual void ForEachSeries( Action<Series, int> action )
		{
			if ( this.DataChart == null )
				return;
			// Count is read on each pass, so series the action appends are visited too. A removal
			// shifts later series down one index.
			for ( int index = 0; index < this.DataChart.Series.Count; index++ )
			{
				action( this.DataChart.Series[ index ], index );
			}
		}

		/// <summary>
		/// Runs the action only when a chart is attached. Chart-level settings changed earlier are
		/// copied over later by InitializeChart.
		/// </summary>
		protected virtual void OnDataChart( Action<XamDataChart> action )
		{
			if ( this.DataChart == null )
				return;
			action( this.DataChart );
		}

		/// <summary>
		/// A data series is used only if its suggested type is supported and it has data. An
		/// Unknown type, or a supported type with null Data, is skipped during the rebuild.
		/// </summary>
		protected virtual bool IsValid( DataSeries ds )
		{
			if ( !IsSupported( ds.SuggestedSeries ) )
				return false;
			if ( ds.Data == null )
				return false;
			return true;
		}

		/// <summary>
		/// Returns whether the chart container is ready.
		/// </summary>
		protected virtual bool IsChartReady()
		{
			// do not fire events before DataChart is created.
			if ( null == DataChart )
				return false;

			return true;
		}

		protected abstract DataSeriesType GetSeriesType( DataSeries ds );

		protected abstract Series CreateSeries( DataSeries ds, DataSeriesType resolvedSeries );

		/// <summary>
		/// For each valid data series, RepopulateSeriesFromDataAdapter calls RepopulateAxisBasedOn
		/// first and this second, so the axes a series needs already exist when it is created.
		/// </summary>
		protected abstract void RepopulateSeriesBasedOn( DataSeries ds );

		protected abstract void RepopulateAxisBasedOn( DataSeries ds );

		/// <summary>
		/// Numbers from the current series count. With two series already in the chart, the name is
		/// "series_3_" followed by the suggested series type. It needs a non-null DataChart.
		/// </summary>
		protected virtual string GetSeriesName( DataSeries ds )
		{
			return "series_" + ( this.DataChart.Series.Count + 1 ) + "_" + ds.SuggestedSeries;
		}

		/// <summary>
		/// A null or empty title falls back to the resolved type name plus the next series number.
		/// With no series yet, that is the type name followed by "1".
		/// </summary>
		protected virtual string GetSeriesTitle( DataSeries ds, DataSeriesType resolvedSeries )
		{
			if ( string.IsNullOrEmpty( ds.Title ) )
				return resolvedSeries.ToString() + ( this.DataChart.Series.Count + 1 );
			return ds.Title;
		}

		/// <summary>
		/// The base chart reports an empty name, and derived charts may override it.
		/// </summary>
		protected internal virtual string GetChartTypeName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Rebuilds all series from the adapter's current DataSeries. It returns early while no
		/// chart is attached, because InitializeChart calls it again once one is.
		/// </summary>
		protected virtual void RepopulateSeriesFromDataAdapter()
		{
			if ( this.DataChart == null )
				return;

			// Clearing the flag first marks the queued rebuild as done, so a DataSeries change
			// raised from here on queues a new one instead of being dropped.
			this.IsRepopulatingSeries = false;

			// Reset runs before the source check, so a null ItemsSource leaves an empty chart and
			// returns without flushing.
			this.ResetChart();

			if ( this.ItemsSource == null )
				return;

			Log( "DomainChart", "RepopulateSeries DataSeries = " + this.DataAdapter.DataSeries.Count );

			// Built over every data series in adapter order, including ones IsValid rejects later.
			// ResolveMarkerType reads from this list when MarkerTypes is empty.
			var markerTypes = new List<MarkerType>();
			foreach ( var ds in this.DataAdapter.DataSeries )
			{
				markerTypes.Add( GetMarkerType( ds.SuggestedMarker ) );
			}
			this.SuggestedMarkerTypes = markerTypes;

			//Create series for each data series
			int index = 0;
			// index counts only valid data series, and an Index already set (zero or more) is
			// kept. With three series at -1 where the middle one is invalid, the first gets 0 and
			// the third gets 1.
			foreach ( var ds in this.DataAdapter.DataSeries )
			{
				if ( IsValid( ds ) )
				{
					if ( ds.Index < 0 )
						ds.Index = index;
					this.RepopulateAxisBasedOn( ds );
					this.RepopulateSeriesBasedOn( ds );
					index++;
				}
			}

			// SetLegendHeader
			if ( this.Legend != null && this.Legend.Content == null )
				this.Legend.Content = "Legend (" + DataChart.Series.Count + " Series)";

			// Set/Apply defaults
			this.ForEachSeries( InitializeSeries );

			// The flag was cleared at the top of this method, so Flush normally just flushes the
			// chart here rather than starting another rebuild.
			this.Flush();
		}

		/// <summary>
		/// Axes are reset even when there are no series. Series are then announced as removed,
		/// detached from their data and legend, handed to ResetSeries, and finally cleared from the
		/// chart.
		/// </summary>
		protected virtual void ResetChart()
		{
			this.ResetAxes();

			if ( this.DataChart.Series.Count == 0 )
				return;

			// Raised while the series are still in the chart, so handlers can still read their
			// index and settings.
			this.ForEachSeries( RaiseSeriesRemoved );

			// The loop only changes each series, not the collection. Clearing waits until after
			// the loop, because removing items during foreach would break the enumeration.
			foreach ( var series in this.DataChart.Series )
			{
				series.ItemsSource = null;
				series.Legend = null;
				this.ResetSeries( series );
			}
			this.DataChart.Series.Clear();
		}

		protected abstract void ResetSeries( Series series );

		protected abstract void ResetAxes();

		/// <summary>
		/// Called with the chart being replaced, or null on first assignment, just before
		/// InitializeChart sets up the new one.
		/// </summary>
		protected abstract void ReleaseChart( XamDataChart dataChart );

		/// <summary>
		/// Coalesces change bursts. The first change queues a rebuild through QueueWork, and later
		/// ones return early while IsRepopulatingSeries is true. Changes raised before a chart is
		/// attached are ignored, since attaching rebuilds anyway.
		/// </summary>
		private void OnDataSeriesChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			if ( this.DataChart == null )
				return;
			var oldItems = e.OldItems == null ? "null" : e.OldItems.Count.ToString();
			var newItems = e.NewItems == null ? "null" : e.NewItems.Count.ToString();
			Log( "DomainChart", "OnDataSeriesChanged " + oldItems + " -> " + newItems );
			// ignore events while the chart itself is updated.
			if ( this.IsRepopulatingSeries )
				return;

			this.QueueWork( this.RepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Brush GetBrushByIndex( int index )
		{
			// Looks up a series brush by index in Brushes through ArrayUtil.GetModulus, the same
			// helper the outline, marker, palette and tooltip lookups use.
			return ArrayUtil.GetModulus( this.Brushes, index );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Brush GetOutlineByIndex( int index )
		{
			return ArrayUtil.GetModulus( this.Outlines, index );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Brush GetMarkerBrushByIndex( int index )
		{
			return ArrayUtil.GetModulus( this.MarkerBrushes, index );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Brush GetMarkerOutlineByIndex( int index )
		{
			return ArrayUtil.GetModulus( this.MarkerOutlines, index );
		}

		private static readonly Random Randomizer = new Random();

		/// <summary>
		/// Gets the default set of palette colors.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected List<Color> DefaultPaletteColors
		{
			// Built on first read and cached in _defaultPaletteColors, which holds ten colors. A
			// derived class that fills the protected field beforehand gets its own list back
			// instead.
			get
			{
                if (_defaultPaletteColors != null)
					return this._defaultPaletteColors;
                _defaultPaletteColors = new List<Color>();
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF7446B9"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF9FB328"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FFF96232"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF2E9CA6"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FFDC3F76"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FFFF9800"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF3F51B5"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF439C47"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF795548"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF494747"));
                return _defaultPaletteColors;
            }
        }

        /// <summary>
        /// <see cref="DefaultPaletteColors"/>
        /// </summary>
        protected List<Color> _defaultPaletteColors;

		/// <summary>
		/// Gets the color for item at the given index.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Color GetPaletteColor( int index )
		{
			// Falls back to the default palette when Brushes is null or empty, or when the chosen
			// entry is null. Otherwise the chosen brush is turned into a color by
			// ColorUtil.FromBrush.
			if ( this.Brushes == null || this.Brushes.Count == 0 )
			{
				return ArrayUtil.GetModulus( this.DefaultPaletteColors, index );
			}
			var brush = ArrayUtil.GetModulus( this.Brushes, index );
			if ( brush == null )
			{
				return ArrayUtil.GetModulus( this.DefaultPaletteColors, index );
			}
			return ColorUtil.FromBrush( brush );
		}

		/// <summary>
		/// Gets the palette colors to use when creating a default palette from the specified color.
		/// </summary>
		/// <param name="lastColor">The last color in a palette</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected ObservableCollection<Color> GetPaletteColors( Color lastColor )
		{
			// Returns a two-color ramp: lastColor lightened by 0.5 comes first, and lastColor
			// itself comes last.
			return new ObservableCollection<Color>() { ColorUtil.GetLightened( lastColor, 0.5 ), lastColor };
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected Infragistics.BrushCollection GetPaletteBrushes( Color lastColor )
		{
			// The same two colors as GetPaletteColors, turned into a BrushCollection.
			return BrushCollectionUtil.From( GetPaletteColors( lastColor ) );
		}

        [XamSuppressWidgetMember]
        public void NotifyResized()
        {
        }

		/// <summary>
		/// Runs a pending rebuild synchronously, so a caller sees current series without waiting
		/// for the dispatcher. It then flushes the chart.
		/// </summary>
		public void Flush()
		{
			if ( this.DataChart == null )
				return;
			if ( this.IsRepopulatingSeries )
				this.RepopulateSeriesFromDataAdapter();
			this.DataChart.Flush();
		}

		public void HideToolTip()
		{
			if ( this.DataChart == null )
				return;
			this.DataChart.HideToolTip();
		}

		/// <summary>
		/// Returns null while no chart is attached. Otherwise it returns the chart's exported
		/// visual data.
		/// </summary>
		[TSSuppressWidgetMember()]
		public virtual ChartVisualData ExportVisualData()
		{
			if ( this.DataChart == null )
				return null;
			return this.DataChart.ExportVisualData();
		}

		#region Log
		internal virtual void Log( string source, string messsage )
		{
			source.PadLeft( 15, ' ' );
		}

		/// <summary>
		/// Appends the series index and the runtime type name to the message before passing it to
		/// the two-argument overload.
		/// </summary>
		internal virtual void Log( string source, string messsage, Series series )
		{
			this.Log( source, messsage + " " + series.Index + " " + series.GetType().Name );
		}
		#endregion Log
		#endregion Utility methods

		/// <summary>
		/// Maps each named marker to the marker type with the same name. Any value not listed,
		/// including ones added later to the enum, gives MarkerType.Automatic.
		/// </summary>
		protected internal MarkerType GetMarkerType( DataSeriesMarker markerType )
		{
			switch ( markerType )
			{
				case DataSeriesMarker.Circle:
					return MarkerType.Circle;
				case DataSeriesMarker.Diamond:
					return MarkerType.Diamond;
				case DataSeriesMarker.Hexagon:
					return MarkerType.Hexagon;
				case DataSeriesMarker.Hexagram:
					return MarkerType.Hexagram;
				case DataSeriesMarker.None:
					return MarkerType.None;
				case DataSeriesMarker.Pentagon:
					return MarkerType.Pentagon;
				case DataSeriesMarker.Pentagram:
					return MarkerType.Pentagram;
				case DataSeriesMarker.Pyramid:
					return MarkerType.Pyramid;
				case DataSeriesMarker.Square:
					return MarkerType.Square;
				case DataSeriesMarker.Tetragram:
					return MarkerType.Tetragram;
				case DataSeriesMarker.Triangle:
					return MarkerType.Triangle;
				default:
					return MarkerType.Automatic;
			}
		}

		#region Event Raisers

		/// <summary>
		/// Nothing is raised for a null series or when no handler is attached.
		/// </summary>
		protected internal void RaiseSeriesAdded( Series series )
		{
			if ( SeriesAdded != null && series != null )
			{
				Log( "DomainChart", "RaiseSeriesAdded", series );
				SeriesAdded( this, new ChartSeriesEventArgs( series ) );
			}
		}

		protected internal void RaiseSeriesRemoved( Series series )
		{
			if ( SeriesRemoved != null && series != null )
			{
				Log( "DomainChart", "RaiseSeriesRemoved", series );
				SeriesRemoved( this, new ChartSeriesEventArgs( series ) );
			}
		}
		#endregion Event Raisers

		/// <summary>
		/// Schedules an action at most once until the action clears the flag. With pending false,
		/// it sets pending true and either posts the action to the external control's Dispatcher
		/// or, when async is not allowed, runs it now. A second call before the posted action runs
		/// sees true and does nothing. The flag is passed by ref so the caller's field is the one
		/// updated.
		/// </summary>
		protected internal void QueueWork( System.Action action, ref bool pending )
		{
			if ( pending == false )
			{
				pending = true;
				if ( Infragistics.Windows.Utilities.AllowsAsyncOperations( this.ExternalObject ) )
					this.ExternalObject.Dispatcher.BeginInvoke( new ThreadStart( action ) );
				else
					action();
			}
		}

		#region Initialize

		/// <summary>
		/// Copies chart-level settings first, then rebuilds series, then runs the derived and
		/// platform hooks. A hook can therefore see both the settings and the freshly built series.
		/// </summary>
		protected virtual void InitializeChart()
		{
			Log( "DomainChart", "InitializeChart()" );
			this.DataChart.Brushes = this.Brushes;
			this.DataChart.Outlines = this.Outlines;
			this.DataChart.MarkerBrushes = this.MarkerBrushes;
			this.DataChart.MarkerOutlines = this.MarkerOutlines;
			this.DataChart.Legend = this.Legend;
			this.DataChart.IsHorizontalZoomEnabled = this.IsHorizontalZoomEnabled;
			this.DataChart.IsVerticalZoomEnabled = this.IsVerticalZoomEnabled;
			this.DataChart.WindowRect = this.WindowRect;
			this.DataChart.Title = this.Title;
			this.DataChart.TitleHorizontalAlignment = this.TitleAlignment;
			this.DataChart.Subtitle = this.Subtitle;
			this.DataChart.SubtitleHorizontalAlignment = this.SubtitleAlignment;
			this.DataChart.AlignsGridLinesToPixels = this.AlignsGridLinesToPixels;
			this.RepopulateSeriesFromDataAdapter();
			Log( "DomainChart", "InitializeSeries DataChart.Series = " + this.DataChart.Series.Count );
			InitializeChartOverride();
			InitializeChartOverridePlatform();
		}

		/// <summary>
		/// Applies shared defaults, markers, trend lines and both hooks, then raises SeriesAdded
		/// last, so handlers get a fully configured series. The Legend assigned here is cleared
		/// again by ResetChart.
		/// </summary>
		protected virtual void InitializeSeries( Series series, int index )
		{
			Log( "DomainChart", "InitializeSeries", series );
			series.Resolution = this.Resolution;
			series.Thickness = this.Thickness;
			series.Legend = this.Legend;
			if ( series is IUnknownValuePlotting )
			{
				( series as IUnknownValuePlotting ).UnknownValuePlotting = this.UnknownValuePlotting;
			}
			this.ApplyMarkers( series, index );
			this.ApplyTrendLines( series, index );
			this.InitializeSeriesOverride( series, index );
			this.InitializeSeriesOverridePlatform( series, index );
			this.RaiseSeriesAdded( series );
		}

		protected abstract void ApplyTrendLines( Series series, int index );

		/// <summary>
		/// Replaced on each rebuild with one entry per data series. It starts as an empty list in
		/// InitializeDataAdapter.
		/// </summary>
		protected List<MarkerType> SuggestedMarkerTypes
		{
			get;
			set;
		}

		/// <summary>
		/// Unknown is never supported. Any other type must appear in the derived chart's
		/// SupportedDataSeries.
		/// </summary>
		protected virtual bool IsSupported( DataSeriesType seriesType )
		{
			return seriesType != DataSeriesType.Unknown && this.SupportedDataSeries.Contains( seriesType );
		}

		protected abstract void ApplyMarkers( Series series, int index );

		/// <summary>
		/// An explicit MarkerTypes collection wins. When it is null or empty, the markers suggested
		/// by the data are used. When both are empty, as before any rebuild, the result is
		/// Automatic.
		/// </summary>
		protected virtual MarkerType ResolveMarkerType( Series series, int index )
		{
			if ( this.MarkerTypes == null || this.MarkerTypes.Count == 0 )
			{
				if ( this.SuggestedMarkerTypes == null || this.SuggestedMarkerTypes.Count == 0 )
					return MarkerType.Automatic;
				return ArrayUtil.GetModulus( this.SuggestedMarkerTypes, index );
			}
			return ArrayUtil.GetModulus( this.MarkerTypes, index );
		}

		/// <summary>
		/// From the constructor, both property filters are still null, so the adapter first
		/// receives them when their setters run. The CollectionChanged subscription comes last,
		/// once the rules and supported types are in place.
		/// </summary>
		protected virtual void InitializeDataAdapter()
		{
			Log( "DomainChart", "InitializeDataAdapter" );
			this.SuggestedMarkerTypes = new List<MarkerType>();
			this.DataAdapter = new DataSeriesAdapter().Implementation;
			if ( null != this.IncludedProperties )
			{
				this.DataAdapter.IncludedProperties = this.IncludedProperties;
				Log( "DomainChart", "IncludedProperties " + this.IncludedProperties );
			}
			if ( null != this.ExcludedProperties )
			{
				this.DataAdapter.ExcludedProperties = this.ExcludedProperties;
				Log( "DomainChart", "ExcludedProperties " + this.ExcludedProperties );
			}

			this.DataAdapter.SupportedSeriesTypes = this.SupportedDataSeries.ToArray();
			Log( "DomainChart", "SupportedSeries " + string.Join( ", ", this.DataAdapter.SupportedSeriesTypes ) );
			this.DataAdapter.Rules.Clear();
			foreach ( var rule in this.SupportedDataRules )
			{
				this.DataAdapter.Rules.Add( rule );
			}
			var names = new List<string>();
			foreach ( var rule in this.DataAdapter.Rules )
			{
				names.Add( rule.GetType().Name );
			}
			Log( "DomainChart", "SupportedRules " + string.Join( ", ", names ) );

			//observered the changes in the DataSeries collection
			this.DataAdapter.DataSeries.CollectionChanged += this.OnDataSeriesChanged;
		}

		/// <summary>
		/// CreateAxes runs first, so both override hooks see the axes already created.
		/// </summary>
		protected virtual void InitializeAxes()
		{
			this.CreateAxes();
			Log( "DomainChart", "InitializeAxes" );

			InitializeAxesOverride();
			InitializeAxesOverridePlatform();
		}

		protected abstract void CreateAxes();

		#endregion Initialize

		#region InitializeOverridePlatform
		/// <summary>
		/// Runs after InitializeChartOverride. It copies every title and subtitle typography value,
		/// plus the tooltip style, even when a value was never set.
		/// </summary>
		protected virtual void InitializeChartOverridePlatform()
		{
			Log( "DomainChart", "InitializeChartOverridePlatform" );
			this.DataChart.TitleForeground = this.TitleForeground;
			this.DataChart.TitleFontSize = this.TitleFontSize;
			this.DataChart.TitleFontStyle = this.TitleFontStyle;
			this.DataChart.TitleFontFamily = this.TitleFontFamily;
			this.DataChart.TitleFontWeight = this.TitleFontWeight;
			this.DataChart.TitleFontStretch = this.TitleFontStretch;

			this.DataChart.SubtitleForeground = this.SubtitleForeground;
			this.DataChart.SubtitleFontSize = this.SubtitleFontSize;
			this.DataChart.SubtitleFontStyle = this.SubtitleFontStyle;
			this.DataChart.SubtitleFontFamily = this.SubtitleFontFamily;
			this.DataChart.SubtitleFontWeight = this.SubtitleFontWeight;
			this.DataChart.SubtitleFontStretch = this.SubtitleFontStretch;

			this.DataChart.ToolTipStyle = this.ToolTipStyle;
		}

		/// <summary>
		/// Assigns the transition settings and the tooltip picked by series index. It then calls
		/// UpdateShowDefaultTooltip after ToolTip is set.
		/// </summary>
		protected virtual void InitializeSeriesOverridePlatform( Series series, int index )
		{
			Log( "DomainChart", "InitializeSeriesOverridePlatform", series );

			series.TransitionDuration = this.TransitionDuration;
			series.TransitionEasingFunction = this.TransitionEasingFunction;
			series.TransitionInDuration = this.TransitionInDuration;
			series.TransitionInEasingFunction = this.TransitionInEasingFunction;
			series.ToolTip = ArrayUtil.GetModulusObject( this.ToolTips, index );
			series.UpdateShowDefaultTooltip();
		}

		protected virtual void InitializeAxesOverridePlatform()
		{
			Log( "DomainChart", "InitializeAxesOverridePlatform" );
		}
		#endregion InitializeOverridePlatform
		#region InitializeOverride
		/// <summary>
		/// Empty hooks in the base chart, run at the end of InitializeChart, InitializeAxes and
		/// InitializeSeries respectively.
		/// </summary>
		protected virtual void InitializeChartOverride() { }

		protected virtual void InitializeAxesOverride() { }

		protected virtual void InitializeSeriesOverride( Series series, int index ) { }
		#endregion InitializeOverride
		#region OnPropertyChanged
		/// <summary>
		/// Central handler for every setter. It formats a log line, raises PropertyChanged before
		/// applying anything, so handlers run before the chart or series change, then forwards the
		/// value. Names with no case here reach only the two hooks at the end.
		/// </summary>
		protected virtual void OnPropertyUpdated( string propertyName, object oldValue, object newValue )
		{
			string oldValueString = oldValue == null ? "null" : oldValue.ToString();
			string newValueString = newValue == null ? "null" : newValue.ToString();
			oldValueString = " '" + oldValueString + "' ->";
			newValueString = " '" + newValueString + "' ";
			Log( "DomainChart", "OnPropertyUpdated " + propertyName + oldValueString + newValueString );

			if ( this.PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );

			switch ( propertyName )
			{
				case DomainChart.DataChartPropertyName:
					// The previous chart is released before the new one is initialized. On first
					// assignment, oldValue is null.
					this.ReleaseChart( oldValue as XamDataChart );
					this.InitializeChart();
					break;
				case ItemsSourcePropertyName:
					// The adapter reports the result through its DataSeries CollectionChanged
					// event, which queues the rebuild.
					this.DataAdapter.ItemsSource = this.ItemsSource;
					break;
				case IncludedPropertiesPropertyName:
					this.DataAdapter.IncludedProperties = this.IncludedProperties;
					break;
				case ExcludedPropertiesPropertyName:
					this.DataAdapter.ExcludedProperties = this.ExcludedProperties;
					break;
				case BrushesPropertyName:
					this.OnDataChart( chart => chart.Brushes = this.Brushes );
					break;
				case OutlinesPropertyName:
					this.OnDataChart( chart => chart.Outlines = this.Outlines );
					break;
				case LegendPropertyName:
					this.OnDataChart( chart => chart.Legend = this.Legend );
					break;
				case IsHorizontalZoomEnabledPropertyName:
					this.OnDataChart( chart => chart.IsHorizontalZoomEnabled = this.IsHorizontalZoomEnabled );
					break;
				case IsVerticalZoomEnabledPropertyName:
					this.OnDataChart( chart => chart.IsVerticalZoomEnabled = this.IsVerticalZoomEnabled );
					break;
				case WindowRectPropertyName:
					this.OnDataChart( chart => chart.WindowRect = this.WindowRect );
					break;
				case TitlePropertyName:
					this.OnDataChart( chart => chart.Title = this.Title );
					break;
				case SubtitlePropertyName:
					this.OnDataChart( chart => chart.Subtitle = this.Subtitle );
					break;
				case TitleAlignmentPropertyName:
					this.OnDataChart( chart => chart.TitleHorizontalAlignment = this.TitleAlignment );
					break;
				case SubtitleAlignmentPropertyName:
					this.OnDataChart( chart => chart.SubtitleHorizontalAlignment = this.SubtitleAlignment );
					break;
				// Only series that implement IUnknownValuePlotting take the setting. Other series
				// are left unchanged.
				case UnknownValuePlottingPropertyName:
					this.ForEachSeries( series =>
					{
						if ( series is IUnknownValuePlotting )
						{
							( series as IUnknownValuePlotting ).UnknownValuePlotting = this.UnknownValuePlotting;
						}
					} );
					break;
				case ThicknessPropertyName:
					this.ForEachSeries( series => series.Thickness = this.Thickness );
					break;
				case ResolutionPropertyName:
					ForEachSeries( series => series.Resolution = this.Resolution );
					break;
				// Each trend line setting reapplies all trend line values per series with its
				// index, and leaves the choice of values to the derived ApplyTrendLines.
				case TrendLineBrushesPropertyName:
					this.ForEachSeries( ( series, i ) => this.ApplyTrendLines( series, i ) );
					break;
				case TrendLineTypePropertyName:
					this.ForEachSeries( ( series, i ) => this.ApplyTrendLines( series, i ) );
					break;
				case TrendLineThicknessPropertyName:
					this.ForEachSeries( ( series, i ) => this.ApplyTrendLines( series, i ) );
					break;
				case MarkerCollisionPropertyName:
					this.ForEachSeries( ( series, i ) => this.ApplyMarkers( series, i ) );
					break;
				case MarkerMaxCountPropertyName:
					this.ForEachSeries( ( series, i ) => this.ApplyMarkers( series, i ) );
					break;
				case MarkerTypesPropertyName:
					// Moves the change subscription from the old collection to the new one. After
					// swapping collection A for B, edits to A no longer reapply markers.
					var oldMarkerTypes = oldValue as ObservableCollection<MarkerType>;
					if ( oldMarkerTypes != null )
						oldMarkerTypes.CollectionChanged -= this.OnMarkerTypesCollectionChanged;

					var newMarkerTypes = newValue as ObservableCollection<MarkerType>;
					if ( newMarkerTypes != null )
						newMarkerTypes.CollectionChanged += this.OnMarkerTypesCollectionChanged;
					ForEachSeries( ( series, i ) => this.ApplyMarkers( series, i ) );
					break;
				case MarkerBrushesPropertyName:
					this.OnDataChart( chart => chart.MarkerBrushes = this.MarkerBrushes );
					break;
				case MarkerOutlinesPropertyName:
					this.OnDataChart( chart => chart.MarkerOutlines = this.MarkerOutlines );
					break;
				case AlignsGridLinesToPixelsPropertyName:
					this.OnDataChart( chart => chart.AlignsGridLinesToPixels = this.AlignsGridLinesToPixels );
					break;
			}

			// Both hooks run for every property name, after PropertyChanged and the main switch.
			PropertyUpdatedOverride( propertyName, oldValue, newValue );
			PropertyUpdatedOverridePlatform( propertyName, oldValue, newValue );
		}

		/// <summary>
		/// Fires for any add, remove or replace in the subscribed marker collection, and reapplies
		/// markers to all series by index.
		/// </summary>
		private void OnMarkerTypesCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			this.ForEachSeries( ( series, i ) => this.ApplyMarkers( series, i ) );
		}
		#endregion OnPropertyChanged
		#region PropertyUpdatedOverride

		#region PropertyUpdatedOverrideMainPlatform
        /// <summary>
        /// Empty in the base chart. Derived charts handle their own property names here.
        /// </summary>
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
		}
		#endregion PropertyUpdatedOverrideMainPlatform
		#region PropertyUpdatedOverrideOtherPlatform

        /// <summary>
        /// Handles the typography, transition and tooltip names. Chart-level values are pushed only
        /// when a chart exists. Series-level values go through ForEachSeries, which already does
        /// nothing without one.
        /// </summary>
        protected virtual void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
        {
            switch (propertyName)
            {
                case TitleForegroundPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleForeground = this.TitleForeground;
                    break;
                case TitleFontSizePropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleFontSize = this.TitleFontSize;
                    break;
                case TitleFontFamilyPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleFontFamily = this.TitleFontFamily;
                    break;
                case TitleFontStretchPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleFontStretch = this.TitleFontStretch;
                    break;
                case TitleFontStylePropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleFontStyle = this.TitleFontStyle;
                    break;
                case TitleFontWeightPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.TitleFontWeight = this.TitleFontWeight;
                    break;
                case SubtitleForegroundPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleForeground = this.SubtitleForeground;
                    break;
                case SubtitleFontSizePropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleFontSize = this.SubtitleFontSize;
                    break;
                case SubtitleFontFamilyPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleFontFamily = this.SubtitleFontFamily;
                    break;
                case SubtitleFontStretchPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleFontStretch = this.SubtitleFontStretch;
                    break;
                case SubtitleFontStylePropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleFontStyle = this.SubtitleFontStyle;
                    break;
                case SubtitleFontWeightPropertyName:
                    if (this.DataChart != null)
                        this.DataChart.SubtitleFontWeight = this.SubtitleFontWeight;
                    break;
                case TransitionDurationPropertyName:
                    this.ForEachSeries(series => series.TransitionDuration = this.TransitionDuration);
                    break;
                case TransitionEasingFunctionPropertyName:
                    this.ForEachSeries(series => series.TransitionEasingFunction = this.TransitionEasingFunction);
                    break;
                case TransitionInDurationPropertyName:
                    this.ForEachSeries(series => series.TransitionInDuration = this.TransitionInDuration);
                    break;
                case TransitionInEasingFunctionPropertyName:
                    this.ForEachSeries(series => series.TransitionInEasingFunction = this.TransitionInEasingFunction);
                    break;
                case ToolTipStylePropertyName:
                    if (this.DataChart != null)
                        this.DataChart.ToolTipStyle = this.ToolTipStyle;
                    break;
                case ToolTipsPropertyName:
                    // Each series takes the tooltip entry for its index and then refreshes its
                    // default-tooltip flag, matching InitializeSeriesOverridePlatform.
                    this.ForEachSeries((series, index) =>
                    {
                        series.ToolTip = ArrayUtil.GetModulusObject(this.ToolTips, index);
                        series.UpdateShowDefaultTooltip();
                    });
                    break;
            }
        }
		#endregion PropertyUpdatedOverrideOtherPlatform
		#endregion PropertyUpdatedOverride
	}
}
