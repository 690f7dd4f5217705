using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Infragistics.Windows.Licensing;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// A circular chart with RingSeries.
	/// </summary>
	[Widget("DoughnutChart")]
	[WidgetModule("PieChart")]
	[MainWidget("DoughnutChart")]
	[UltraLicense("XamDoughnutChart", UltraLicenseAttribute.WpfProductType.IG4_XamDoughnutChart)]
	[LicenseProvider(typeof(global::Infragistics.Windows.Licensing.UltraLicenseProvider))]
	public class XamDoughnutChart : Control, INotifyPropertyChanged
	{
		/// <summary>
		/// Identifies the AllowSliceSelection property.
		/// </summary>
		public static readonly DependencyProperty AllowSliceSelectionProperty = DependencyProperty.Register(AllowSliceSelectionPropertyName, typeof(bool), typeof(XamDoughnutChart),
			new PropertyMetadata(true, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged(AllowSliceSelectionPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the IsSurfaceInteractionDisabled property.
		/// </summary>
		public static readonly DependencyProperty IsSurfaceInteractionDisabledProperty = DependencyProperty.Register(IsSurfaceInteractionDisabledPropertyName, typeof(bool), typeof(XamDoughnutChart),
			new PropertyMetadata(false, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged(IsSurfaceInteractionDisabledPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the AllowSliceExplosion property.
		/// </summary>
		public static readonly DependencyProperty AllowSliceExplosionProperty = DependencyProperty.Register(AllowSliceExplosionPropertyName, typeof(bool), typeof(XamDoughnutChart),
			new PropertyMetadata(true, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged(AllowSliceExplosionPropertyName, e.OldValue, e.NewValue)));

		private const string ContentPresenterName = "ContentPresenter";

		/// <summary>
		/// Identifies the InnerExtent property.
		/// </summary>
		public static readonly DependencyProperty InnerExtentProperty = DependencyProperty.Register("InnerExtent", typeof(double), typeof(XamDoughnutChart),
			new PropertyMetadata(40.0, (o, e) =>
			{
				// Values outside 0 to 100 are reverted by setting the property again. That
				// re-enters this callback with a valid value, so only the reverted value renders
				// and raises notifications. With no old value, the registered default of 40 is
				// used.
				var val = (double)e.NewValue;
				if (val < 0.0 || val > 100.0)
				{
					var defaultVal = e.OldValue;
					if (defaultVal == null)
						defaultVal = InnerExtentProperty.GetMetadata(typeof(XamDoughnutChart)).DefaultValue;

					(o as XamDoughnutChart).InnerExtent = (double)(defaultVal);
				}
				else
				{
					(o as XamDoughnutChart).RenderChart();
					(o as XamDoughnutChart).RaisePropertyChanged("InnerExtent", e.OldValue, e.NewValue);
				}
			}));

		/// <summary>
		/// Identifies the SelectedStyle property.
		/// </summary>
		public static readonly DependencyProperty SelectedStyleProperty = DependencyProperty.Register("SelectedStyle", typeof(Style), typeof(XamDoughnutChart),
			new PropertyMetadata(null, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged("SelectedStyle", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the CenterData property.
		/// </summary>
		public static readonly DependencyProperty CenterDataProperty = DependencyProperty.Register("CenterData", typeof(object), typeof(XamDoughnutChart),
			new PropertyMetadata(null, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged("CenterData", e.OldValue, e.NewValue)));

		/// <summary>
		/// Identifies the CenterDataTemplate property.
		/// </summary>
		public static readonly DependencyProperty CenterDataTemplateProperty = DependencyProperty.Register("CenterDataTemplate", typeof(DataTemplate), typeof(XamDoughnutChart),
			new PropertyMetadata(null, (o, e) => (o as XamDoughnutChart).RaisePropertyChanged("CenterDataTemplate", e.OldValue, e.NewValue)));

		/// <summary>
		/// Created once in the constructor and hooked to this chart's own PropertyUpdated, so
		/// PropertyUpdatedOverride sees every change raised through RaisePropertyChanged.
		/// </summary>
		private readonly PropertyUpdatedEventHandler _propertyUpdatedOverride;

		private ContentPresenter _contentPresenter;
		private RingSeriesCollection _series = new RingSeriesCollection();
		private RingCollection _rings = new RingCollection();
		private SliceCollection _selectedSlices = new SliceCollection();
		private SliceCollection _explodedSlices = new SliceCollection();

		/// <summary>
		/// Initializes a new instance of the XamDoughnutChart class.
		/// </summary>
		public XamDoughnutChart()
		{
			// The view must exist and be initialized before anything else. The Series handler, the
			// ContentPresenter setter and PrepareRingCollection all go through View. OnViewCreated
			// assigns View before OnInit builds the root canvas.
			var view = this.CreateView();
			this.OnViewCreated(view);
			view.OnInit();

			DefaultStyleKey = typeof(XamDoughnutChart);
			global::Infragistics.Windows.Utilities.ValidateLicense(typeof(XamDataChart), this);

			if (null == _propertyUpdatedOverride)
			{
				_propertyUpdatedOverride = (object o, PropertyUpdatedEventArgs e) =>
				{
					this.PropertyUpdatedOverride(o, e.PropertyName, e.OldValue, e.NewValue);
					return;
				};
			}

			// Subscribing to our own event routes every property change into the virtual
			// PropertyUpdatedOverride.
			this.PropertyUpdated += _propertyUpdatedOverride;
			// Any change to Series rebuilds all rings and renders again.
			this.Series.CollectionChanged += new NotifyCollectionChangedEventHandler(this.Series_CollectionChanged);
			// Only the selected collection is flagged for selection; the exploded collection below
			// is attached without that flag.
			_selectedSlices.IsAttached = true;
			_selectedSlices.UseForSelection = true;
			_selectedSlices.Chart = this;

			_explodedSlices.IsAttached = true;
			_explodedSlices.Chart = this;
		}

		/// <summary>
		/// Gets the <see cref="RingCollection"/> that holds circular sequences of data on the <see cref="XamDoughnutChart"/>.
		/// </summary>
		public RingCollection Rings
		{
			get
			{
				return _rings;
			}
		}

		/// <summary>
		/// Gets or sets if the user can select slices on the chart.
		/// </summary>
		/// <value>True if the user can select slices on the chart. The default is true.</value>
		public bool AllowSliceSelection
		{
			get
			{
				return (bool)this.GetValue(XamDoughnutChart.AllowSliceSelectionProperty);
			}
			set
			{
				this.SetValue(XamDoughnutChart.AllowSliceSelectionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets if hit testing and other surface interaction is intentionally disabled.
		/// </summary>
		public bool IsSurfaceInteractionDisabled
		{
			get
			{
				return (bool)this.GetValue(XamDoughnutChart.IsSurfaceInteractionDisabledProperty);
			}
			set
			{
				this.SetValue(XamDoughnutChart.IsSurfaceInteractionDisabledProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets if the user can explode slices on the chart.
		/// </summary>
		/// <value>True if the user can explode slices on the chart. The default is true.</value>
		public bool AllowSliceExplosion
		{
			get
			{
				return (bool)this.GetValue(XamDoughnutChart.AllowSliceExplosionProperty);
			}
			set
			{
				this.SetValue(XamDoughnutChart.AllowSliceExplosionProperty, value);
			}
		}

		/// <summary>
		/// Gets the collection of series in the chart.
		/// </summary>
		public RingSeriesCollection Series
		{
			get
			{
				return _series;
			}
		}

		private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (var oldSeries in e.OldItems)
				{
					// A series present in both OldItems and NewItems keeps its view. Only series
					// that actually left the collection are cleared and taken off the canvas.
					if (e.NewItems == null || !e.NewItems.Contains(oldSeries))
					{
						((RingSeriesBase)oldSeries).ClearView();
						this.View.RemoveSeries((RingSeriesBase)oldSeries);
					}
				}
			}

			// The full rebuild also clears SelectedSlices and ExplodedSlices, so selection and
			// explosion do not survive a series change.
			this.PrepareRingCollection();
			this.RenderChart();
		}

		/// <summary>
		/// Gets the content presenter owned by the XamDoughnutChart.
		/// </summary>
		public ContentPresenter ContentPresenter
		{
			get
			{
				return _contentPresenter;
			}
			private set
			{
				// Release the root canvas from the old presenter before switching. A WPF element
				// can have only one parent, so Root cannot stay as content in two presenters.
				if (ContentPresenter != null)
					ContentPresenter.Content = null;

				_contentPresenter = value;

				if (ContentPresenter != null)
				{
					View.OnContentPresenterProvided();
				}
			}
		}

		/// <summary>
		/// Gets or sets the space at the center of the Doughnut as a percentage of the radius.
		/// </summary>
		public double InnerExtent
		{
			get
			{
				return (double)GetValue(InnerExtentProperty);
			}
			set
			{
				SetValue(InnerExtentProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the collection of selected slices.
		/// </summary>
		[SuppressWidgetMember]
		public SliceCollection SelectedSlices
		{
			get
			{
				return _selectedSlices;
			}
			set
			{
				_selectedSlices.IsAttached = false;
				_selectedSlices = value;
				_selectedSlices.Chart = this;
				_selectedSlices.IsAttached = true;
				_selectedSlices.UseForSelection = true;
				foreach (Slice item in _selectedSlices)
					item.IsSelected = true;
			}
		}

		/// <summary>
		/// Gets or sets the collection of exploded slices.
		/// </summary>
		[SuppressWidgetMember]
		public SliceCollection ExplodedSlices
		{
			get
			{
				return _explodedSlices;
			}
			set
			{
				_explodedSlices.IsAttached = false;
				_explodedSlices = value;
				_explodedSlices.Chart = this;
				_explodedSlices.IsAttached = true;
				_explodedSlices.UseForSelection = false;
				foreach (Slice item in _explodedSlices)
					item.IsExploded = true;
			}
		}

		/// <summary>
		/// Gets or sets the style to use for selected Slices.
		/// </summary>
		public Style SelectedStyle
		{
			get
			{
				return (Style)GetValue(SelectedStyleProperty);
			}
			set
			{
				SetValue(SelectedStyleProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the data for the center element of the doughnut chart.
		/// </summary>
		[SuppressWidgetMember]
		public object CenterData
		{
			get
			{
				return GetValue(CenterDataProperty);
			}
			set
			{
				SetValue(CenterDataProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the data template for the center element of the doughnut chart.
		/// </summary>
		[SuppressWidgetMember]
		public DataTemplate CenterDataTemplate
		{
			get
			{
				return (DataTemplate)GetValue(CenterDataTemplateProperty);
			}
			set
			{
				SetValue(CenterDataTemplateProperty, value);
			}
		}

		internal XamDoughnutChartView View { get; set; }

		/// <inheritdocs/>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Without a template part of this name, the root canvas is never hosted and the chart
			// does not render from here.
			ContentPresenter = GetTemplateChild(ContentPresenterName) as ContentPresenter;

			if (ContentPresenter == null)
				return;

			View.OnTemplateProvided();
		}

		/// <summary>
		/// Called when the user selects or deselects the Slice.
		/// </summary>
		/// <param name="slice">The slice to select or deselect.</param>
		/// <param name="shouldSelect">Whether the slice should be selected or not.</param>
		protected internal virtual void SelectSlice(Slice slice, bool shouldSelect)
		{
			// Has no effect while AllowSliceSelection is false. The Contains checks keep Add from
			// creating duplicates and Remove from running on absent slices.
			if (this.AllowSliceSelection)
			{
				if (!this.SelectedSlices.Contains(slice))
				{
					if (shouldSelect)
					{
						this.SelectedSlices.Add(slice);
					}
				}

				if (this.SelectedSlices.Contains(slice) && !shouldSelect)
				{
					this.SelectedSlices.Remove(slice);
				}
			}
		}

		/// <summary>
		/// Called when the user explodes or un-explodes the Slice.
		/// </summary>
		/// <param name="slice">The slice to explode or un-explode.</param>
		/// <param name="explode">Whether the slice should be exploded or not.</param>
		protected internal virtual void ExplodeSlice(Slice slice, bool explode)
		{
			// Has no effect while AllowSliceExplosion is false. The Contains checks keep the
			// collection free of duplicates.
			if (this.AllowSliceExplosion)
			{
				if (!this.ExplodedSlices.Contains(slice))
				{
					if (explode)
					{
						this.ExplodedSlices.Add(slice);
					}
				}

				if (this.ExplodedSlices.Contains(slice) && !explode)
				{
					this.ExplodedSlices.Remove(slice);
				}
			}
		}

		/// <summary>
		/// Called when a property updated event is raised on the <see cref="XamDoughnutChart"/>.
		/// </summary>
		/// <param name="sender">The object on which the property update event was raised.</param>
		/// <param name="propertyName">The property name of the updated property.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected virtual void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// Pushes the new style only to series present now. A series added later does not get
			// it through this path.
			if (propertyName == SelectedStylePropertyName)
			{
				foreach (var series in Series)
					series.SelectedStyleResolved = (Style)newValue;
			}
		}

		/// <summary>
		/// PropertyChanged carries only the name. PropertyUpdated also carries the old and new
		/// values.
		/// </summary>
		protected void RaisePropertyChanged(string name, object oldValue, object newValue)
		{
			if (this._propertyChanged != null)
				this._propertyChanged(this, new PropertyChangedEventArgs(name));
			if (this._propertyUpdated != null)
				this._propertyUpdated(this, new PropertyUpdatedEventArgs(name, oldValue, newValue));
		}

		internal virtual XamDoughnutChartView CreateView()
		{
			return new XamDoughnutChartView(this);
		}

		internal virtual void OnViewCreated(XamDoughnutChartView view)
		{
			View = view;
		}

		internal const string AllowSliceSelectionPropertyName = "AllowSliceSelection";

		internal const string IsSurfaceInteractionDisabledPropertyName = "IsSurfaceInteractionDisabled";

		internal const string AllowSliceExplosionPropertyName = "AllowSliceExplosion";

		internal const string InnerExtentPropertyName = "InnerExtent";

		internal const string SelectedStylePropertyName = "SelectedStyle";

		internal const string CenterDataPropertyName = "CenterData";

		internal const string CenterDataTemplatePropertyName = "CenterDataTemplate";

		internal void RenderSeries()
		{
			foreach (var series in this.Series)
				series.RenderSeries();
		}

		internal void PrepareCenterPresenter()
		{
			var viewport = View.Viewport;
			// Does nothing until layout has given the canvas a nonzero size; the viewport starts
			// as Rect.Empty.
			if (viewport.IsEmpty || viewport.Width == 0 || viewport.Height == 0)
				return;

			var controlCenter = new Point(viewport.Width / 2, viewport.Height / 2);
			var extent = Math.Min(viewport.Width / 2, viewport.Height / 2);

			// Radius of the hole scaled by 0.9 so the center content stays inside it. Example: a
			// 400x300 viewport gives extent 150, and InnerExtent 40 gives 60 * 0.9 = 54. The
			// presenter is then 108x108 at (146, 96).
			var innerRadius = InnerExtent * extent / 100 * 0.9;
			View.SetCenterPresenterSize(innerRadius * 2, innerRadius * 2);
			View.PositonCenterPresenter(controlCenter.X - innerRadius, controlCenter.Y - innerRadius);
		}

		/// <summary>
		/// Two passes: if any ring reports a size change, every ring's series view is told, not
		/// only the ring that changed.
		/// </summary>
		internal void RenderRings()
		{
			var updatedSize = false;
			foreach (var ring in _rings)
			{
				if (ring.RenderArcs())
					updatedSize = true;
			}
			if (updatedSize)
			{
				foreach (var ring in _rings)
				{
					ring.RingSeries.View.OnSizeChanged();
				}
			}
		}

		internal void PrepareRings()
		{
			var viewport = View.Viewport;
			if (viewport.IsEmpty || viewport.Width == 0 || viewport.Height == 0)
				return;

			var controlCenter = new Point(viewport.Width / 2, viewport.Height / 2);

			var extent = Math.Min(viewport.Width / 2, viewport.Height / 2);
			// Rings share the band between the hole and the outer edge equally, outermost last.
			// Example: extent 150, InnerExtent 40 and 3 rings give breadth 30 and inner radius 60.
			// The radii are 90, 120 and 150, so the outermost ring touches the extent. With no
			// rings the loop body never runs.
			var ringBreadth = (100 - InnerExtent) / 100 * extent / _rings.Count;
			var innerRadius = InnerExtent * extent / 100;

			var count = 1;
			foreach (var ring in _rings)
			{
				var ringRadius = innerRadius + ringBreadth * count;
				ring.RingBreadth = ringBreadth;
				ring.ControlSize = new Size(ringRadius * 2, ringRadius * 2);
				ring.Center = new Point(controlCenter.X - ringRadius, controlCenter.Y - ringRadius);
				// Hole of this ring as a percent of its own radius. Example: breadth 30 over
				// radius 90 gives 100 - 33.3 = 66.7.
				ring.InnerExtend = 100 - ringBreadth / ringRadius * 100;
				ring.PrepareArcs();
				count++;
			}
		}

		internal void PrepareRingCollection()
		{
			// Slices are cleared before the rings that hold them are discarded.
			this.ExplodedSlices.Clear();
			this.SelectedSlices.Clear();
			this._rings.Clear();
			// Puts the center presenter back on the canvas if it was removed.
			this.View.EnsureCenterPresenter();
			var count = 0;
			for (int i = 0; i < Series.Count; i++)
			{
				var series = Series[i];
				series.Chart = this;
				// AddSeries skips series already on the canvas, so rebuilding does not add them
				// twice.
				View.AddSeries(series);
				var curRings = series.AnalyzeRings();
				foreach (var ring in curRings)
				{
					ring.Owner = this;
					// Ring indexes run across all series in series order, starting at 0, not per
					// series.
					ring.Index = count;
					_rings.Add(ring);
					count++;
				}
			}
		}

		/// <summary>
		/// Called when the size of the chart's drawing area changes; renders the chart again.
		/// </summary>
		protected internal virtual void OnSizeUpdated()
		{
			this.RenderChart();
		}

		internal void RenderChart()
		{
			// Order matters: ring geometry first, then series, then arcs, then the center
			// presenter sized from the same viewport.
			this.PrepareRings();
			this.RenderSeries();
			this.RenderRings();
			this.PrepareCenterPresenter();
			this.View.UpdateView();
		}

		private SliceClickEventHandler _onSliceClick;
		/// <summary>
		/// Occurs when the user clicks on a slice in the chart.
		/// </summary>
		public event SliceClickEventHandler SliceClick
		{
			add
			{
				_onSliceClick += value;
			}
			remove
			{
				_onSliceClick -= value;
			}
		}
		internal void OnSliceClick(object sender, SliceClickEventArgs e)
		{
			if (_onSliceClick != null)
				_onSliceClick(sender, e);
		}

		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Occurs when a property changes on the <see cref="XamDoughnutChart"/>.
		/// </summary>
		[SuppressWidgetMember]
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				this._propertyChanged += value;
			}
			remove
			{
				this._propertyChanged -= value;
			}
		}

		private PropertyUpdatedEventHandler _propertyUpdated;

		/// <summary>
		/// Occurs when a property changes on the <see cref="XamDoughnutChart"/>, this event
		/// provides details about what the old and new values were.
		/// </summary>
		[SuppressWidgetMember]
		public event PropertyUpdatedEventHandler PropertyUpdated
		{
			add
			{
				this._propertyUpdated += value;
			}
			remove
			{
				this._propertyUpdated -= value;
			}
		}
	}
}
