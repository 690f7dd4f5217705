using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Provides a representation of a pointer style tool tip that can be shown over top of a chart.
	/// </summary>
	[TemplatePart(Name = "PART_POINTEROUTLINE", Type = typeof(Polyline))]
	[TemplatePart(Name = "PART_CONTENT", Type = typeof(ContentControl))]
	[TemplatePart(Name = "PART_POINTER", Type = typeof(Polygon))]
	public class PointerTooltip : ContentControl, INotifyPropertyChanged
	{
		// Internal properties    
		internal const string ToolTipStylePropertyName = "ToolTipStyle";
		/// <summary>
		/// These strings are both the registered dependency property names and the keys
		/// PropertyUpdatedOverride switches on, so renaming one changes both.
		/// </summary>
		internal const string PointerPositionPropertyName = "PointerPosition";
		internal const string PointerInsetPropertyName = "PointerInset";
		internal const string PointerWidthPropertyName = "PointerWidth";
		internal const string PointerVisibilityPropertyName = "PointerVisibility";
		internal const string PointerLocationPropertyName = "PointerLocation";
		internal const string ActualPointerStartPositionPropertyName = "ActualPointerStartPosition";
		internal const string ActualPointerFirstPositionPropertyName = "ActualPointerFirstPosition";
		internal const string ActualPointerSecondPositionPropertyName = "ActualPointerSecondPosition";
		internal const string ActualBoxTopLeftPositionPropertyName = "ActualBoxTopLeftPosition";
		internal const string ActualBoxTopRightPositionPropertyName = "ActualBoxTopRightPosition";
		internal const string ActualBoxBottomLeftPositionPropertyName = "ActualBoxBottomLeftPosition";
		internal const string ActualBoxBottomRightPositionPropertyName = "ActualBoxBottomRightPosition";
		internal const string ActualBoxWidthPropertyName = "ActualBoxWidth";
		internal const string ActualBoxHeightPropertyName = "ActualBoxHeight";
		internal const string ActualBoxFullHeightPropertyName = "ActualBoxFullHeight";
		internal const string ActualBoxFullWidthPropertyName = "ActualBoxFullWidth";
		internal const string PointerPointsPropertyName = "PointerPoints";
		internal const string PointerOutlinePointsPropertyName = "PointerOutlinePoints";
		



		/// <summary>
		/// Initializes a new instance of the <see cref="PointerTooltip"/> class.
		/// </summary>
		public PointerTooltip()
			: base()
		{
			// Theme style lookup is keyed on this type, so the default template supplies the PART_
			// elements.
			this.DefaultStyleKey = typeof(PointerTooltip);

			// Treat my own property updates

			PropertyUpdatedEventHandler handlePropertyUpdates = (object o, PropertyUpdatedEventArgs e) =>
				{
					// Routes this control's own updates into the overridable hook. Being added in
					// the constructor, it is the first handler and runs before any added later.
					this.PropertyUpdatedOverride(o, e.PropertyName, e.OldValue, e.NewValue);
				};

			this.PropertyUpdated += handlePropertyUpdates;
			// A NaN position differs from any finite PointerPosition, so the first measure takes
			// the full pass instead of the cached early return.
			_lastPosition = new Point(double.NaN, double.NaN);
		}

		#region Properties
		#region ToolTipStyle

		/// <summary>
		/// Identifies the <see cref="ToolTipStyle"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ToolTipStyleProperty =
					DependencyProperty.Register(PointerTooltip.ToolTipStylePropertyName, typeof(Style), typeof(PointerTooltip),
					new PropertyMetadata(null,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ToolTipStylePropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the ToolTip style to apply to the popup card.		
		/// </summary>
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
		#endregion
		#region PointerPosition

		/// <summary>
		/// Identifies the <see cref="PointerPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerPositionProperty =
					DependencyProperty.Register(PointerTooltip.PointerPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the input position for the indicator.  That is, position of the data point to show in the chart's coordinate system.		
		/// </summary>
		public Point PointerPosition
		{
			get
			{
				return (Point)GetValue(PointerPositionProperty);
			}
			set
			{
				SetValue(PointerPositionProperty, value);
			}
		}
		#endregion
		#region PointerInset

		/// <summary>
		/// Identifies the <see cref="PointerInset"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerInsetProperty =
					DependencyProperty.Register(PointerTooltip.PointerInsetPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(7.5,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerInsetPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the distance, in pixels, that the tooltip should be inset from the corner
		/// to avoid overlap of the pointer and popup sections.		
		/// </summary>
		public double PointerInset
		{
			get
			{
				return (double)GetValue(PointerInsetProperty);
			}
			set
			{
				SetValue(PointerInsetProperty, value);
			}
		}
		#endregion
		#region PointerWidth

		/// <summary>
		/// Identifies the <see cref="PointerWidth"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerWidthProperty =
					DependencyProperty.Register(PointerTooltip.PointerWidthPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(5.0,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerWidthPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the pixel width of the pointer as it intersects the popup box.		
		/// </summary>
		public double PointerWidth
		{
			get
			{
				return (double)GetValue(PointerWidthProperty);
			}
			set
			{
				SetValue(PointerWidthProperty, value);
			}
		}
		#endregion
		#region PointerVisibility

		/// <summary>
		/// Identifies the <see cref="PointerVisibility"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerVisibilityProperty =
					DependencyProperty.Register(PointerTooltip.PointerVisibilityPropertyName, typeof(Visibility), typeof(PointerTooltip),
					new PropertyMetadata(Visibility.Visible,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerVisibilityPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the visibility of the pointer portion of the tooltip.		
		/// </summary>
		public Visibility PointerVisibility
		{
			get
			{
				return (Visibility)GetValue(PointerVisibilityProperty);
			}
			set
			{
				SetValue(PointerVisibilityProperty, value);
			}
		}
		#endregion
		#region PointerLocation

		/// <summary>
		/// Identifies the <see cref="PointerLocation"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerLocationProperty =
					DependencyProperty.Register(PointerTooltip.PointerLocationPropertyName, typeof(PointerTooltipPointerLocation), typeof(PointerTooltip),
					new PropertyMetadata(PointerTooltipPointerLocation.Auto,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerLocationPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets where the pointer should be shown in relation to the ToolTip content.		
		/// </summary>
		public PointerTooltipPointerLocation PointerLocation
		{
			get
			{
				return (PointerTooltipPointerLocation)GetValue(PointerLocationProperty);
			}
			set
			{
				SetValue(PointerLocationProperty, value);
			}
		}
		#endregion
		#region ActualPointerStartPosition

		/// <summary>
		/// Identifies the <see cref="ActualPointerStartPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualPointerStartPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualPointerStartPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualPointerStartPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the point at which the pointer inverts to the outline.		
		/// </summary>
		public Point ActualPointerStartPosition
		{
			get
			{
				return (Point)GetValue(ActualPointerStartPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualPointerStartPositionProperty, value);
			}
		}
		#endregion
		#region ActualPointerFirstPosition

		/// <summary>
		/// Identifies the <see cref="ActualPointerFirstPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualPointerFirstPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualPointerFirstPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualPointerFirstPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position of a tooltip 
		/// </summary>
		public Point ActualPointerFirstPosition
		{
			get
			{
				return (Point)GetValue(ActualPointerFirstPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualPointerFirstPositionProperty, value);
			}
		}
		#endregion
		#region ActualPointerSecondPosition

		/// <summary>
		/// Identifies the <see cref="ActualPointerSecondPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualPointerSecondPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualPointerSecondPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualPointerSecondPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position second pointer endpoint in its outline animation.		
		/// </summary>
		public Point ActualPointerSecondPosition
		{
			get
			{
				return (Point)GetValue(ActualPointerSecondPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualPointerSecondPositionProperty, value);
			}
		}
		#endregion
		#region ActualBoxTopLeftPosition

		/// <summary>
		/// Identifies the <see cref="ActualBoxTopLeftPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxTopLeftPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxTopLeftPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxTopLeftPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position of the upper left of the box.		
		/// </summary>
		public Point ActualBoxTopLeftPosition
		{
			get
			{
				return (Point)GetValue(ActualBoxTopLeftPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxTopLeftPositionProperty, value);
			}
		}
		#endregion
		#region ActualBoxTopRightPosition

		/// <summary>
		/// Identifies the <see cref="ActualBoxTopRightPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxTopRightPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxTopRightPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxTopRightPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position of the top right box point.		
		/// </summary>
		public Point ActualBoxTopRightPosition
		{
			get
			{
				return (Point)GetValue(ActualBoxTopRightPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxTopRightPositionProperty, value);
			}
		}
		#endregion
		#region ActualBoxBottomLeftPosition

		/// <summary>
		/// Identifies the <see cref="ActualBoxBottomLeftPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxBottomLeftPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxBottomLeftPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxBottomLeftPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position of the botton left box point.		
		/// </summary>
		public Point ActualBoxBottomLeftPosition
		{
			get
			{
				return (Point)GetValue(ActualBoxBottomLeftPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxBottomLeftPositionProperty, value);
			}
		}
		#endregion
		#region ActualBoxBottomRightPosition

		/// <summary>
		/// Identifies the <see cref="ActualBoxBottomRightPosition"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxBottomRightPositionProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxBottomRightPositionPropertyName, typeof(Point), typeof(PointerTooltip),
					new PropertyMetadata(new Point(0, 0),
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxBottomRightPositionPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the position of the bottom right of the box.		
		/// </summary>
		public Point ActualBoxBottomRightPosition
		{
			get
			{
				return (Point)GetValue(ActualBoxBottomRightPositionProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxBottomRightPositionProperty, value);
			}
		}
		#endregion
		#region ActualBoxWidth

		/// <summary>
		/// Identifies the <see cref="ActualBoxWidth"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxWidthProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxWidthPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(0.0,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxWidthPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the width of the box body without the pointer.		
		/// </summary>
		public double ActualBoxWidth
		{
			get
			{
				return (double)GetValue(ActualBoxWidthProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxWidthProperty, value);
			}
		}
		#endregion
		#region ActualBoxHeight

		/// <summary>
		/// Identifies the <see cref="ActualBoxHeight"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxHeightProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxHeightPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(0.0,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxHeightPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the height of the tooltip without the pointer.		
		/// </summary>
		public double ActualBoxHeight
		{
			get
			{
				return (double)GetValue(ActualBoxHeightProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxHeightProperty, value);
			}
		}
		#endregion
		#region ActualBoxFullHeight

		/// <summary>
		/// Identifies the <see cref="ActualBoxFullHeight"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxFullHeightProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxFullHeightPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(0.0,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxFullHeightPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the height of the box, including the upper part of hte pointer.		
		/// </summary>
		public double ActualBoxFullHeight
		{
			get
			{
				return (double)GetValue(ActualBoxFullHeightProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxFullHeightProperty, value);
			}
		}
		#endregion
		#region ActualBoxFullWidth

		/// <summary>
		/// Identifies the <see cref="ActualBoxFullWidth"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty ActualBoxFullWidthProperty =
					DependencyProperty.Register(PointerTooltip.ActualBoxFullWidthPropertyName, typeof(double), typeof(PointerTooltip),
					new PropertyMetadata(0.0,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.ActualBoxFullWidthPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets or sets the total width of the box, including the side part of the pointer.		
		/// </summary>
		public double ActualBoxFullWidth
		{
			get
			{
				return (double)GetValue(ActualBoxFullWidthProperty);
			}
			protected internal set
			{
				SetValue(ActualBoxFullWidthProperty, value);
			}
		}
		#endregion
		#region PointerPoints

		/// <summary>
		/// Identifies the <see cref="PointerPoints"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerPointsProperty =
					DependencyProperty.Register(PointerTooltip.PointerPointsPropertyName, typeof(PointCollection), typeof(PointerTooltip),
					new PropertyMetadata(null,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerPointsPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets the collection of points needed to describe the pointer's shape.		
		/// </summary>
		public PointCollection PointerPoints
		{
			get
			{
				return (PointCollection)GetValue(PointerPointsProperty);
			}
			protected internal set
			{
				SetValue(PointerPointsProperty, value);
			}
		}
		#endregion
		#region PointerOutlinePoints

		/// <summary>
		/// Identifies the <see cref="PointerOutlinePoints"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty PointerOutlinePointsProperty =
					DependencyProperty.Register(PointerTooltip.PointerOutlinePointsPropertyName, typeof(PointCollection), typeof(PointerTooltip),
					new PropertyMetadata(null,
						(sender, e) =>
						{
							(sender as PointerTooltip).RaisePropertyChanged(PointerTooltip.PointerOutlinePointsPropertyName, e.OldValue, e.NewValue);
						}));

		/// <summary>
		/// Gets the collection of points needed to describe the  pointer's inverted shape.		
		/// </summary>
		public PointCollection PointerOutlinePoints
		{
			get
			{
				return (PointCollection)GetValue(PointerOutlinePointsProperty);
			}
			protected internal set
			{
				SetValue(PointerOutlinePointsProperty, value);
			}
		}
		#endregion
		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Invoked when a property is changed.
		/// </summary>
		/// <param name="name">The name of the property that was changed.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected void RaisePropertyChanged(string name, object oldValue, object newValue)
		{
			// Copied to a local so the null check and the call see the same delegate, even if a
			// handler is removed on another thread meanwhile.
			PropertyChangedEventHandler handler = _propertyChangedHandlers;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}

			// Both events fire for every dependency property change. PropertyChanged carries only
			// the name; PropertyUpdated adds the old and new values.
			PropertyUpdatedEventHandler handler2 = _propertyUpdatedHandlers;
			if (handler2 != null)
			{
				handler2(this, new PropertyUpdatedEventArgs(name, oldValue, newValue));
			}
		}

		private PropertyChangedEventHandler _propertyChangedHandlers;

		/// <summary>
		/// Occurs when a property has changed.
		/// </summary>
		/// <remarks>This event conforms to the standard pattern used by all XAML controls, and is the integration point for '.NET-aware'
		/// technologies, such as data-binding.</remarks>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler originalHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					// Lock-free add that retries until no other thread replaced the list between
					// the read and the exchange. Delegate.Combine with a null list returns the new
					// handler itself.
					originalHandler = _propertyChangedHandlers;
					newHandler = (PropertyChangedEventHandler)global::System.Delegate.Combine(originalHandler, value);
				}
				while (originalHandler !=
						System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
							ref _propertyChangedHandlers, newHandler, originalHandler));
			}
			remove
			{
				PropertyChangedEventHandler originalHandler;
				PropertyChangedEventHandler newHandler;
				do
				{
					// Same retry loop for removal. Delegate.Remove of a handler that is not in the
					// list returns the list unchanged.
					originalHandler = _propertyChangedHandlers;
					newHandler = (PropertyChangedEventHandler)global::System.Delegate.Remove(originalHandler, value);
				}
				while (originalHandler !=
						System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
							ref _propertyChangedHandlers, newHandler, originalHandler));
			}
		}

		private PropertyUpdatedEventHandler _propertyUpdatedHandlers;
		/// <summary>
		/// Occurs when a property has been updated.
		/// </summary>
		/// <remarks>
		/// This event includes the old and new values of the property, in addition to the property name.
		/// </remarks>
		public event PropertyUpdatedEventHandler PropertyUpdated
		{
			add
			{
				PropertyUpdatedEventHandler originalHandler;
				PropertyUpdatedEventHandler newHandler;
				do
				{
					// Same compare-and-exchange pattern as PropertyChanged, so concurrent
					// subscriptions are not lost.
					originalHandler = _propertyUpdatedHandlers;
					newHandler = (PropertyUpdatedEventHandler)global::System.Delegate.Combine(originalHandler, value);
				}
				while (originalHandler !=
						System.Threading.Interlocked.CompareExchange<PropertyUpdatedEventHandler>(
							ref _propertyUpdatedHandlers, newHandler, originalHandler));
			}
			remove
			{
				PropertyUpdatedEventHandler originalHandler;
				PropertyUpdatedEventHandler newHandler;
				do
				{
					originalHandler = _propertyUpdatedHandlers;
					newHandler = (PropertyUpdatedEventHandler)global::System.Delegate.Remove(originalHandler, value);
				}
				while (originalHandler !=
						System.Threading.Interlocked.CompareExchange<PropertyUpdatedEventHandler>(
							ref _propertyUpdatedHandlers, newHandler, originalHandler));
			}
		}
		#endregion

		/// <summary>
		/// Called when a property has been updated.
		/// </summary>
		protected virtual void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// Only position and visibility changes invalidate measure. Other changes,
			// PointerLocation, PointerInset and PointerWidth included, don't schedule a new
			// measure here.
			switch (propertyName)
			{
				case PointerTooltip.PointerPositionPropertyName:
          this.MeasureInvalid();
					break;
				case PointerTooltip.PointerVisibilityPropertyName:
					this.MeasureInvalid();
					break;
				default:			
				break;
			}
		}

		private Point _lastPosition;
		private PointerTooltipPointerLocation _lastLocation;
		private double _lastWidthDelta;
		private double _lastHeightDelta;

		/// <summary>
		/// Gets the visual element containing the contents of the panel.
		/// </summary>
		protected ContentControl ContentControl { get; set; }

		/// <summary>
		/// This method is invoked when the underlying ControlTemplate is applied to this control.
		/// </summary>
		/// <para class="body">When a control template is defined in XAML markup, it is expanded at run time into a visual tree when the control
		/// is instantiated, and applied to a control at run-time. If you are authoring a control, this method allows you to act on the expansion
		/// of the template, typically by looking for a known GridPanel element name and performing extra logic on that.
		/// </para>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The direct cast throws if PART_CONTENT exists with another type, and a missing part
			// gives null. The two shapes use as, so a missing or mismatched part is simply null.
			this.ContentControl = (ContentControl)this.GetTemplateChild("PART_CONTENT");
			this.PointerShape = this.GetTemplateChild("PART_POINTER") as Polygon;
			this.PointerOutlineShape = this.GetTemplateChild("PART_POINTEROUTLINE") as Polyline;
			// A new template brings new shapes, and the early return in MeasureOverride never
			// assigns shape points. Resetting the cached position forces a full pass that fills
			// them.
			_lastPosition = new Point(double.NaN, double.NaN);
		}

	protected Polygon PointerShape {get;set;}
	protected Polyline PointerOutlineShape {get;set;}

		private void MeasureInvalid()
		{
			this.InvalidateMeasure();
		}

		/// <summary>
		/// Measures the size in layout required for child elements and determines a size for the FrameworkElement-derived class.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Do the default stuff.
			double width = 0;
			double height = 0;

			// Without PART_CONTENT the box measures as 0x0.
			if (this.ContentControl != null)
			{

				this.ContentControl.Measure(availableSize);

				// Non-finite desired sizes fall back to 0 so the geometry below stays finite.
				if (!double.IsNaN(this.ContentControl.DesiredSize.Width) && !double.IsInfinity(this.ContentControl.DesiredSize.Width)) {
					width = this.ContentControl.DesiredSize.Width;
				}
				if (!double.IsNaN(this.ContentControl.DesiredSize.Height) && !double.IsInfinity(this.ContentControl.DesiredSize.Height)) {
					height = this.ContentControl.DesiredSize.Height;
				}
			}


			// Reuses the last layout when the requested location, the target position and the
			// content size have not changed. _lastLocation holds the requested value, which may be
			// Auto, not the edge it resolved to. So an Auto tooltip keeps its resolved edge until
			// one of these inputs changes. PointerInset and PointerWidth are not part of this
			// check.
			if (_lastLocation == this.PointerLocation && _lastPosition.Equals(this.PointerPosition) && width == this.ActualBoxWidth && height == this.ActualBoxHeight)
			{
				ActualBoxWidth = width;
				ActualBoxHeight = height;
				if (PointerVisibility == Visibility.Visible)
				{
					// The cached deltas are the extra width and height the pointer added beyond
					// the box in the last full pass. Adding them back gives that same full size
					// without recomputing the geometry.
					width += _lastWidthDelta;
					height += _lastHeightDelta;
				}
				return new Size(width, height);
			}

			// Anchor points in content coordinates, with the origin at the box's top-left. The
			// corners are p1 (top-left), p3 (top-right), p4 (bottom-right) and p6 (bottom-left).
			// p2 is the top middle, p7 the left middle, p8 the right middle and p5 the box centre.
			// Example, 100x40 content: p2 (50,0), p5 (50,20), p8 (100,20).
			var p1 = new Point(0, 0);
			var p2 = new Point(width * 0.5, 0);
			var p3 = new Point(width, 0);
			var p4 = new Point(width, height);
			var p5 = new Point(width * 0.5, height * 0.5);
			var p6 = new Point(0, height);
			var p7 = new Point(0, height * 0.5);
			var p8 = new Point(width, height * 0.5);

			double boxWidth = width;
			double boxHeight = height;
			double fullWidth = width;
			double fullHeight = height;


			var p0 = new Point(0, 0);
			var pa1 = new Point(0, 0);
			var pa2 = new Point(0, 0);
			var pb1 = new Point(0, 0);
			var pb2 = new Point(0, 0);

			var ip = this.PointerInset;
			var ins = this.PointerWidth;
			var pointer = this.PointerLocation;
			var pos = this.PointerPosition;
			double wd = 0;
			double hd = 0;

			// do the calculations.

			var d1 = Math.Pow(p1.X - pos.X, 2) + Math.Pow(p1.Y - pos.Y, 2);
			var d2 = Math.Pow(p2.X - pos.X, 2) + Math.Pow(p2.Y - pos.Y, 2);
			var d3 = Math.Pow(p3.X - pos.X, 2) + Math.Pow(p3.Y - pos.Y, 2);
			var d5 = Math.Pow(p8.X - pos.X, 2) + Math.Pow(p8.Y - pos.Y, 2);
			var d6 = Math.Pow(p4.X - pos.X, 2) + Math.Pow(p4.Y - pos.Y, 2);
			var d7 = Math.Pow(p5.X - pos.X, 2) + Math.Pow(p5.Y - pos.Y, 2);
			var d8 = Math.Pow(p6.X - pos.X, 2) + Math.Pow(p6.Y - pos.Y, 2);
			var dx = Math.Pow(p7.X - pos.X, 2) + Math.Pow(p7.Y - pos.Y, 2);

			// Squared distances are enough because only their order matters; skipping the square
			// root changes no comparison. d5 is measured to p8 and d6 to p4. If the target has a
			// NaN coordinate, no distance equals min, so pointer stays Auto.
			var min = double.MaxValue;

			min = Math.Min(min, d1);
			min = Math.Min(min, d2);
			min = Math.Min(min, d3);
			min = Math.Min(min, d5);
			min = Math.Min(min, d6);
			min = Math.Min(min, d7);
			min = Math.Min(min, d8);
			min = Math.Min(min, dx);


			// Auto picks the edge whose anchor point is nearest the target. Later tests overwrite
			// earlier ones, so a tie goes to the last match in this order: d1, dx, d8, d3, d5, d6,
			// d2, d7. With empty content (width and height 0) all eight points coincide and every
			// distance ties, so the result is BottomMiddle.
			if (pointer == PointerTooltipPointerLocation.Auto)
			{
				if (min == d1)
				{
					pointer = PointerTooltipPointerLocation.LeftTop;
					if (pos.X >= p1.X)
					{
						pointer = PointerTooltipPointerLocation.TopLeft;
					}
				}
				if (min == dx)
				{
					pointer = PointerTooltipPointerLocation.LeftMiddle;
				}
				if (min == d8)
				{
					pointer = PointerTooltipPointerLocation.LeftBottom;
					if (pos.X >= p6.X)
					{
						pointer = PointerTooltipPointerLocation.BottomLeft;
					}

				}
				if (min == d3)
				{
					pointer = PointerTooltipPointerLocation.RightTop;
					if (pos.X <= p3.X)
					{
						pointer = PointerTooltipPointerLocation.TopRight;
					}
				}
				if (min == d5)
				{
					pointer = PointerTooltipPointerLocation.RightMiddle;
				}
				if (min == d6)
				{
					pointer = PointerTooltipPointerLocation.RightBottom;
					if (pos.X <= p4.X)
					{
						pointer = PointerTooltipPointerLocation.BottomRight;
					}
				}
				if (min == d2)
				{
					pointer = PointerTooltipPointerLocation.TopMiddle;
				}
				if (min == d7)
				{
					pointer = PointerTooltipPointerLocation.BottomMiddle;
				}
			}

			
			// pb1 and pb2 are p0 and pa1 moved pd pixels into the box, perpendicular to the edge.
			// The filled polygon therefore overlaps the box border by 3 pixels. The outline leaves
			// these points out and draws only the two outer sides.
			var pd = 3;

			// p0 and pa1 are the base of the pointer on the box edge, PointerWidth apart. Corner
			// cases offset the base by PointerInset from the corner; middle cases centre it on the
			// edge. Example, TopLeft with the defaults 7.5 and 5: p0 (7.5,0), pa1 (12.5,0), pb1
			// (7.5,3), pb2 (12.5,3). If pointer is still Auto here, no case applies and all four
			// points stay at (0,0).
			switch (pointer)
			{
				case PointerTooltipPointerLocation.TopLeft:
					p0 = new Point(p1.X + ip, p1.Y);
					pa1 = new Point(p1.X + ip + ins, p1.Y);
					pb1 = new Point(p1.X + ip, p1.Y + pd);
					pb2 = new Point(p1.X + ip + ins, p1.Y + pd);
					break;
				case PointerTooltipPointerLocation.TopMiddle:
					p0 = new Point((p1.X + p3.X) / 2 - ins / 2, p1.Y);
					pa1 = new Point((p1.X + p3.X) / 2 + ins / 2, p1.Y);
					pb1 = new Point((p1.X + p3.X) / 2 - ins / 2, p1.Y + pd);
					pb2 = new Point((p1.X + p3.X) / 2 + ins / 2, p1.Y + pd);
					break;
				case PointerTooltipPointerLocation.TopRight:
					p0 = new Point(p3.X - ip, p1.Y);
					pa1 = new Point(p3.X - ip - ins, p1.Y);
					pb1 = new Point(p3.X - ip, p1.Y + pd);
					pb2 = new Point(p3.X - ip - ins, p1.Y + pd);
					break;
				case PointerTooltipPointerLocation.RightTop:
					p0 = new Point(p3.X, p3.Y + ip);
					pa1 = new Point(p3.X, p3.Y + ip + ins);
					pb1 = new Point(p3.X - pd, p3.Y + ip);
					pb2 = new Point(p3.X - pd, p3.Y + ip + ins);
					break;
				case PointerTooltipPointerLocation.RightMiddle:
					p0 = new Point(p3.X, (p3.Y + p4.Y) / 2 - ins / 2);
					pa1 = new Point(p3.X, (p3.Y + p4.Y) / 2 + ins / 2);
					pb1 = new Point(p3.X - pd, (p3.Y + p4.Y) / 2 - ins / 2);
					pb2 = new Point(p3.X - pd, (p3.Y + p4.Y) / 2 + ins / 2);
					break;
				case PointerTooltipPointerLocation.RightBottom:
					p0 = new Point(p4.X, p4.Y - ip);
					pa1 = new Point(p4.X, p4.Y - ip - ins);
					pb1 = new Point(p4.X - pd, p4.Y - ip);
					pb2 = new Point(p4.X - pd, p4.Y - ip - ins);
					break;
				case PointerTooltipPointerLocation.BottomRight:
					p0 = new Point(p4.X - ip, p4.Y);
					pa1 = new Point(p4.X - ip - ins, p4.Y);
					pb1 = new Point(p4.X - ip, p4.Y - pd);
					pb2 = new Point(p4.X - ip - ins, p4.Y - pd);
					break;
				case PointerTooltipPointerLocation.BottomMiddle:
					p0 = new Point((p6.X + p4.X) / 2 - ins / 2, p4.Y);
					pa1 = new Point((p6.X + p4.X) / 2 + ins / 2, p4.Y);
					pb1 = new Point((p6.X + p4.X) / 2 - ins / 2, p4.Y - pd);
					pb2 = new Point((p6.X + p4.X) / 2 + ins / 2, p4.Y - pd);
					break;
				case PointerTooltipPointerLocation.BottomLeft:
					p0 = new Point(p6.X + ip, p6.Y);
					pa1 = new Point(p6.X + ip + ins, p6.Y);
					pb1 = new Point(p6.X + ip, p6.Y - pd);
					pb2 = new Point(p6.X + ip + ins, p6.Y - pd);
					break;
				case PointerTooltipPointerLocation.LeftBottom:
					p0 = new Point(p1.X, p6.Y - ip);
					pa1 = new Point(p1.X, p6.Y - ip - ins);
					pb1 = new Point(p1.X + pd, p6.Y - ip);
					pb2 = new Point(p1.X + pd, p6.Y - ip - ins);
					break;
				case PointerTooltipPointerLocation.LeftMiddle:
					p0 = new Point(p1.X, (p1.Y + p6.Y) / 2 - ins / 2);
					pa1 = new Point(p1.X, (p1.Y + p6.Y) / 2 + ins / 2);
					pb1 = new Point(p1.X + pd, (p1.Y + p6.Y) / 2 - ins / 2);
					pb2 = new Point(p1.X + pd, (p1.Y + p6.Y) / 2 + ins / 2);
					break;
				case PointerTooltipPointerLocation.LeftTop:
					p0 = new Point(p1.X, p1.Y + ip);
					pa1 = new Point(p1.X, p1.Y + ip + ins);
					pb1 = new Point(p1.X + pd, p1.Y + ip);
					pb2 = new Point(p1.X + pd, p1.Y + ip + ins);
					break;
			}

			Point pointerStart = new Point(pos.X, pos.Y);

			//extension
			if (pointerStart.Y < p1.Y)
			{
				// A target above the box pulls the box down by the gap, so the tip sits at y = 0
				// and no coordinate goes negative; fullHeight grows by the same amount. Example:
				// box 100x40 with target (50,-20) gives delta 20, box top-left (0,20), tip (50,0)
				// and full height 60. Only the corners and the pointer points move; the midpoints
				// were needed only to choose the edge.
				var delta2 = p1.Y - pointerStart.Y;
				pointerStart = new Point(pointerStart.X, 0);
				fullHeight += delta2;
				p1 = new Point(p1.X, p1.Y + delta2);
				p3 = new Point(p3.X, p3.Y + delta2);
				p6 = new Point(p6.X, p6.Y + delta2);
				p4 = new Point(p4.X, p4.Y + delta2);

				p0 = new Point(p0.X, p0.Y + delta2);
				pa1 = new Point(pa1.X, pa1.Y + delta2);
				pb1 = new Point(pb1.X, pb1.Y + delta2);
				pb2 = new Point(pb2.X, pb2.Y + delta2);
			}
			else
			{
				// A target at or below the top leaves the box in place, and the full height
				// reaches down to the tip when it lies below the box. Example, box height 40: a
				// target Y of 70 gives 70, and a target Y of 10 keeps 40.
				fullHeight = Math.Max(pointerStart.Y, boxHeight);
			}
			if (pointerStart.X < p1.X)
			{
				// The horizontal counterpart: a target left of the box pushes the box right by the
				// gap, and the tip lands at x = 0.
				var delta2 = p1.X - pointerStart.X;
				pointerStart = new Point(0, pointerStart.Y);
				fullWidth += delta2;
				p1 = new Point(p1.X + delta2, p1.Y);
				p3 = new Point(p3.X + delta2, p3.Y);
				p6 = new Point(p6.X + delta2, p6.Y);
				p4 = new Point(p4.X + delta2, p4.Y);

				p0 = new Point(p0.X + delta2, p0.Y);
				pa1 = new Point(pa1.X + delta2, pa1.Y);
				pb1 = new Point(pb1.X + delta2, pb1.Y);
				pb2 = new Point(pb2.X + delta2, pb2.Y);
			}
			else
			{
				// A target right of the box widens the full size out to the tip. Example, box
				// width 100: a target X of 130 gives 130.
				fullWidth = Math.Max(pointerStart.X, boxWidth);
			}

			
			//deal with box.


			wd = fullWidth - boxWidth;
			// wd and hd are the space the pointer adds beyond the box, zero when the target lies
			// within it. They are cached for the early return above.
			hd = fullHeight - boxHeight;

			_lastWidthDelta = wd;
			_lastHeightDelta = hd;

			// The cache key is stored only after a full pass, so the early return always replays
			// values this code produced.
			_lastLocation = this.PointerLocation;
			_lastPosition = this.PointerPosition;

			// Each of these writes raises PropertyChanged and PropertyUpdated.
			// PropertyUpdatedOverride ignores these names, so publishing them does not schedule
			// another measure.
			this.ActualPointerStartPosition = pointerStart;
			this.ActualPointerFirstPosition = p0;
			this.ActualPointerSecondPosition = pa1;

			this.ActualBoxWidth = boxWidth;
			this.ActualBoxHeight = boxHeight;
			this.ActualBoxFullWidth = fullWidth;
			this.ActualBoxFullHeight = fullHeight;

			this.ActualBoxTopLeftPosition = p1;
			this.ActualBoxTopRightPosition = p3;
			this.ActualBoxBottomRightPosition = p4;
			this.ActualBoxBottomLeftPosition = p6;


			// The polygon runs from the inner base point pb2 out to the second base point, then to
			// the tip, back to the first base point and in to pb1. The shape closes from pb1 back
			// to pb2 inside the box.
			PointCollection points = new PointCollection();
			points.Add(pb2);
			points.Add(this.ActualPointerSecondPosition);
			points.Add(this.ActualPointerStartPosition);
			points.Add(this.ActualPointerFirstPosition);
			points.Add(pb1);

			this.PointerPoints = points;


			// The shapes may be absent; without them the points are still published through
			// PointerPoints and PointerOutlinePoints.
			if (this.PointerShape != null)
			{
				this.PointerShape.Points = points;
			}

			// An open polyline of the two outer sides only, so no line is drawn along the box edge
			// between the base points.
			var outlinePoints = new PointCollection();
			outlinePoints.Add(this.ActualPointerSecondPosition);
			outlinePoints.Add(this.ActualPointerStartPosition);
			outlinePoints.Add(this.ActualPointerFirstPosition);

			this.PointerOutlinePoints = outlinePoints;

			if (this.PointerOutlineShape != null)
			{
				this.PointerOutlineShape.Points = outlinePoints;

			}

			// Collapsed reserves no space for the pointer. The pointer geometry above is still
			// computed and published.
			if (PointerVisibility == Visibility.Collapsed)
			{
				return new Size(width, height);
			}

			// the total size
			return new Size(fullWidth, fullHeight);
		}

		private void PropertyUpdated_Handler(object o, PropertyUpdatedEventArgs e)
		{
			this.PropertyUpdatedOverride(o, e.PropertyName, e.OldValue, e.NewValue);
		}
	}
}
