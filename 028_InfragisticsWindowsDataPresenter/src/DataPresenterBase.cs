using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Globalization;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using System.Collections.Generic;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using System.Windows.Automation.Peers;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class

	/// <summary>
	/// A base class that defines common properties and functionality for DataPresenter that display data.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// <see cref="DataPresenterBase"/> is the base class for <see cref="XamDataGrid"/> and <see cref="XamDataPresenter"/>. This class defines common membes that are shared by 
	/// both classes.
	/// </para>
	/// </remarks>
	/// <seealso cref="FieldLayouts"/>
	/// <seealso cref="FieldLayoutSettings"/>
	/// <seealso cref="DefaultFieldLayout"/>
	/// <seealso cref="FieldLayoutSettingsProperty"/>
	/// <seealso cref="FieldSettings"/>
	/// <seealso cref="FieldSettingsProperty"/>
    public abstract partial class DataPresenterBase : IGControlBase,
		IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, 
		IAutoResizeHost, IWeakEventListener, Infragistics.Controls.ISupportScrollHelper,
		Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory
    {
		/// <summary>
		/// Backing list for LogicalChildren. Elements added through InternalAddLogicalChild, such
		/// as the group-by area, are enumerated from here.
		/// </summary>
		private List<Object>				_logicalChildren = new List<Object>();

		#region Constructors

		#region Performance
		/// <summary>
		/// These are starting sizes of 20 for the first item. They are replaced once real sizes are
		/// measured.
		/// </summary>
		private double _previousFirstItemWidth = 20;
		private double _previousFirstItemHeight = 20;
		/// <summary>
		/// Starts dirty so the overall scroll count is computed on first use.
		/// </summary>
		internal bool _cachedOverallScrollCountDirty = true;
		#endregion //Performance

		/// <summary>
		/// -1 means the all-records auto-size depth has not been computed yet.
		/// </summary>
		private int						_allRecordsAutoSizeMaxDepth = -1;

		/// <summary>
		/// NaN means the record selector extent has not been measured yet.
		/// </summary>
		private double					_cachedRecordSelectorExtent = double.NaN;
		private double					_cachedRecordSelectorFixButtonExtent = double.NaN;
		private double					_cachedRecordSelectorErrorIconExtent = double.NaN;

		/// <summary>
		/// Constructor
		/// </summary>
		protected DataPresenterBase()
        {
			// these are constant so only check once
			_isDerived = typeof(XamDataGrid) != this.GetType() && typeof(XamDataPresenter) != this.GetType();

			// These values are cached from property metadata defaults, not from the current value.
			// They match the defaults until the properties change.
			_cachedAutoFit = (bool?)DataPresenterBase.AutoFitProperty.GetMetadata(this).DefaultValue;
			_cachedIsNestedDataDisplayEnabled = (bool)DataPresenterBase.IsNestedDataDisplayEnabledProperty.GetMetadata(this).DefaultValue;
			_cachedCellContainerGenerationMode = (CellContainerGenerationMode)DataPresenterBase.CellContainerGenerationModeProperty.GetMetadata(this).DefaultValue;
			// Unlike the caches above, undo is read with GetValue, so it picks up any value
			// already in effect at construction.
			_cachedIsUndoEnabled = (bool)this.GetValue(DataPresenterBase.IsUndoEnabledProperty);

			this.Unloaded += new RoutedEventHandler(this.OnUnloaded);

			// Each instance gets its own group-by area bound to this control. It is attached as a
			// logical child later, in OnInitialized.
			this.SetValue(DataPresenterBase.GroupByAreaProperty, new GroupByArea(this));

			// The fixed-area scroll helper is created per instance.
			this._fixedScrollHelper = new FixedAreaScrollHelper(this);

			// Touch Support
			this.SetCurrentValue(UIElement.IsManipulationEnabledProperty, KnownBoxes.TrueBox);
			// Manipulation is enabled just above, so the touch scroll helper receives manipulation
			// input. This control acts both as the element and as the scroll host.
			this._scrollHelper = new Infragistics.Controls.TouchScrollHelper(this, this);
		}
		#endregion // Constructors
		
		#region Commands

		/// <summary>
		/// Returns the object used to initialize commands.
		/// </summary>
		protected internal override CommandsBase Commands
		{
			get { return DataPresenterCommands.Instance; }
		}
		#endregion //Commands

		#region LastMeasureConstraint

		/// <summary>
		/// Overriden to bump grid measure version every time a constraint size changes
		/// </summary>
		/// <param name="constraint"></param>
		/// <returns></returns>
		protected override System.Windows.Size MeasureOverride(Size constraint)
		{
			// The grid measure version is bumped only when the constraint differs from the last
			// one. Repeated measures with the same size leave the version unchanged.
			if (constraint != _lastMeasureSize)
			{
				_lastMeasureSize = constraint;
				this.BumpGridMeasureVersion();
			}
			
			return base.MeasureOverride(constraint);
		}
		#endregion // LastMeasureConstraint

		#region OnApplyTemplate
		/// <summary>
		/// Called when we have a new visual tree.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.VerifyContentSiteGrid();
		}
		#endregion //OnApplyTemplate

		#region OnCreateAutomationPeer
		/// <summary>
		/// Creates the <see cref="AutomationPeer"/> for XamDataPresenter.
		/// </summary>
		/// <returns>The peer to add to the Automation tree.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new DataPresenterBaseAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer	

		#region OnInitialized

		/// <summary>
		/// Method that is called when the <see cref="DataPresenterBase"/> is initialized.
		/// </summary>
        /// <param name="e">A <see cref="EventArgs"/> instance that contains the event data.</param>
		/// <seealso cref="IsInitialized"/>
        protected override void OnInitialized(EventArgs e)
        {
			// The group-by area is added as a logical child only if no other element has already
			// parented it. This keeps a second add from failing.
			if (null != _groupByArea && null == _groupByArea.Parent)
				this.InternalAddLogicalChild(_groupByArea);

			base.OnInitialized(e);

            // Coercion of the settings properties is skipped in the designer.
            if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.CoerceValue(DataPresenterBase.FieldLayoutSettingsProperty);
				this.CoerceValue(DataPresenterBase.FieldSettingsProperty);
			}

			// The viewable-records collection is exposed only after initialization, once the
			// record manager exists.
			this.SetValue(DataPresenterBase.ViewableRecordsPropertyKey, this.RecordManager.ViewableRecords);

			// Just in case the current item was set before we were loaded in the visual tree.
			//
			this.RecordManager.SetActiveRecordFromCurrentItem();
			
			// The calculation adapter is notified last, after records and the active record are
			// set up.
			GridUtilities.NotifyCalcAdapter(this, this, "Initialized", null);
		}
		#endregion //OnInitialized	

		#region LogicalChildren
		/// <summary>
		/// Returns logical children of the <see cref="DataPresenterBase"/>.
		/// </summary>
		protected override System.Collections.IEnumerator LogicalChildren
		{
			get { return _logicalChildren.GetEnumerator(); }
		}
		#endregion //LogicalChildren	
    
		#region Event Overrides

		#region OnKeyDown

		/// <summary>
		/// Called when a key is pressed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// There is a bug in WPF where the scrolling operations can come in too quickly and
			// not allow the panel to catch up.
			// 
			ModifierKeys modifiers = Keyboard.Modifiers;

			// Only Page Down, Page Up, Down and Up are throttled. A repeat of the same key with
			// the same modifiers within 35 ms of the last processed press is swallowed. For
			// example, if the last press was processed at tick 1000, a press at tick 1020 is
			// dropped because 1000 + 35 > 1020, while a press at tick 1040 goes through.
			bool isPageProcessing = e.Key == Key.Next
				|| e.Key == Key.Prior
				|| e.Key == Key.Down
				|| e.Key == Key.Up;

			// if this is processing an operation that has scrolling and it's been less than 35 milliseconds
			// since the key down then ignore it
			if (isPageProcessing && 
				null != _lastKeyDownInfo &&
				_lastKeyDownInfo.Key == e.Key &&
				_lastKeyDownInfo.Modifiers == modifiers &&
				_lastKeyDownInfo.TickCount + 35 > System.Environment.TickCount)
			{
				// Marking the key handled stops it bubbling further, so an ignored press does
				// nothing anywhere.
				e.Handled = true;
				return;
			}

			// This flag is true only while base.OnKeyDown runs for a paging key. It is reset
			// straight after, so code reading it outside that call always sees false.
			_isInPageUpDown = isPageProcessing;
			
			// invoke the base now
            base.OnKeyDown(e);

			// Reset the flags for the page up/down processing.
			// 
			_isInPageUpDown = false;

			// The timestamp is recorded after base processing finishes, so the 35 ms window counts
			// from the end of the last handled scroll, not from its start. The info instance is
			// reused rather than reallocated for each key.
			if (isPageProcessing)
			{
				if (null == _lastKeyDownInfo)
					_lastKeyDownInfo = new KeyDownInfo(e.Key, modifiers);
				else
				{
					_lastKeyDownInfo.Key = e.Key;
					_lastKeyDownInfo.Modifiers = modifiers;
					_lastKeyDownInfo.TickCount = System.Environment.TickCount;
				}
			}
		}
		#endregion // OnKeyDown

		#region OnKeyUp

		/// <summary>
		/// Called when a key is released.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Clear our current info so the next up/down/page down/up can work.
			// 
			_lastKeyDownInfo = null;
			// invoke the base
			base.OnKeyUp(e);
		}
		#endregion //OnKeyUp

		#region OnLostMouseCapture
		/// <summary>
		/// Occurs when the element loses mouse capture.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnLostMouseCapture(System.Windows.Input.MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);

			// If the SelectionStrategy is releasing the mouse capture just return
			// so dragging doesn't endup be cancelled
			if (_fieldDragManager != null)
			{
				// Losing capture ends the field drag as cancelled, unless the selection strategy
				// for the dragged field is itself releasing capture. In that case the drag is left
				// running.
				SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(_fieldDragManager.DragField);

				if (null == selectionStrategy ||
						false == selectionStrategy.IsReleasingMouseCapture)
					_fieldDragManager.OnDragEnd(e, true);
			}
		}
		#endregion // OnLostMouseCapture	
    
		#region OnMouseMove
		/// <summary>
		/// Called when the mouse moves.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Mouse moves feed the field drag only while a drag manager exists. Otherwise the move
			// is just passed to the base.
			if (_fieldDragManager != null)
				_fieldDragManager.OnMouseMove(e);
		}
		#endregion // OnMouseMove	

		#region OnMouseLeftButtonUp
		/// <summary>
		/// Called when the left mouse button is released on this element.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			// If a field is being dragged then end the drag
			if (_fieldDragManager != null)
			{
				// A button-up ends the drag as completed, not cancelled, before the control gives
				// up mouse capture.
				_fieldDragManager.OnDragEnd(e, false);

				this.ReleaseMouseCapture();
			}

			base.OnMouseLeftButtonUp(e);
		}
		#endregion // OnMouseLeftButtonUp	
    
		#region OnPreviewMouseLeftButtonDown

		/// <summary>
		/// Called before the MouseLeftButtonDown event occurs.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// stash the old value off in case we are called re-entrantly
			MouseButtonEventArgs old = _previewMouseDownArgs;

			// The previous value is saved and restored in finally. A nested, re-entrant call then
			// sees its own args, and the outer value comes back even if a handler throws.
			_previewMouseDownArgs = e;

			try
			{
				base.OnPreviewMouseLeftButtonDown(e);
			}
			finally
			{
				_previewMouseDownArgs = old;
			}
		}
		#endregion //OnPreviewMouseLeftButtonDown

		#region OnRenderSizeChanged
		/// <summary>
		/// Called when the <see cref="DataPresenterBase"/>'s RenderSize property changes
		/// </summary>
		/// <param name="info">Info about the size change</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo info)
		{
			base.OnRenderSizeChanged(info);

			// The counter rises on every size change and is pushed into the read-only
			// RenderVersion property. Anything bound to it is notified once per resize.
			_renderVersion++;
			this.SetValue(DataPresenterBase.RenderVersionPropertyKey, _renderVersion);
		}
		#endregion //OnRenderSizeChanged
    
		#region OnPropertyChanged

		/// <summary>
		/// Called when any dependency property changes on this instance.
		/// </summary>
		/// <param name="e">Provides information about the property that has changed and the old and new values.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			DependencyProperty property = e.Property;

			#region SortRecordsByDataType

			if (DataPresenterBase.SortRecordsByDataTypeProperty == property)
			{
				this.BumpSortVersion();
			}
			#endregion //SortRecordsByDataType

			#region DataSource

			// The public DataSource is only mirrored into the internal property. All data-source
			// handling happens in the DataSourceInternal branch below.
			if (DataPresenterBase.DataSourceProperty == property)
			{
				this.SetValue(DataPresenterBase.DataSourceInternalPropertyKey, e.NewValue);
			}
			else if (DataPresenterBase.DataSourceInternalProperty == property)
			{
                // Changing the data source while an export is in progress throws, unless the
                // exception is suppressed.
                if (IsExporting && !SuppressExportingDataSourceException)
                {
                    throw new InvalidOperationException(GetString("LE_SetDataSourceDuringExport"));
                }
				
                // When DataItems already holds items, only that same collection or null may be
                // assigned as the source. Any other non-null value throws.
                if (null != e.NewValue && _dataItems != null && _dataItems.Count > 0 && (object)e.NewValue != (object)_dataItems)
					throw new InvalidOperationException(GetString("LE_InvalidOperationException_7"));

				FieldLayout fl = null;

				// If we're replacing a datasource that has been populated, clear the default layout.
				if (null != e.OldValue)
				{
					// When a previous source existed, the current default layout loses its default
					// flag. The flag is reassigned further down from the first record of the new
					// source.
					fl = this.DefaultFieldLayout;

					if (null != fl)
					{
						fl.IsDefault = false;
					}

					// This marks that a new default layout must be picked once records from the
					// new source are available.
					_dataSourceHasBeenCleared = true;
				}

				// Undo history refers to the old data, so it is cleared on every source change,
				// including the first one.
				this.ClearUndoHistory();

				FieldLayouts.OnDataSourceChanged();

				// Ensure the field layout count is reset.
				_fieldLayoutAutoSizeViewableCount = 0;

				// -1 means the max depth has not been computed. It is reset here so auto-sizing is
				// recalculated for the new data.
				_allRecordsAutoSizeMaxDepth = -1;
				this.ResetAllRecordsAutoSizeMaxDepth();

				// Selection is cleared only when an old source is being replaced. A first
				// assignment has nothing selected to clear.
				if (null != e.OldValue)
					this.SelectedItems.InternalClearSelection(true, true, true, true);

				// The record manager must be reinitialized before the default layout is
				// reassigned. The Unsorted list read below comes from the new source.
				this.InitializeRecordManagerDataSource();


				// The layout of the first unsorted record becomes the new default. If the new
				// source has no records, the flag stays set and is retried on the next source
				// change.
				if (_dataSourceHasBeenCleared && this.RecordManager.Unsorted.Count > 0)
				{
					DataRecord dataRecord = this.RecordManager.Unsorted[0];

					if (null != dataRecord)
						dataRecord.FieldLayout.IsDefault = true;

					this.BumpGroupByAreaStyleVersion();

					_dataSourceHasBeenCleared = false;
				}

				// Sort criteria are applied to whichever layout is now the default, if there is
				// one.
				if (null != this.DefaultFieldLayout)
					this.OnProcessSortCriteria(this.DefaultFieldLayout);

				// Cached root child-list wrappers are dropped unless the new source is that same
				// wrapper object.
				if (_dataSourceRootChildListWrappers != null && (object)e.NewValue != (object)_dataSourceRootChildListWrappers)
					_dataSourceRootChildListWrappers = null;

				// The active record is cleared last, only when a previous source existed, after
				// the new data is in place.
				if (null != e.OldValue)
				{
					this.ClearActiveRecord(true);
				}
			}
			else if (DataPresenterBase.GroupByAreaLocationProperty == property)
			{
				VerifyGroupByAreaLocation();
			}
			else if (DataPresenterBase.GroupByAreaStyleProperty == property)
			{
				this.SetGroupByAreaStyle();
			}
			else if (DataPresenterBase.GroupByAreaFieldLabelStyleProperty == property ||
					DataPresenterBase.GroupByAreaFieldLabelStyleSelectorProperty == property)
			{
				this.BumpGroupByAreaStyleVersion();
			}
			#endregion //DataSource

			#region FieldSettings
			else if (DataPresenterBase.FieldSettingsProperty == property)
			{
				// The settings listener is swapped through the weak PropertyChangedEventManager.
				// The old settings object then does not keep this control alive, and only the
				// current object raises change notifications here.
				if (null != _x_FieldSettings)
				{

					PropertyChangedEventManager.RemoveListener(_x_FieldSettings, this, string.Empty);
					
				}
				_x_FieldSettings = e.NewValue as FieldSettings;
				if (null != _x_FieldSettings)
				{

					PropertyChangedEventManager.AddListener(_x_FieldSettings, this, string.Empty);
					
				}

				// When settings are cleared to null, coercion runs again for the property.
				if (null == _x_FieldSettings)
					this.CoerceValue(DataPresenterBase.FieldSettingsProperty);

				// Any change to field settings, including clearing them, invalidates the generated
				// styles.
				this.InvalidateGeneratedStylesAsync();
			}
			#endregion //FieldSettings

			#region FieldLayoutSettings
			else if (DataPresenterBase.FieldLayoutSettingsProperty == property)
			{
				if (null != _x_FieldLayoutSettings)
				{

					PropertyChangedEventManager.RemoveListener(_x_FieldLayoutSettings, this, string.Empty);
					
				}
				_x_FieldLayoutSettings = e.NewValue as FieldLayoutSettings;
				if (null != _x_FieldLayoutSettings)
				{

					PropertyChangedEventManager.AddListener(_x_FieldLayoutSettings, this, string.Empty);
					
				}

				// When layout settings are cleared to null, coercion runs again for the property,
				// the same as for FieldSettings.
				if (null == _x_FieldLayoutSettings)
					this.CoerceValue(DataPresenterBase.FieldLayoutSettingsProperty);

				this.InvalidateGeneratedStylesAsync();
			}			
			#endregion //FieldLayoutSettings

			#region CurrentView
			else if (property == DataPresenterBase.CurrentViewProperty)
			{
				// After a view switch, the automation peer of the root record list and its
				// children are invalidated. UI Automation clients then rebuild the tree for the
				// new view.
				if (_rootRecordListControl != null)
				{
					AutomationPeer peer = UIElementAutomationPeer.FromElement(_rootRecordListControl);
					if (peer != null)
					{
						peer.InvalidatePeer();
						Infragistics.AutomationPeers.AutomationPeerHelper.InvalidateChildren(peer);
					}
				}
			}
			#endregion //CurrentView

			#region FocusWithinManager.IsFocusWithinProperty

			else if (e.Property == Infragistics.Windows.Helpers.FocusWithinManager.IsFocusWithinProperty)
			{
				// Focus-within changes from FocusWithinManager are forwarded with the new boolean
				// value.
				this.OnIsFocusWithinChanged((bool)e.NewValue);
			} 
			#endregion //FocusWithinManager.IsFocusWithinProperty

			#region Language

			else if (e.Property == FrameworkElement.LanguageProperty)
			{
                // The culture used for default values might be cached so we need to reset it
                // if the language changes.
                _defaultConverterCulture = null;

                // Reading ConverterCultureResolved resolves each field's culture again after the
                // cached default was reset. Only initialized layouts with their first record
                // loaded are visited, and only the fields they own.
                if ( this.IsInitialized )
                {
                    foreach ( FieldLayout layout in this.FieldLayouts )
                    {
                        if (layout.IsInitialized && layout.IsInitialRecordLoaded)
                        {
                            foreach (Field field in layout.Fields)
                            {
                                if (field.Owner == layout)
                                {
                                    // Resolve the culture.
                                    CultureInfo culture = field.ConverterCultureResolved; 
                                }
                            }
                        }
                    }
                }

                // Sort order can depend on culture. Sort versions are bumped and the sort is
                // verified again, then the control and current panel are remeasured. This happens
                // only when a default layout exists.
                FieldLayout fl = this.DefaultFieldLayout;
				if (null != fl)
				{
					this.FieldLayouts.BumpSortVersions();
					this.RecordManager.VerifySort();

                    this.InvalidateMeasure();

					if (null != this.CurrentPanel)
						this.CurrentPanel.InvalidateMeasure();
				}
			} 
			#endregion //Language

			#region Visibility
			else if (e.Property == DataPresenterBase.VisibilityProperty)
			{
				// A change from Hidden to Visible forces the current panel to measure and arrange
				// synchronously. Any other visibility transition, such as from Collapsed, is not
				// handled here.
				if (null != this.CurrentPanel &&
				    Visibility.Hidden == (Visibility)e.OldValue &&
				    Visibility.Visible == (Visibility)e.NewValue)
				{
				    this.CurrentPanel.InvalidateMeasure();
				    this.CurrentPanel.InvalidateArrange();
				    this.CurrentPanel.UpdateLayout();
				}
			} 
			#endregion //Visibility

			#region Template
			else if (e.Property == Control.TemplateProperty)
			{
				// A style invalidation that is still pending runs immediately when the template
				// changes, so it applies to the new template.
				if (this._invalidateGeneratedStylesPending)
					this.OnInvalidateGeneratedStyles();
			}
			#endregion //Template
		}
		#endregion // OnPropertyChanged

		#endregion //Event Overrides

		#region Events

		#region AssigningFieldLayoutToItem

		/// <summary>
		/// Called when a data item is about to be assigned a FieldLayout.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs"/> containing the event data.</param>
		/// <seealso cref="AssigningFieldLayoutToItem"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs"/>
		protected virtual void OnAssigningFieldLayoutToItem( AssigningFieldLayoutToItemEventArgs args )
		{
			// Routed handlers run first and direct handlers after. Both receive the same args
			// instance, so direct handlers see any changes the routed handlers made.
			this.RaiseEventHelper( args );

			EventHandler<AssigningFieldLayoutToItemEventArgs> handler = this.AssigningFieldLayoutToItemDirect;

			if ( handler != null )
				handler( this, args );
		}

		/// <summary>
		/// Method used to invoke the AssigningFieldLayouToItem event.
		/// </summary>
		/// <param name="args"></param>
		internal void RaiseAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs args)
		{
			// RoutedEvent and Source are set before the virtual On method runs. Overrides and
			// handlers therefore always receive fully prepared args.
			args.RoutedEvent = DataPresenterBase.AssigningFieldLayoutToItemEvent;
			args.Source = this;

			this.OnAssigningFieldLayoutToItem(args);
		}

		/// <summary>
		/// Occurs when a data item is about to be assigned a FieldLayout.
		/// </summary>
		/// <example>
		/// <AddIns>
		/// <AddIn Language="C#">
		/// <Title>AssigningFieldLayoutToItem C# example</Title>
		/// <Code>
		///	private void xamDataGrid1_AssigningFieldLayoutToItem(object sender, Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs e)
		///	{
		///		if (e.Data is Employee)
		///			e.FieldLayout = xamDataGrid1.FieldLayouts[1];
		///		else
		///			e.FieldLayout = xamDataGrid1.FieldLayouts[0];
		///	}
		///	</Code>
		///	</AddIn>
		/// <AddIn Language="Visual Basic">
		/// <Title>AssigningFieldLayoutToItem VB example</Title>
		/// <Code>
		///	Private Sub xamDataGrid1_AssigningFieldLayoutToItem(ByVal sender As Object, ByVal e As Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs) Handles xamDataGrid1.AssigningFieldLayoutToItem
		///		If (TypeOf e.Data Is Employee) Then
		///		  e.FieldLayout = xamDataGrid1.FieldLayouts(1)
		///		Else
		///		  e.FieldLayout = xamDataGrid1.FieldLayouts(0)
		///		End If
		///	End Sub
		///	</Code>
		///	</AddIn>
		///	</AddIns>
		/// </example>
		/// <seealso cref="AssigningFieldLayoutToItemEventArgs"/>
		/// <seealso cref="AssigningFieldLayoutToItemDirect"/>
        public event EventHandler<AssigningFieldLayoutToItemEventArgs> AssigningFieldLayoutToItem
        {
			add
			{
				base.AddHandler(AssigningFieldLayoutToItemEvent, value);
			}
			remove
			{
				base.RemoveHandler(AssigningFieldLayoutToItemEvent, value);
			}
        }

		/// <summary>
		/// Occurs when a data item is about to be assigned a FieldLayout.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>This event is called synchronously.</para>
		/// </remarks>
		/// <seealso cref="AssigningFieldLayoutToItemEventArgs"/>
		/// <seealso cref="AssigningFieldLayoutToItemEvent"/>
		public event EventHandler<AssigningFieldLayoutToItemEventArgs> AssigningFieldLayoutToItemDirect;

		#endregion //AssigningFieldLayoutToItem

        #region QuerySummaryResult

        /// <summary>
		/// Invoked to query a summary result.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.QuerySummaryResultEventArgs"/> containing the event data.</param>
		/// <seealso cref="QuerySummaryResultEvent"/>
		/// <seealso cref="QuerySummaryResult"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.QuerySummaryResultEventArgs"/>
		protected virtual void OnQuerySummaryResult(QuerySummaryResultEventArgs args)
        {
			// This event is raised only as a routed event and has no direct counterpart.
			this.RaiseEventHelper(args);
        }

		internal void RaiseQuerySummaryResult(QuerySummaryResultEventArgs args)
		{
            args.RoutedEvent = DataPresenterBase.QuerySummaryResultEvent;
            args.Source = this;

            OnQuerySummaryResult(args);
		}

        /// <summary>
		/// Event invoked to query a summary result.
		/// </summary>
		/// <seealso cref="QuerySummaryResultEventArgs"/>
        public event EventHandler<QuerySummaryResultEventArgs> QuerySummaryResult
        {
            add
            {
                base.AddHandler(DataPresenterBase.QuerySummaryResultEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.QuerySummaryResultEvent, value);
            }

        }
        #endregion //QuerySummaryResult

		#region CellActivated

		/// <summary>
		/// Called when a cell has been activated.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellActivatedEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellActivated"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellActivatedEventArgs"/>
		protected virtual void OnCellActivated( CellActivatedEventArgs args )
		{
			this.RaiseEventHelper( args );

			EventHandler<CellActivatedEventArgs> handler = this.CellActivatedDirect;

			if ( handler != null )
				handler( this, args );
		}

		internal void RaiseCellActivated(CellActivatedEventArgs args)
		{
            args.RoutedEvent = DataPresenterBase.CellActivatedEvent;
            args.Source = this;

			this.OnCellActivated(args);
		}

		/// <summary>
		/// Occurs when a cell has been activated.
		/// </summary>
		/// <seealso cref="CellActivatedEventArgs"/>
		/// <seealso cref="CellActivatedDirect"/>
        public event EventHandler<CellActivatedEventArgs> CellActivated
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellActivatedEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellActivatedEvent, value);
            }

        }

		/// <summary>
		/// Occurs when a cell has been activated.
		/// </summary>
		/// <seealso cref="CellActivatedEventArgs"/>
		/// <seealso cref="CellActivated"/>
        public event EventHandler<CellActivatedEventArgs> CellActivatedDirect;
		#endregion // CellActivated

		#region CellActivating

		/// <summary>
		/// Called when a cell is about to be activated. It can be cancelled.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellActivatingEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellActivating"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellActivatingEventArgs"/>
		protected virtual void OnCellActivating( CellActivatingEventArgs args )
		{
			this.RaiseEventHelper( args );

			EventHandler<CellActivatingEventArgs> handler = this.CellActivatingDirect;

			if ( handler != null )
				handler( this, args );
		}

		internal void RaiseCellActivating(CellActivatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellActivatingEvent;
            args.Source = this;

			this.OnCellActivating(args);
		}

		/// <summary>
		/// Occurs when a cell is about to be activated. The event can be cancelled using the 
		/// <see cref="Infragistics.Windows.DataPresenter.Events.CellActivatingEventArgs.Cancel"/> property.
		/// </summary>
		/// <seealso cref="CellActivatingEventArgs"/>
		/// <seealso cref="CellActivatingDirect"/>
        public event EventHandler<CellActivatingEventArgs> CellActivating
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellActivatingEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellActivatingEvent, value);
            }

        }

		/// <summary>
		/// Occurs when a cell is about to be activated. The event can be cancelled using the 
		/// <see cref="Infragistics.Windows.DataPresenter.Events.CellActivatingEventArgs.Cancel"/> property.
		/// </summary>
		/// <seealso cref="CellActivatingEventArgs"/>
		/// <seealso cref="CellActivating"/>
        public event EventHandler<CellActivatingEventArgs> CellActivatingDirect;
		#endregion // CellActivating  

		#region CellChanged
		/// <summary>
		/// Called when a cell's value has changed.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellChanged"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs"/>
		protected virtual void OnCellChanged( CellChangedEventArgs args )
		{
			// CellChanged has no direct event, so only routed handlers are called.
			this.RaiseEventHelper( args );
		}

		internal void RaiseCellChanged( CellChangedEventArgs args )
		{
			args.RoutedEvent = DataPresenterBase.CellChangedEvent;
			args.Source = this;

			this.OnCellChanged( args );
		}

		/// <summary>
		/// Occurs when a cell's value has changed.
		/// </summary>
		/// <example>
		/// <AddIns>
		/// <AddIn Language="C#">
		/// <Title>CellChanged C# example</Title>
		/// <Code>
		///	private void XamDataGrid1_CellChanged(object sender, Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs e)
		///	{
		///		string msg =  String.Format(CultureInfo.CurrentCulture, "Changed {0}:{1}={2} for [{3}]",
		///			e.Cell.Record.Index,
		///			e.Cell.Field.Name,
		///			e.Cell.Value,
		///			e.Cell.Record.ListObject);
		///	
		///		MessageBox.Show(msg);
		///	}
		///	</Code>
		///	</AddIn>
		///	<AddIn Language="Visual Basic">
		///	<Title>CellChanged VB example</Title>
		///	<Code>
		///	  Private Sub XamDataGrid1_CellChanged(ByVal sender As Object, ByVal e As Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs) Handles XamDataGrid1.CellChanged
		///		Dim msg As String = String.Format(CultureInfo.CurrentCulture, "Changed {0}:{1}={2} for [{3}]", _
		///			e.Cell.Record.Index, _
		///			e.Cell.Field.Name, _
		///			e.Cell.Value, _
		///			e.Cell.Record.ListObject)
		///	
		///		MessageBox.Show(msg)
		///	 End Sub
		///	</Code>
		///	</AddIn>
		/// </AddIns>
		/// </example>
		/// <seealso cref="CellChangedEventArgs"/>
        public event EventHandler<CellChangedEventArgs> CellChanged
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellChangedEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellChangedEvent, value);
            }

        }
        #endregion // CellChanged

		#region CellDeactivating

		/// <summary>
		/// Called when a cell is about to be deactivated. It can be cancelled.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellDeactivatingEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellDeactivating"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellDeactivatingEventArgs"/>
		protected virtual void OnCellDeactivating( CellDeactivatingEventArgs args )
		{
			this.RaiseEventHelper( args );

			EventHandler<CellDeactivatingEventArgs> handler = this.CellDeactivatingDirect;

			if ( handler != null )
				handler( this, args );
		}

		internal void RaiseCellDeactivating(CellDeactivatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellDeactivatingEvent;
            args.Source = this;

			this.OnCellDeactivating(args);
		}

		/// <summary>
		/// Occurs when a cell is about to be deactivated. The event can be cancelled using the 
		/// <see cref="Infragistics.Windows.DataPresenter.Events.CellDeactivatingEventArgs.Cancel"/> property.
		/// </summary>
		/// <seealso cref="CellDeactivatingEventArgs"/>
		/// <seealso cref="OnCellDeactivating"/>
		/// <seealso cref="CellDeactivatingDirect"/>
        public event EventHandler<CellDeactivatingEventArgs> CellDeactivating
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellDeactivatingEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellDeactivatingEvent, value);
            }

        }

		/// <summary>
		/// Occurs when a cell is about to be deactivated. The event can be cancelled using the 
		/// <see cref="Infragistics.Windows.DataPresenter.Events.CellDeactivatingEventArgs.Cancel"/> property.
		/// </summary>
		/// <seealso cref="CellDeactivatingEventArgs"/>
		/// <seealso cref="OnCellDeactivating"/>
		/// <seealso cref="CellDeactivating"/>
        public event EventHandler<CellDeactivatingEventArgs> CellDeactivatingDirect;
		#endregion // CellDeactivating      

		#region CellsInViewChanged


		/// <summary>
		/// Occurs when the cells in view has changed.
		/// </summary>
		/// <seealso cref="CellsInViewChangedEventArgs"/>
        public event EventHandler<CellsInViewChangedEventArgs> CellsInViewChanged
        {
            // Unlike most events here, CellsInViewChanged is a plain CLR event, not a routed one.
            // Handlers are stored in a private delegate field.
            add { this._cellsInViewChangedEventHandler += value; }
            remove { this._cellsInViewChangedEventHandler -= value; }
        }

		internal void RaiseCellsInViewChanged( CellsInViewChangedEventArgs eventArgs )
		{
			// Nothing happens when no handler is attached.
			if ( null != this._cellsInViewChangedEventHandler )
				this._cellsInViewChangedEventHandler( this, eventArgs );
		}

		#endregion //CellsInViewChanged

		#region CellUpdating

		/// <summary>
		/// Called after a cell has exited edit mode but before the cell's value
		/// is pushed to the data source and validated.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellUpdatingEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellUpdating"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellUpdatingEventArgs"/>
		protected virtual void OnCellUpdating( CellUpdatingEventArgs args )
		{
			this.RaiseEventHelper( args );
		}

		internal void RaiseCellUpdating(CellUpdatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellUpdatingEvent;
            args.Source = this;

			this.OnCellUpdating(args);
		}

		/// <summary>
		/// Occurs after a cell has exited edit mode but before the cell's value
		/// is pushed to the data source and validated.
		/// </summary>
		/// <seealso cref="CellUpdatingEventArgs"/>
        public event EventHandler<CellUpdatingEventArgs> CellUpdating
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellUpdatingEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellUpdatingEvent, value);
            }

        }
		#endregion // CellUpdating

		#region CellUpdated

		/// <summary>
		/// Called after the cell's value has been pushed to the data source.
		/// </summary>
		/// <param name="args">An <see cref="Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs"/> containing the event data.</param>
		/// <seealso cref="CellUpdated"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs"/>
		protected virtual void OnCellUpdated( CellUpdatedEventArgs args )
		{
			this.RaiseEventHelper( args );
		}

		internal void RaiseCellUpdated(CellUpdatedEventArgs args)
		{
            args.RoutedEvent = DataPresenterBase.CellUpdatedEvent;
            args.Source = this;

			this.OnCellUpdated(args);
		}

		/// <summary>
		/// Occurs after a cell has exited edit mode and its value has been
		/// pushed to the data source.
		/// </summary>
		/// <seealso cref="CellUpdatedEventArgs"/>
        public event EventHandler<CellUpdatedEventArgs> CellUpdated
        {
            add
            {
                base.AddHandler(DataPresenterBase.CellUpdatedEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.CellUpdatedEvent, value);
            }

        }
		#endregion // CellUpdated       
        
		#region ClipboardCopying

		/// <summary>
		/// Called when the CTRL+C command is invoked. This event allows you to provide custom
		/// header text, cell values and row selectors. You can also cancel the command though
		/// setting Cancel to true.
		/// </summary>
		/// <param name="args">An <see cref="ClipboardCopyingEventArgs"/> instance containing the event data.</param>
		protected virtual void OnClipboardCopying(ClipboardCopyingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseClipboardCopying(ClipboardCopyingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ClipboardCopyingEvent;
            args.Source = this;

			this.OnClipboardCopying(args);
		}

		/// <summary>
		/// Called when the CTRL+C command is invoked. This event allows you to provide custom
		/// header text, cell values and row selectors. You can also cancel the command though
		/// setting Cancel to true.
		/// </summary>
        public event EventHandler<ClipboardCopyingEventArgs> ClipboardCopying
        {
            add
            {
                base.AddHandler(DataPresenterBase.ClipboardCopyingEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.ClipboardCopyingEvent, value);
            }
        }
		#endregion //ClipboardCopying

		#region ClipboardOperationError

		/// <summary>
		/// Occurs when problems are encountered during clipboard operations, such as conversion errors or data import errors.
		/// </summary>
		/// <param name="args">An <see cref="ClipboardOperationErrorEventArgs"/> instance containing the event data.</param>
		protected virtual void OnClipboardOperationError(ClipboardOperationErrorEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseClipboardOperationError(ClipboardOperationErrorEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ClipboardOperationErrorEvent;
			args.Source = this;

			this.OnClipboardOperationError(args);
		}

		/// <summary>
		/// Occurs when problems are encountered during clipboard operations, such as conversion errors or data import errors.
		/// </summary>
		public event EventHandler<ClipboardOperationErrorEventArgs> ClipboardOperationError
		{
			add
			{
				base.AddHandler(DataPresenterBase.ClipboardOperationErrorEvent, value);
			}
			remove
			{
				base.RemoveHandler(DataPresenterBase.ClipboardOperationErrorEvent, value);
			}
		}

		#endregion //ClipboardOperationError

		#region ClipboardPasting

		/// <summary>
		/// Called when the CTRL+ V command is invoked and before any editing is done. This event allows you to handle custom 
		/// pasting of data values by setting the <see cref="ClipboardPastingEventArgs.Handled"/> property to true. If this event is not handled, 
		/// then the default paste command is performed. You can also cancel the command though setting Cancel to true.
		/// </summary>
		/// <param name="args">An <see cref="ClipboardPastingEventArgs"/> instance containing the event data.</param>
		protected virtual void OnClipboardPasting(ClipboardPastingEventArgs args)
		{
			// When the paste operation is not allowed, the routed ClipboardPasting event is never
			// raised, so handlers do not see the attempt.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

		internal void RaiseClipboardPasting(ClipboardPastingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ClipboardPastingEvent;
            args.Source = this;

			this.OnClipboardPasting(args);
		}

		/// <summary>
		/// Called when the CTRL+ V command is invoked and before any editing is done. This event allows you to handle custom 
		/// pasting of data values by setting the <see cref="ClipboardPastingEventArgs.Handled"/> property to true. If this event is not handled, 
		/// then the default paste command is performed. You can also cancel the command though setting Cancel to true.
		/// </summary>
        public event EventHandler<ClipboardPastingEventArgs> ClipboardPasting
        {
            add
            {
                base.AddHandler(DataPresenterBase.ClipboardPastingEvent, value);
            }
            remove
            {
                base.RemoveHandler(DataPresenterBase.ClipboardPastingEvent, value);
            }
        }
		#endregion //ClipboardPasting

		#region CustomFilterSelectionControlOpening

		/// <summary>
		/// Invoked just before the custom filter editor is shown.
		/// </summary>
		/// <param name="args">An instance that contains the event data.</param>
		protected virtual void OnCustomFilterSelectionControlOpening(CustomFilterSelectionControlOpeningEventArgs args)
		{
			// This virtual method raises the routed event. Its args are expected to arrive with
			// RoutedEvent and Source already set.
			this.RaiseEventHelper(args);
		}
		#endregion //CustomFilterSelectionControlOpening

		#endregion //Events	
	}

	#endregion //DataPresenterBase Class
}
