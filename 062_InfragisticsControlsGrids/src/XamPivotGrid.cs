/*
 * Hosts a pivot grid that turns an OLAP view model into a scrollable layout and handles selection,
 * activation, hovering and drag-selection over it. Setting DataSource subscribes to ResultChanged
 * and, once the first layout pass has happened, starts a schema load. Each non-null result goes
 * into GridLayout and ArrangeLayout rebuilds it, or defers the rebuild until OnApplyTemplate finds
 * the MainLayout panel. Mouse presses, releases and moves drive click, double-click and drag
 * detection, with a timer that auto-scrolls and extends the selection while the pointer is off the
 * pane being drag-selected. SelectCell, SelectRow and SelectColumn share Shift/Ctrl rules and
 * raise change events only on real changes.
 */
namespace Infragistics.Controls.Grids
{
    using Infragistics.Olap;
    using Infragistics.Controls.Grids.Primitives;
    using Infragistics.Windows.Licensing;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    /// <summary>
    /// Represents the XamPivotGrid control.
    /// </summary>
    [UltraLicense("XamPivotGrid", UltraLicenseAttribute.WpfProductType.XamPivotGrid)]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [TemplatePart(Name = "MainLayout", Type = typeof(PivotGridPanel))]
    public class XamPivotGrid : Control, ICommandTarget, IPivotViewModel, IPivotScrollInfo, INotifyPropertyChanged, System.IDisposable
    {
        #region Constants
        /// <summary>
        /// Distance, in device-independent units along either axis, that the pointer must travel
        /// from the press point while the mouse is captured before OnMouseMove treats the gesture
        /// as a drag. Example: press at (10,10); moving to (13,10) is not a drag because 3 is not
        /// greater than 3, but (14,10) is.
        /// </summary>
        private const int DragOffset = 3;
        #endregion // Constants
        
        #region Members
        /// <summary>
        /// Drop areas are looked up by template part name in OnApplyTemplate, so these four fields
        /// stay null until a template is applied or when the template lacks the part.
        /// </summary>
        private RowsFieldDropAreaControl _rowsDropArea;
        private ColumnsFieldDropAreaControl _columnsDropArea;
        private FiltersFieldDropAreaControl _filtersDropArea;
        private MeasuresFieldDropAreaControl _measuresDropArea;
        /// <summary>
        /// Settings objects are created lazily by their property getters, which also stamp Grid =
        /// this on every read.
        /// </summary>
        private PivotColumnResizingSettings _columnResizingSettings;
        private PivotSortingSettings _sortingSettings;        
        /// <summary>
        /// Backing field for ActiveCell; it is only written inside SetActiveCell, after
        /// ActiveCellChanging was raised and not cancelled.
        /// </summary>
        private PivotCellBase _activeCell;
        /// <summary>
        /// Comes from the "MainLayout" template part; while it is null, InvalidateScrollPanel,
        /// ScrollCellIntoView and the scroll handlers do nothing and ArrangeLayout defers its work.
        /// </summary>
        private PivotGridPanel _gridPanel;
        private ScrollBar _verticalScrollbar;
        private ScrollBar _horizontalScrollbar;        
        /// <summary>
        /// Cell under the left-button press; MouseLeftButtonUp raises a click only if the release
        /// lands on this same cell, then clears it.
        /// </summary>
        private PivotGridCellBase _mouseDownCell;
        /// <summary>
        /// Cell of the last single press, compared with the next press to detect a double-click;
        /// cleared after a double-click so a third quick press starts a new sequence.
        /// </summary>
        private PivotGridCellBase _doubleClickCell;
        /// <summary>
        /// DateTime.Now ticks of the last press on a cell, used with a 0.4-second window for
        /// double-click detection.
        /// </summary>
        private long _doubleClickTimeStamp;
        private PivotSelectionSettings _selectionSettings;
        /// <summary>
        /// Kind of drag selection that the pressed cell's OnCellMouseDown returned; it stays set
        /// until the left button is released, and None disables drag selection and the auto-scroll
        /// timer.
        /// </summary>
        private PivotDragSelectType _dragSelectType;
        /// <summary>
        /// Last pointer position relative to the root (GetPosition(null)); the timer tick has no
        /// mouse arguments, so it works from this value.
        /// </summary>
        private Point _mousePosition;
        /// <summary>
        /// Unlike the other three area settings, this one has its PropertyChanged forwarded to the
        /// grid's own PropertyChanged.
        /// </summary>
        private RowsAreaSettings _rowsAreaSettings;
        private ColumnsAreaSettings _columnsAreaSettings;
        private FiltersAreaSettings _filtersAreaSettings;
        private MeasuresAreaSettings _measuresAreaSettings;
        /// <summary>
        /// Created on the first qualifying drag and then reused; it is stopped on button release,
        /// on re-entering the control, and when the target panel's bounds cannot be computed.
        /// </summary>
        private DispatcherTimer _selectRowsCellsTimer;
        /// <summary>
        /// Cell whose row currently carries IsMouseOver = true; kept in step by OnMouseMove and
        /// OnMouseLeave.
        /// </summary>
        private PivotCellBase _mouseOverCell;
        /// <summary>
        /// Set when ArrangeLayout runs before the grid panel exists; OnApplyTemplate performs the
        /// rebuild and resets the flag.
        /// </summary>
        private bool _needToInitializeLayout;
        /// <summary>
        /// True once a captured press has moved farther than DragOffset; reset on button up and on
        /// lost capture.
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// Holds the result of CaptureMouse from a press whose cell allows drag selection; the drag
        /// threshold is only checked while it is true.
        /// </summary>
        private bool _isMouseCaptured;
        /// <summary>
        /// Press position relative to the grid, recorded on every left-button press to measure drag
        /// distance.
        /// </summary>
        private Point _initialDraggingPosition;
        /// <summary>
        /// Set by the one-shot LayoutUpdated handler; DataSourceChanged uses it to decide whether
        /// the schema can be loaded right away.
        /// </summary>
        private bool _layoutUpdated;
        #endregion // Members

        #region Constructors

        /// <summary>
        /// Creates a new instance of the XamPivotGrid.
        /// </summary>
        public XamPivotGrid()
            : base()
        {
            // Selects the default style and template registered for this type, whose named parts
            // OnApplyTemplate looks up.
            DefaultStyleKey = typeof(XamPivotGrid);                                    
            // Created before anything else so DataRows and DataColumns never read a null layout.
            this.GridLayout = new PivotGridLayout(this);
            _initialDraggingPosition = new Point(0, 0);

            Infragistics.Windows.Utilities.ValidateLicense(typeof(XamPivotGrid), this);

            // Registers the grid as a command target; SupportsCommand and GetParameter below
            // decide which commands it accepts and what they receive.
            CommandSourceManager.RegisterCommandTarget(this);            

            // The trailing true subscribes with handledEventsToo, so these handlers run even when
            // a cell control inside the grid has already marked the event handled; that is why
            // PivotGrid_KeyDown checks e.Handled itself.
            this.AddHandler(Control.KeyDownEvent, new KeyEventHandler(this.PivotGrid_KeyDown), true);
            this.AddHandler(Control.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PivotGrid_MouseLeftButtonDown), true);
            this.AddHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.PivotGrid_MouseLeftButtonUp), true);
            // One-shot subscription: the handler removes itself on the first layout pass and then
            // triggers the schema load.
            this.LayoutUpdated += new System.EventHandler(this.XamPivotGrid_LayoutUpdated);
            
        }
        #endregion

        #region Public Properties

        #region ActiveCell
        /// <summary>
        /// Gets or sets the active cell.
        /// The ActiveCell represents the cell which has the input focus. The PivotCell.IsActive is bound to the ActiveCell.
        /// </summary>
        public PivotCellBase ActiveCell
        {
            get
            {
                return _activeCell;
            }
            set
            {
                // Setting through the property uses PivotInvokeAction.Code, which never changes
                // selection, but it still sets focus and scrolls the cell into view; a
                // non-PivotCell value ends up as null.
                this.SetActiveCell(value, PivotCellAlignment.NotSet, PivotInvokeAction.Code, true, true, true);
            }
        }

        #endregion //ActiveCell

        #region AllowCompactLayout
        /// <summary>
        /// Identifies the <see cref="AllowCompactLayout"/> dependency property
        /// </summary>
        /// <seealso cref="AllowCompactLayout"/>
        public static readonly DependencyProperty AllowCompactLayoutProperty = DependencyProperty.Register("AllowCompactLayout", typeof(bool), typeof(XamPivotGrid), new PropertyMetadata(AllowCompactLayoutChanged));

        /// <summary>
        /// Gets/sets the AllowCompactLayout property.
        /// </summary>
        /// <remarks>
        /// Gets/sets whether the hierarchies in Rows/Columns area will have Row or Column Header
        /// </remarks>
        public bool AllowCompactLayout
        {
            get { return (bool)this.GetValue(XamPivotGrid.AllowCompactLayoutProperty); }
            set { this.SetValue(XamPivotGrid.AllowCompactLayoutProperty, value); }
        }

        /// <summary>
        /// Rebuilding the layout clears the active cell and all selections, so it is only done when
        /// a result is already loaded; otherwise the next ResultChanged will build with the new
        /// value.
        /// </summary>
        private static void AllowCompactLayoutChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;

            if (d.DataSource != null && d.DataSource.Result != null)
                d.ArrangeLayout();

            // Runs after the layout rebuild, so PropertyChanged listeners see the arranged layout.
            d.OnAllowCompactLayoutChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Called when <see cref="AllowCompactLayout"/> is changed.
        /// </summary>
        /// <param name="newValue">New value of the AllowCompactLayout</param>
        /// <param name="oldValue">Old value of the AllowCompactLayout</param>
        /// <seealso cref="AllowCompactLayout" />
        protected virtual void OnAllowCompactLayoutChanged(bool newValue, bool oldValue)
        {
            this.OnPropertyChanged("AllowCompactLayout");
        }
        #endregion //AllowCompactLayout

        #region CellStyle
        /// <summary>
        /// Identifies the <see cref="CellStyle"/> dependency property
        /// </summary>
        /// <seealso cref="CellStyle"/>        
        public static readonly DependencyProperty CellStyleProperty = DependencyProperty.Register("CellStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(CellStyleChanged));        
        

        /// <summary>
        /// Gets/sets the CellStyle property.
        /// </summary>
        public Style CellStyle
        {
            get { return (Style)this.GetValue(XamPivotGrid.CellStyleProperty); }
            set { this.SetValue(XamPivotGrid.CellStyleProperty, value); }
        }      

        /// <summary>
        /// Style changes only re-measure the panel; the layout and the selection are left intact.
        /// </summary>
        private static void CellStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.InvalidateScrollPanel();
            d.OnPropertyChanged("CellStyle");
        }        
        #endregion //CellStyle

        #region ColumnResizingSettings

        /// <summary>
        /// Gets or sets the <see cref="PivotColumnResizingSettings"/> object which specifies the resizing mode of the grid columns.
        /// </summary>
        public PivotColumnResizingSettings ColumnResizingSettings
        {
            get
            {
                // The getter both creates the object on first read and re-assigns Grid each time,
                // so an instance given to the setter gets its Grid link on its first read rather
                // than in the setter.
                if (this._columnResizingSettings == null)
                {
                    this._columnResizingSettings = new PivotColumnResizingSettings();
                }

                this._columnResizingSettings.Grid = this;

                return this._columnResizingSettings;
            }
            set
            {
                // Reference comparison; assigning the same instance raises no PropertyChanged.
                if (value != this._columnResizingSettings)
                {
                    this._columnResizingSettings = value;
                    this.OnPropertyChanged("ColumnResizingSettings");
                }
            }

        }
        #endregion //ColumnResizingSettings

        #region ColumnsAreaSettings
        /// <summary>
        /// Gets or sets the <see cref="ColumnsAreaSettings"/> which specifies the default settings for the columns header area of the XamPivotGrid.
        /// </summary>        
        public ColumnsAreaSettings ColumnsAreaSettings
        {
            get
            {
                // Same lazy-create-and-stamp pattern as ColumnResizingSettings; the setter does
                // not set Grid, the next read does.
                if (_columnsAreaSettings == null)
                {
                    _columnsAreaSettings = new ColumnsAreaSettings();
                }
                _columnsAreaSettings.Grid = this;
                return _columnsAreaSettings;
            }
            set
            {
                if (_columnsAreaSettings != value)
                {
                    _columnsAreaSettings = value;
                    OnPropertyChanged("ColumnsAreaSettings");
                }
            }

        }
        #endregion //ColumnsAreaSettings

        #region DataRows
        /// <summary>
        /// Get a collection of the PivotDataRow objects corresponding to the Rows of the PivotGridLayout.
        /// </summary>
        public PivotDataRowCollection DataRows        
        {
            get
            {
                // Forwarded live from GridLayout; its contents are replaced whenever ArrangeLayout
                // calls InitializeLayout, so indexes taken before a rebuild are not valid after
                // it.
                return this.GridLayout.Rows;
            }
        }        
        #endregion //DataRows

        #region DataColumns
        /// <summary>
        /// Gets a collection of PivotDataColumn objects corresponding to the Columns of the PivotGridLayout.
        /// </summary>
        public PivotDataColumnCollection DataColumns
        {           
            get
            {
                // Forwarded live from GridLayout.Columns, which selection code indexes directly;
                // like DataRows, it is rebuilt by InitializeLayout.
                return this.GridLayout.Columns;
            }
        }
        #endregion //DataColumns

        #region DataSource

        /// <summary>
        /// Identifies the <see cref="DataSource"/> dependency property
        /// </summary>
        /// <seealso cref="DataSource"/>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(XamPivotGrid), new PropertyMetadata(DataSourceChanged));
        
        /// <summary>
        /// Gets/sets the DataSource property.
        /// </summary>
        public IOlapViewModel DataSource
        {
            get { return (IOlapViewModel)this.GetValue(XamPivotGrid.DataSourceProperty); }
            set { this.SetValue(XamPivotGrid.DataSourceProperty, value); }
        }
        
        /// <summary>
        /// Detaches the result handler from the old model, then wires the new one: a two-way
        /// ParentInFront binding, the virtual hook, the ResultChanged subscription and, if layout
        /// already ran, the schema load.
        /// </summary>
        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = obj as XamPivotGrid;
            IOlapViewModel newViewModel = e.NewValue as IOlapViewModel;
            IOlapViewModel oldOlap = e.OldValue as IOlapViewModel;        

            // Removing the handler first keeps a replaced model's later results from rebuilding
            // this grid.
            if (d != null && oldOlap != null)
                oldOlap.ResultChanged -= d.DataSourceResultChanged;            

            if (d != null && newViewModel != null)
            {                
                // A two-way binding keeps the grid's ParentInFront and the view model's
                // ParentInFront in step whichever side changes; setting DataSource to null leaves
                // the binding to the old model in place.
                Binding parentInfrontBinding = new Binding("ParentInFront") { Mode = BindingMode.TwoWay, Source = newViewModel };
                d.SetBinding(XamPivotGrid.ParentInFrontProperty, parentInfrontBinding);

                // The hook runs before the ResultChanged subscription, so an override that
                // triggers a result synchronously will not reach DataSourceResultChanged.
                d.OnDataSourceChanged(newViewModel);
                newViewModel.ResultChanged += d.DataSourceResultChanged;

                // Before the first layout pass the load is left to XamPivotGrid_LayoutUpdated,
                // which reads DataSource at that time.
                if (d._layoutUpdated)
                    newViewModel.LoadSchemaAsync();
            }
        }

        /// <summary>
        /// Runs on every ResultChanged completion; only the sender's Result is checked, so a
        /// completion with a null Result leaves the current layout untouched.
        /// </summary>
        private void DataSourceResultChanged(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            IOlapViewModel vm = sender as IOlapViewModel;

            if (vm != null && vm.Result != null)
            {
                // The layout receives the result before ArrangeLayout, whose InitializeLayout call
                // builds rows and columns from it.
                this.GridLayout.Result = vm.Result;
                this.ArrangeLayout();
            }
        }

        /// <summary>
        /// Called when the <see cref="OlapViewModel"/> of the grid is changed.
        /// </summary>
        /// <param name="viewModel">New OlapViewModel object</param>
        /// <seealso cref="DataSource" />
        protected virtual void OnDataSourceChanged(IOlapViewModel viewModel)
        {
        }
        #endregion //DataSource

        #region FiltersAreaSettings
        /// <summary>
        /// Gets or sets the <see cref="FiltersAreaSettings"/> which specifies the default settings for the filters area of the XamPivotGrid.
        /// </summary>        
        public FiltersAreaSettings FiltersAreaSettings
        {
            get
            {
                // Same lazy-create-and-stamp pattern as the other settings getters; no
                // PropertyChanged forwarding is set up for this object.
                if (_filtersAreaSettings == null)
                {
                    _filtersAreaSettings = new FiltersAreaSettings();
                }
                _filtersAreaSettings.Grid = this;
                return _filtersAreaSettings;
            }
            set
            {
                if (_filtersAreaSettings != value)
                {
                    _filtersAreaSettings = value;
                    OnPropertyChanged("FiltersAreaSettings");
                }
            }

        }
        #endregion //FiltersAreaSettings

        #region GridLayout
        /// <summary>
        /// Gets the PivotGridLayout of the XamPivotGrid.
        /// </summary>
        /// <remarks>
        /// Gets PivotGridLayout object that represents all elements which will be displayed in the XamPivotGrid.
        /// </remarks>
        public PivotGridLayout GridLayout
        {
            // Assigned once in the constructor and never replaced, so references to it stay valid
            // for the control's lifetime.
            get;
            private set;
        }
        #endregion //GridLayout
        
        #region HeaderStyle
        /// <summary>
        /// Identifies the <see cref="ColumnHeaderStyle"/> dependency property.
        /// </summary>
        /// <seealso cref="ColumnHeaderStyle"/>
        public static readonly DependencyProperty ColumnHeaderStyleProperty = DependencyProperty.Register("ColumnHeaderStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(ColumnHeaderStyleChanged));

        /// <summary>
        /// Gets/sets the default style for headers in column area.
        /// </summary>
        public Style ColumnHeaderStyle
        {
            get { return (Style)this.GetValue(XamPivotGrid.ColumnHeaderStyleProperty); }
            set { this.SetValue(XamPivotGrid.ColumnHeaderStyleProperty, value); }
        }        

        /// <summary>
        /// Only re-measures the panel; existing header controls pick up the style as they are
        /// measured again.
        /// </summary>
        private static void ColumnHeaderStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.InvalidateScrollPanel();
            d.OnPropertyChanged("ColumnHeaderStyle");
        }             
        #endregion //HeaderStyle       

        #region MeasuresAreaSettigns
        /// <summary>
        /// Gets or sets the <see cref="MeasuresAreaSettings"/> which specifies the default settings for the measures header area of the XamPivotGrid.
        /// </summary>        
        public MeasuresAreaSettings MeasuresAreaSettings
        {
            get
            {
                // Lazily created; the setter compares by reference and leaves the Grid link to the
                // next read.
                if (_measuresAreaSettings == null)
                {
                    _measuresAreaSettings = new MeasuresAreaSettings();
                }
                _measuresAreaSettings.Grid = this;
                return _measuresAreaSettings;
            }
            set
            {
                if (_measuresAreaSettings != value)
                {
                    _measuresAreaSettings = value;
                    OnPropertyChanged("MeasuresAreaSettings");
                }
            }

        }
        #endregion //MeasuresAreaSettigns

        #region ParentInFront
        /// <summary>
        /// Identifies the <see cref="ParentInFront"/> dependency property.
        /// </summary>
        /// <seealso cref="ParentInFront"/>
        public static readonly DependencyProperty ParentInFrontProperty = DependencyProperty.Register("ParentInFront", typeof(bool), typeof(XamPivotGrid), new PropertyMetadata(ParentInFrontChanged));

        /// <summary>
        /// Gets/sets the position of parent/children headers.
        /// </summary>        
        public bool ParentInFront
        {
            get { return (bool)this.GetValue(XamPivotGrid.ParentInFrontProperty); }
            set { this.SetValue(XamPivotGrid.ParentInFrontProperty, value); }
        }         

        /// <summary>
        /// Only raises PropertyChanged; it does not rebuild the layout by itself.
        /// </summary>
        private static void ParentInFrontChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.OnParentInFrontChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Called when <see cref="ParentInFront"/> is changed.
        /// </summary>
        /// <param name="newValue">New value of the ParentInFront</param>
        /// <param name="oldValue">Old value of the ParentInFront</param>
        /// <seealso cref="ParentInFront" />
        protected virtual void OnParentInFrontChanged(bool newValue, bool oldValue)
        {
            this.OnPropertyChanged("ParentInFront");
        }
        #endregion //ParentInFront

        #region PivotPartType
        /// <summary>
        /// Gets the value of the PivotPartType attached property.
        /// </summary>
        /// <param name="obj">Object to get property from.</param>
        /// <returns>The value of the PivotPartType attached property.</returns>
        public static PivotPartType GetPivotPartType(DependencyObject obj)
        {
            // Reads the attached value from any element; obj must not be null.
            return (PivotPartType)obj.GetValue(XamPivotGrid.PivotPartTypeProperty);
        }

        /// <summary>
        /// Sets the value of the PivotPartType attached property.
        /// </summary>
        /// <param name="obj">Object to set property on.</param>
        /// <param name="value">Value of the attached property.</param>
        public static void SetPivotPartType(DependencyObject obj, PivotPartType value)
        {
            obj.SetValue(XamPivotGrid.PivotPartTypeProperty, value);
        }

        /// <summary>
        /// Identifies the PivotPartType attached dependency property.
        /// </summary>
        public static readonly DependencyProperty PivotPartTypeProperty = DependencyProperty.RegisterAttached("PivotPartType", typeof(PivotPartType), typeof(XamPivotGrid), new PropertyMetadata(PivotPartType.None, OnPivotPartTypeChanged));

        /// <summary>
        /// Forwards only when the element whose value changed is itself a XamPivotGrid, so parts
        /// inside the template that carry this attached property are not reported here.
        /// </summary>
        private static void OnPivotPartTypeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid grid = target as XamPivotGrid;
            if (grid == null)
                return;

            // The element passed on is the grid itself, cast to UIElement.
            grid.OnPivotPartTypeChanged(target as UIElement, e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Called when PivotPartType is changed.
        /// </summary>
        /// <param name="element">The element whose PivotPartType was changed</param>
        /// <param name="oldValue">Old value of the PivotPartType</param>
        /// <param name="newValue">New value of the PivotPartType</param>
        protected virtual void OnPivotPartTypeChanged(UIElement element, object oldValue, object newValue)
        {
        }
        #endregion //PivotPartType

        #region RowsAreaSettings
        /// <summary>
        /// Gets or sets the <see cref="RowsAreaSettings"/> which specifies the default settings for the rows header area of the XamPivotGrid.
        /// </summary>        
        public RowsAreaSettings RowsAreaSettings
        {
            get
            {
                // Only the first created instance is subscribed here; the setter moves the
                // subscription when the instance is replaced.
                if (_rowsAreaSettings == null)
                {
                    _rowsAreaSettings = new RowsAreaSettings();
                    _rowsAreaSettings.PropertyChanged += new PropertyChangedEventHandler(this.HeaderAreaSettings_PropertyChanged);
                }
                _rowsAreaSettings.Grid = this;
                return _rowsAreaSettings;
            }
            set
            {
                if (_rowsAreaSettings != value)
                {
                    // Unsubscribes the previous instance before storing the new one, so an old
                    // settings object no longer raises grid PropertyChanged.
                    if (_rowsAreaSettings != null)
                    {
                        _rowsAreaSettings.PropertyChanged -= new PropertyChangedEventHandler(this.HeaderAreaSettings_PropertyChanged);
                    }
                    _rowsAreaSettings = value;
                    // The incoming value is subscribed directly, so the setter expects a non-null
                    // settings object.
                    _rowsAreaSettings.PropertyChanged += new PropertyChangedEventHandler(this.HeaderAreaSettings_PropertyChanged);
                    this.OnPropertyChanged("RowsAreaSettings");
                }
            }
        }

        /// <summary>
        /// Re-raises with the inner property's name, so grid listeners see names such as those of
        /// RowsAreaSettings as if they were grid properties.
        /// </summary>
        private void HeaderAreaSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }        
        #endregion //RowsAreaSettings

        #region RowHover
        /// <summary>
        /// Identifies the <see cref="RowHover"/> dependency property.
        /// </summary>
        /// <seealso cref="RowHover"/>        
        public static readonly DependencyProperty RowHoverProperty = DependencyProperty.Register("RowHover", typeof(PivotRowHoverType), typeof(XamPivotGrid), new PropertyMetadata(RowHoverChanged));

        /// <summary>
        /// Gets/sets the RowHover property.
        /// </summary>        
        public PivotRowHoverType RowHover
        {
            get { return (PivotRowHoverType)this.GetValue(XamPivotGrid.RowHoverProperty); }
            set { this.SetValue(XamPivotGrid.RowHoverProperty, value); }
        }       

        /// <summary>
        /// The change callback is empty; nothing in the grid reacts to RowHover changing.
        /// </summary>
        private static void RowHoverChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }        
        #endregion //RowHover

        #region SelectionSettings
        /// <summary>
        /// Gets or sets the <see cref="PivotSelectionSettings"/> which specifies the default settings for the Selection of the PivotGridLayout.
        /// </summary>        
        public PivotSelectionSettings SelectionSettings
        {
            get
            {
                // Lazily created and stamped with Grid on each read; Dispose disposes whichever
                // instance is held here.
                if (_selectionSettings == null)
                {
                    _selectionSettings = new PivotSelectionSettings();
                }
                _selectionSettings.Grid = this;
                return _selectionSettings;
            }
            set
            {
                // The selected cell, row and column collections live on this object, so replacing
                // it swaps all current selections at once.
                if (value != _selectionSettings)
                {
                    _selectionSettings = value;
                    OnPropertyChanged("SelectionSettings");
                }
            }

        }
        #endregion //SelectionSettings
        
        #region RowHeaderStyle
        /// <summary>
        /// Identifies the <see cref="RowHeaderStyle"/> dependency property.
        /// </summary>
        /// <seealso cref="RowHeaderStyle"/>
        public static readonly DependencyProperty RowHeaderStyleProperty = DependencyProperty.Register("RowHeaderStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(RowHeaderStyleChanged));

        /// <summary>
        /// Gets/sets the default style for headers in rows area.
        /// </summary>        
        public Style RowHeaderStyle
        {
            get { return (Style)this.GetValue(XamPivotGrid.RowHeaderStyleProperty); }
            set { this.SetValue(XamPivotGrid.RowHeaderStyleProperty, value); }
        }

        /// <summary>
        /// Same handling as the other style properties: re-measure, then notify.
        /// </summary>
        private static void RowHeaderStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.InvalidateScrollPanel();
            d.OnPropertyChanged("RowHeaderStyle");
        }        
        #endregion //RowHeaderStyle

        #region TotalRowStyle
        /// <summary>
        /// Identifies the <see cref="TotalRowStyle"/> dependency property.
        /// </summary>
        /// <seealso cref="TotalRowStyle"/>
        public static readonly DependencyProperty TotalRowStyleProperty = DependencyProperty.Register("TotalRowStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(TotalRowStyleChanged));

        /// <summary>
        /// Gets/sets the default style for the cells in the last row which shows total cells.
        /// </summary>
        public Style TotalRowStyle
        {
            get { return (Style)this.GetValue(XamPivotGrid.TotalRowStyleProperty); }
            set { this.SetValue(XamPivotGrid.TotalRowStyleProperty, value); }
        }        

        /// <summary>
        /// Re-measures so total-row cells are re-created or re-styled on the next measure pass.
        /// </summary>
        private static void TotalRowStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.InvalidateScrollPanel();
            d.OnPropertyChanged("TotalRowStyle");
        }        
        #endregion //TotalRowStyle

        #region TotalColumnStyle
        /// <summary>
        /// Identifies the <see cref="TotalColumnStyle"/> dependency property.
        /// </summary>
        /// <seealso cref="TotalColumnStyle"/>
        public static readonly DependencyProperty TotalColumnStyleProperty = DependencyProperty.Register("TotalColumnStyle", typeof(Style), typeof(XamPivotGrid), new PropertyMetadata(TotalColumnStyleChanged));

        /// <summary>
        /// Gets/sets the default style for the cells that are in the last columns which shows total cells.
        /// </summary>
        public Style TotalColumnStyle
        {
            get { return (Style)this.GetValue(XamPivotGrid.TotalColumnStyleProperty); }
            set { this.SetValue(XamPivotGrid.TotalColumnStyleProperty, value); }
        }

        /// <summary>
        /// Re-measures so total-column cells pick up the new style.
        /// </summary>
        private static void TotalColumnStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotGrid d = (XamPivotGrid)obj;
            d.InvalidateScrollPanel();
            d.OnPropertyChanged("TotalColumnStyle");
        }       
        #endregion //TotalColumnStyle

        #region SortingSettings

        /// <summary>
        /// Gets or sets the <see cref="PivotSortingSettings"/> object which specifies the sorting mode of the grid columns.
        /// </summary>        
        public PivotSortingSettings SortingSettings
        {
            get
            {
                // Lazily created; the getter re-assigns Grid each time so a swapped-in instance is
                // linked on first read.
                if (this._sortingSettings == null)
                {
                    this._sortingSettings = new PivotSortingSettings();
                }

                this._sortingSettings.Grid = this;

                return this._sortingSettings;
            }
            set
            {
                if (this._sortingSettings != value)
                {
                    this._sortingSettings = value;
                    this.OnPropertyChanged("SortingSettings");
                }
            }
        }
        #endregion //SortingSettings

        /// <summary>
        /// Gets the drop area for the filters header area.
        /// </summary>
        public FiltersFieldDropAreaControl FiltersDropControl
        {
            get
            {
                // Null until OnApplyTemplate runs or when the template has no "FiltersDropArea"
                // part.
                return this._filtersDropArea;
            }
        }

        /// <summary>
        /// Get the drop area for the rows header area.
        /// </summary>
        public RowsFieldDropAreaControl RowsDropControl
        {
            get
            {
                // Null until OnApplyTemplate runs or when the template has no "RowsDropArea" part.
                return this._rowsDropArea;
            }
        }

        /// <summary>
        /// Gets the drop area for the columns header area.
        /// </summary>
        public ColumnsFieldDropAreaControl ColumnsDropControl
        {
            get
            {
                // Null until OnApplyTemplate runs or when the template has no "ColumnsDropArea"
                // part.
                return this._columnsDropArea;
            }
        }

        /// <summary>
        /// Gets the drop area for the measures header area.
        /// </summary>
        public MeasuresFieldDropAreaControl MeasuresDropControl
        {
            get
            {
                // Null until OnApplyTemplate runs or when the template has no "MeasuresDropArea"
                // part.
                return this._measuresDropArea;
            }
        }        
                

        internal PivotGridPanel GridPanel
        {
            get
            {
                // Null until the template provides "MainLayout"; hit testing in OnMouseMove and
                // the timer go through this panel.
                return this._gridPanel;
            }
        }

        /// <summary>
        /// Indicates whether the user is resizing the columns of the grid.
        /// </summary>
        protected internal bool IsColumnResizing
        {
            // While true, SelectCell, SelectRow and SelectColumn return false at once,
            // OnMouseLeave keeps hover state, presses do not start drags and the auto-scroll timer
            // is not started.
            get;
            set;
        }

        /// <summary>
        /// Gets the <see cref="PivotGridCellBase"/> object where the mouse is over.
        /// </summary>
        protected internal PivotGridCellBase MouseOverCell
        {
            get
            {
                // Set and cleared by OnMouseMove and OnMouseLeave only.
                return this._mouseOverCell;
            }
        }        

        /// <summary>
        /// Gets the grid's vertical scroll bar.
        /// </summary>
        protected virtual ScrollBar VerticalScrollBar
        {
            get
            {
                // Virtual so a subclass can supply another bar; IPivotScrollInfo.VerticalScrollBar
                // reads through this property, while wheel and timer scrolling use the field
                // directly.
                return this._verticalScrollbar;
            }
        }


        /// <summary>
        /// Gets the grid's horizontal scroll bar.
        /// </summary>
        protected virtual ScrollBar HorizontalScrollBar
        {
            get
            {
                // Virtual like VerticalScrollBar and exposed to IPivotScrollInfo the same way.
                return this._horizontalScrollbar;
            }
        }       

        #endregion //Public Properties

        #region Private Properties

        #endregion //Private Properties

        #region Event Handlers

        #endregion //Event Handlers

        #region Overrides        
        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass)
        /// call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// </summary>    
        public override void OnApplyTemplate()
        {
            // Wires the four drop areas, the data panel and the two scrollbars found in the
            // template; each missing part is tolerated and leaves its field null.
            base.OnApplyTemplate();                              

            #region Add drop areas & event handlers
            // Reading RowsAreaSettings here creates the settings object if needed, so each drop
            // area always gets a non-null settings instance.
            this._rowsDropArea = this.GetTemplateChild("RowsDropArea") as RowsFieldDropAreaControl;
            this.InitializeDropArea(this._rowsDropArea, this.RowsAreaSettings);

            this._columnsDropArea = this.GetTemplateChild("ColumnsDropArea") as ColumnsFieldDropAreaControl;
            this.InitializeDropArea(this._columnsDropArea, this.ColumnsAreaSettings);

            this._filtersDropArea = this.GetTemplateChild("FiltersDropArea") as FiltersFieldDropAreaControl;
            this.InitializeDropArea(this._filtersDropArea, this.FiltersAreaSettings);

            this._measuresDropArea = this.GetTemplateChild("MeasuresDropArea") as MeasuresFieldDropAreaControl;
            this.InitializeDropArea(this._measuresDropArea, this.MeasuresAreaSettings);

            #endregion // Add drop areas & event handlers            

            #region Add panel which shows data.
            // Attaching Grid before the deferred ArrangeLayout lets the panel reach the grid
            // during the rebuild.
            this._gridPanel = this.GetTemplateChild("MainLayout") as PivotGridPanel;

            if (this._gridPanel != null)
            {
                this._gridPanel.Grid = this;

                // Completes a rebuild requested while no panel existed; the flag is cleared after
                // the rebuild.
                if (this._needToInitializeLayout)
                {
                    this.ArrangeLayout();
                    this._needToInitializeLayout = false;
                }                
            }

            #endregion // Add panel which shows data.

            #region Add scrollbars

            // When the template is re-applied, the old bar's handler is removed first so it no
            // longer invalidates the panel.
            if (this._verticalScrollbar != null)
            {
                this._verticalScrollbar.Scroll -= this.VerticalScrollbar_Scroll;
            }

            this._verticalScrollbar = this.GetTemplateChild("VerticalScrollBar") as ScrollBar;
            
            if (this._verticalScrollbar != null)
            {
                this._verticalScrollbar.Scroll += this.VerticalScrollbar_Scroll;
                this._verticalScrollbar.Orientation = Orientation.Vertical;
                // Starts collapsed; OnMouseWheel ignores a bar until its Visibility becomes
                // Visible.
                this._verticalScrollbar.Visibility = Visibility.Collapsed;
            }

            if (this._horizontalScrollbar != null)
            {
                this._horizontalScrollbar.Scroll -= this.HorizontalScrollbar_Scroll;
            }

            this._horizontalScrollbar = this.GetTemplateChild("HorizontalScrollBar") as ScrollBar;
            if (this._horizontalScrollbar != null)
            {
                this._horizontalScrollbar.Orientation = Orientation.Horizontal;
                this._horizontalScrollbar.Visibility = Visibility.Collapsed;
                this._horizontalScrollbar.Scroll += new ScrollEventHandler(this.HorizontalScrollbar_Scroll);
            }
            #endregion // Add scrollbars
        }


        #region OnMouse events

        #region OnLostMouseCapture

        /// <summary>
        /// Called when the grid <b>loses mouse capture</b>.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            // Ends drag tracking when capture is lost for any reason; _dragSelectType is only
            // reset by the button-up handler.
            base.OnLostMouseCapture(e);
            _isDragging = false;
            _isMouseCaptured = false;
        }
        #endregion //OnLostMouseCapture

        #region OnMouseEnter

        /// <summary>
        /// Called before the MouseEnter event occurs.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Re-entering the control stops auto-scrolling; OnMouseMove restarts the timer if the
            // pointer is still off the target pane.
            if (this._selectRowsCellsTimer != null)
            {
                this._selectRowsCellsTimer.Stop();
            }
        }
        #endregion //OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Called before the MouseLeave event occurs
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // During a column resize the hover state is kept, so the row under the resize keeps
            // its hover look.
            if (this.IsColumnResizing)
            {
                return;
            }

            // Clears the row hover flag and notifies the row control, which may be null if the row
            // is not realized.
            if (this._mouseOverCell != null)
            {
                this._mouseOverCell.Row.IsMouseOver = false;
                if (this._mouseOverCell.Row.Control != null)
                {
                    this._mouseOverCell.Row.Control.InternalCellMouseLeave(this._mouseOverCell);
                }
                this._mouseOverCell = null;
            }
            base.OnMouseLeave(e);
        }
        #endregion //OnMouseLeave

        #region OnMouseMove

        /// <summary>
        /// Called before the MouseMove event occurs.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Stored relative to the root for the timer tick, which compares it with the target
            // panel's bounds in root coordinates.
            this._mousePosition = e.GetPosition(null);
            #region Dragging
            //Start dragging only if mouse was moved from the initial position
            if (!_isDragging && _isMouseCaptured)
            {
                Point mousePosition = e.GetPosition(this);
                // Either axis exceeding DragOffset is enough; the flag then stays true until
                // release or lost capture.
                if (Math.Abs(mousePosition.X - _initialDraggingPosition.X) > DragOffset || Math.Abs(mousePosition.Y - _initialDraggingPosition.Y) > DragOffset)
                    _isDragging = true;
            }

            #endregion //Dragging

            #region Cell Hover

            // get the mouse position relative to the Panel since the panel performs hit testing
            Point gridPiont = e.GetPosition(this.GridPanel);

            // Hit-tests the data panel and walks up to the nearest cell control; null means the
            // pointer is over no cell.
            PivotCellBaseControl cellControl = this.GetCellFromPoint(gridPiont);

            if (cellControl != null)
            {
                // Only a change of cell moves hover: leave is sent for the old cell's row and
                // enter for the new one.
                if (cellControl.Cell != _mouseOverCell)
                {
                    if (_mouseOverCell != null)
                    {
                        _mouseOverCell.Row.IsMouseOver = false;
                        if (_mouseOverCell.Row.Control != null)
                        {
                            _mouseOverCell.Row.Control.InternalCellMouseLeave(_mouseOverCell);
                        }
                    }
                    if (cellControl.Cell != null)
                    {
                        // The hovered cell is cast to PivotCellBase so its Row can be reached.
                        _mouseOverCell = (PivotCellBase)cellControl.Cell;
                        _mouseOverCell.Row.IsMouseOver = true;
                        if (_mouseOverCell.Row.Control != null)
                        {
                            _mouseOverCell.Row.Control.InternalCellMouseEnter(_mouseOverCell);
                        }
                    }
                }

                // Each move over a cell while dragging tells that cell a drag of the given kind is
                // passing over it.
                if (this._dragSelectType != PivotDragSelectType.None && cellControl.Cell != null && this._isDragging)
                {
                    cellControl.Cell.OnCellDragging(this._dragSelectType);
                }

                // Every cell under the pointer gets the raw move event, whether or not a drag is
                // in progress.
                if (cellControl.Cell != null)
                {
                    cellControl.Cell.OnCellMouseMove(e);
                }
            }
            else
            {
                // Pointer over no cell: hover is cleared just as in OnMouseLeave.
                if (this._mouseOverCell != null)
                {
                    this._mouseOverCell.Row.IsMouseOver = false;
                    if (this._mouseOverCell.Row.Control != null)
                    {
                        this._mouseOverCell.Row.Control.InternalCellMouseLeave(this._mouseOverCell);
                    }
                    this._mouseOverCell = null;
                }
            }

            #endregion //Cell Hover

            #region Timer
            // check for timer
            if (this._dragSelectType != PivotDragSelectType.None && !this.IsColumnResizing && _isDragging)
            {
                // Any of the three selection kinds set to Multiple is enough, even if it is not
                // the kind being dragged.
                if (this.SelectionSettings.CellSelection == PivotSelectionType.Multiple || 
                    this.SelectionSettings.ColumnSelection == PivotSelectionType.Multiple || 
                    this.SelectionSettings.RowSelection == PivotSelectionType.Multiple)
                {

                    if (this._selectRowsCellsTimer == null)
                    {
                        this._selectRowsCellsTimer = new DispatcherTimer();
                        this._selectRowsCellsTimer.Tick += new System.EventHandler(this.SelectRowsCellsTimer_Tick);
                        // A zero interval makes the timer fire again as soon as the dispatcher
                        // allows, so auto-scroll steps are taken as fast as ticks run.
                        this._selectRowsCellsTimer.Interval = TimeSpan.FromMilliseconds(0);
                    }

                    // Finds the scroll pane under the pointer, skipping cell panels; null when the
                    // pointer is over no pane.
                    PivotScrollPanel scrollPane = this.GetScrollPaneFromPoint(e.GetPosition(this.GridPanel));

                    // Starts the timer whenever the pointer has left the pane that matches the
                    // drag kind; Start on a running timer keeps it running.
                    if (this.HasToStartTimer(scrollPane))
                    {
                        this._selectRowsCellsTimer.Start();
                    }
                }
            }
            #endregion //Timer            
        }
        #endregion //OnMouseMove         

        #region OnMouseWheel
        /// <summary>
        /// Called before the <b>MouseWheel</b> event occurs.
        /// </summary>
        /// <param name="e">A <see cref="MouseWheelEventArgs"/> that contains the event data.</param>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Scrolls one SmallChange per wheel event regardless of the wheel amount; the vertical
            // bar wins and the horizontal bar is used only when the vertical one is missing or not
            // visible.
            bool isChangedValue = false;
            // A negative Delta (wheel rolled toward the user) gives +1, moving down or right.
            // Example: Value 10, SmallChange 1, Delta -120 gives Value 11.
            int delta = e.Delta < 0 ? 1 : -1;
            if (this._verticalScrollbar != null && this._verticalScrollbar.Visibility == Visibility.Visible)
            {
                isChangedValue = true;
                _verticalScrollbar.Value = _verticalScrollbar.Value + _verticalScrollbar.SmallChange * delta;

            }
            else if (this._horizontalScrollbar != null && this._horizontalScrollbar.Visibility == Visibility.Visible)
            {
                isChangedValue = true;
                _horizontalScrollbar.Value = _horizontalScrollbar.Value + _horizontalScrollbar.SmallChange * delta;
            }
            if (isChangedValue)
            {
                // Setting Value in code does not raise the ScrollBar's Scroll event, so the panel
                // is re-measured here instead of through VerticalScrollbar_Scroll.
                this.InvalidateScrollPanel();
                // Only handled when a bar moved, so with no visible bar the wheel event still
                // bubbles to enclosing scrollers.
                e.Handled = true;
            }
        }
        #endregion //OnMouseWheel
        #endregion // OnMouse events        
        #endregion //Overrides

        #region Public Methods

        /// <summary>
        /// Causes the grid panel to re-measure all visible cells.
        /// </summary>
        public void InvalidateScrollPanel()
        {
            // Safe to call before the template is applied; it then does nothing.
            if (this._gridPanel != null)
            {
                this._gridPanel.InvalidateMeasure();
            }
        }        

        /// <summary>
        /// Unselects the specified <see cref="PivotCell"/>
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> to be unselected.</param>        
        public void UnselectCell(PivotCell cell)
        {
            // Removes through the collection's public Remove rather than the silent internal path,
            // and the grid raises none of its Selected...CollectionChanged events here.
            if (this.SelectionSettings.SelectedCells.Contains(cell))
            {
                this.SelectionSettings.SelectedCells.Remove(cell);
            }
        }

        /// <summary>
        /// Unselects the specified <see cref="PivotDataRow"/>.
        /// </summary>
        /// <param name="row">The <see cref="PivotDataRow"/> to be unselected.</param>
        public void UnselectRow(PivotDataRow row)
        {
            // Same as UnselectCell but on the selected rows collection; a row that is not selected
            // is ignored.
            if (this.SelectionSettings.SelectedRows.Contains(row))
            {
                this.SelectionSettings.SelectedRows.Remove(row);
            }
        }

        /// <summary>
        /// Unselects the specified <see cref="PivotDataColumn"/>
        /// </summary>
        /// <param name="dataColumn">The <see cref="PivotDataColumn"/> to be unselected.</param>
        public void UnselectColumn(PivotDataColumn dataColumn)
        {
            // Same as UnselectCell but on the selected columns collection.
            if (this.SelectionSettings.SelectedColumns.Contains(dataColumn))
            {
                this.SelectionSettings.SelectedColumns.Remove(dataColumn);
            }
        }

        /// <summary>
        /// Scrolls the specified <see cref="PivotCellBase"/> at the first position.
        /// </summary>
        /// <param name="cell">The scrolled <see cref="PivotCellBase"/></param>
        public void ScrollCellIntoView(PivotCellBase cell)
        {
            // Uses NotSet alignment, leaving placement to the panel.
            this.ScrollCellIntoView(cell, PivotCellAlignment.NotSet);
        }

        private void ScrollCellIntoView(PivotCellBase cell, PivotCellAlignment alignment)
        {
            // Ignored when the panel is not yet created or the cell is null.
            if (this.GridPanel != null && cell != null)
            {
                this.GridPanel.ScrollCellIntoView(cell, alignment);
            }
        }

        /// <summary>
        /// Selects the specified cell.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> to be selected.</param>
        /// <param name="action">The direction of selection cell.</param>
        /// <returns>If the user selects only cell then only the cell does not select row, </returns>
        internal protected virtual bool SelectCell(PivotCell cell, PivotInvokeAction action)
        {
            // Honors the current Shift and Ctrl state; MouseMove still counts as Shift.
            return this.SelectCell(cell, action, false);
        }

        /// <summary>
        /// Selects the specified cell. If the ignoreShiftKey is set to true, it will not consider the pressed state of the Shift key during the selection.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> to be selected.</param>
        /// <param name="action">The direction of selection cell.</param>
        /// <returns>If the user selects only cell then only the cell does not select row, </returns>
        internal protected virtual bool SelectCell(PivotCell cell, PivotInvokeAction action, bool ignoreShiftKey)
        {
            // Updates the selected cells from one cell and an action, using Shift/Ctrl state;
            // returns true when row selection reported a toggle or a Ctrl-click removed an already
            // selected cell.
            if (this.IsColumnResizing)
            {
                return false;
            }
            bool selectRow = false;
            if (cell != null)
            {
                PivotSelectionType selectionType = this.SelectionSettings.CellSelection;
                // Snapshot of the selection before any change, filled without notifications, so
                // OnSelectedCellsCollectionChanged can compare before and after.
                PivotSelectedCellsCollection previouslySelectedCells = new PivotSelectedCellsCollection();
                previouslySelectedCells.InternalAddRangeSilently(this.SelectionSettings.SelectedCells);

                // In CellAndRow mode a user action selects the cell's whole row first, with a span
                // of one row.
                if (action != PivotInvokeAction.Code && cell.Row.AllowSelection && this.SelectionSettings.CellSelectionAction == PivotCellSelectionAction.CellAndRow)
                {
                    selectRow = this.SelectRow(cell.Row as PivotDataRow, action, 1);
                }

                bool shiftKey = false;
                bool controlKey = false;
                if (!ignoreShiftKey)
                {                    
                    // MouseMove counts as Shift, so timer- and drag-driven selection always
                    // extends from the anchor.
                    shiftKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove;
                    controlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                }

                // In Multiple mode, a row that disallows selection ignores Shift or Ctrl gestures
                // entirely.
                if (!cell.Row.AllowSelection && selectionType == PivotSelectionType.Multiple)
                {
                    if (shiftKey || controlKey)
                        return false;
                }

                // In CellAndRow mode a user action stops after the row selection: the cell
                // collection is untouched and the row result is returned.
                if (action != PivotInvokeAction.Code && this.SelectionSettings.CellSelectionAction == PivotCellSelectionAction.CellAndRow)
                {
                    return selectRow;
                }

                // Without modifiers, cell selection excludes row and column selection, so those
                // are cleared first.
                if (!controlKey && !shiftKey)
                {
                    this.SelectionSettings.SelectedRows.Clear();
                    this.SelectionSettings.SelectedColumns.Clear();
                }

                // Code-driven selection still selects one cell even when the user setting is None.
                if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
                {
                    selectionType = PivotSelectionType.Single;
                }

                if (selectionType != PivotSelectionType.None)
                {
                    PivotSelectedCellsCollection selectedCells = this.SelectionSettings.SelectedCells;

                    if (selectionType == PivotSelectionType.Single)
                    {
                        // Single mode clears silently and adds only the clicked cell; a cell in a
                        // non-selectable row leaves the selection empty.
                        selectedCells.InternalResetItemsSilently();
                        if (cell.Row.AllowSelection)
                        {
                            selectedCells.SelectItem(cell, false);
                        }
                    }
                    else if (shiftKey && selectionType == PivotSelectionType.Multiple)
                    {
                        if (selectedCells.Count > 0)
                        {
                            // Shift anchor is the collection's PivotItem if set, otherwise the
                            // most recently added cell.
                            PivotCell lastSelectedItem = selectedCells.PivotItem ?? selectedCells[selectedCells.Count - 1];
                            PivotCellCollection lastSelectedItemRowCells = lastSelectedItem.Row.VisibleCells;
                            // Anchor column position within its own row's visible cells; -1 when
                            // the anchor is not among them.
                            int indexOfPivotItem = lastSelectedItemRowCells.IndexOf(lastSelectedItem);
                            int indexOfRow = this.DataRows.IndexOf(lastSelectedItem.DataRow);
                            int indexOfClickedRow = this.DataRows.IndexOf(cell.DataRow);
                            // Items added by the previous Shift extension are removed first, so a
                            // new Shift-click replaces the earlier rectangle instead of adding to
                            // it.
                            if (selectedCells.PivotItem != null)
                            {
                                int countOfShiftSelectedItems = selectedCells.ShiftSelectedItems.Count;
                                for (int i = countOfShiftSelectedItems - 1; i >= 0; i--)
                                {
                                    PivotCell item = selectedCells.ShiftSelectedItems[i];
                                    int p = selectedCells.IndexOf(item);
                                    selectedCells.InternalRemoveItemSilently(p);
                                }
                            }
                            // Selects the rectangle spanning rows from the anchor row to the
                            // clicked row and visible-cell positions from the anchor column to the
                            // clicked column. Example: anchor at row 2, position 1 and click at
                            // row 4, position 3 select 3 rows by 3 positions, 9 cells.
                            if (indexOfPivotItem != -1)
                            {
                                // Downward or same-row case; rows are visited from the anchor row
                                // index up to the clicked row index.
                                if (indexOfRow <= indexOfClickedRow)
                                {
                                    int indexItem = indexOfPivotItem;
                                    // Clicked cell's position in its own row gives the far column
                                    // edge of the rectangle.
                                    lastSelectedItemRowCells = cell.Row.VisibleCells;
                                    int lastIndexItem = lastSelectedItemRowCells.IndexOf(cell);
                                    for (int i = indexOfRow; i <= indexOfClickedRow; i++)
                                    {
                                        PivotDataRow row = this.DataRows[i];
                                        if (row != null)
                                        {
                                            lastSelectedItemRowCells = row.VisibleCells;
                                            int count = lastSelectedItemRowCells.Count - 1;
                                            // Both edges are clamped to the row's last visible
                                            // cell, so shorter rows contribute fewer cells.
                                            // Example: edges 1..3 in a row with 3 visible cells
                                            // (last index 2) select positions 1..2.
                                            int startIndex = indexItem > count ? count : indexItem;
                                            int endIndex = lastIndexItem > count ? count : lastIndexItem;
                                            // Direction follows the column edges; equal edges take
                                            // the descending branch and select one position.
                                            if (indexItem < lastIndexItem)
                                            {
                                                for (int j = startIndex; j <= endIndex; j++)
                                                {
                                                    PivotCell itemToAdd = lastSelectedItemRowCells[j];
                                                    // Cells in rows that disallow selection are skipped,
                                                    // which keeps the rectangle from reaching into them.
                                                    if (itemToAdd != null && itemToAdd.Row.AllowSelection)
                                                    {
                                                        selectedCells.SelectItem(itemToAdd, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                for (int j = startIndex; j >= endIndex; j--)
                                                {
                                                    PivotCell itemToAdd = lastSelectedItemRowCells[j];
                                                    if (itemToAdd != null && itemToAdd.Row.AllowSelection)
                                                    {
                                                        selectedCells.SelectItem(itemToAdd, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Upward case mirrors the block above: rows are visited from
                                    // the anchor row down to the clicked row.
                                    int indexItem = indexOfPivotItem;
                                    lastSelectedItemRowCells = cell.Row.VisibleCells;
                                    int lastIndexItem = lastSelectedItemRowCells.IndexOf(cell);
                                    for (int i = indexOfRow; i >= indexOfClickedRow; i--)
                                    {
                                        PivotDataRow row = this.DataRows[i];
                                        if (row != null)
                                        {
                                            lastSelectedItemRowCells = row.VisibleCells;
                                            int count = lastSelectedItemRowCells.Count - 1;
                                            int startIndex = indexItem > count ? count : indexItem;
                                            int endIndex = lastIndexItem > count ? count : lastIndexItem;
                                            if (indexItem < lastIndexItem)
                                            {
                                                for (int j = startIndex; j <= endIndex; j++)
                                                {
                                                    PivotCell itemToAdd = lastSelectedItemRowCells[j];
                                                    if (itemToAdd != null && itemToAdd.Row.AllowSelection)
                                                    {
                                                        selectedCells.SelectItem(itemToAdd, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                for (int j = startIndex; j >= endIndex; j--)
                                                {
                                                    PivotCell itemToAdd = lastSelectedItemRowCells[j];
                                                    if (itemToAdd != null && itemToAdd.Row.AllowSelection)
                                                    {
                                                        selectedCells.SelectItem(itemToAdd, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Anchor not among its row's visible cells: Shift-click just adds
                                // the clicked cell.
                                if (cell.Row.AllowSelection)
                                    selectedCells.SelectItem(cell, true);
                            }
                        }
                        else
                        {
                            // With nothing selected yet, Shift-click adds the clicked cell and it
                            // becomes the range's starting point.
                            if (cell.Row.AllowSelection)
                                selectedCells.SelectItem(cell, true);
                        }
                    }
                    else if (controlKey)
                    {
                        // Ctrl only acts on clicks; a Ctrl gesture through another action leaves
                        // the cell selection unchanged.
                        if (action == PivotInvokeAction.Click)
                        {
                            // Ctrl-click toggles: an already selected cell is removed silently and
                            // true is returned.
                            if (selectedCells.Contains(cell))
                            {
                                int p = selectedCells.IndexOf(cell);
                                selectedCells.InternalRemoveItemSilently(p);
                                selectRow = true;
                            }
                            else
                            {
                                if (cell.Row.AllowSelection)
                                    selectedCells.SelectItem(cell, false);
                            }
                        }
                    }
                    else
                    {
                        // Plain click in Multiple mode replaces the selection with the clicked
                        // cell.
                        selectedCells.InternalResetItemsSilently();
                        if (cell.Row.AllowSelection)
                            selectedCells.SelectItem(cell, false);
                    }

                    // The event fires only if the set actually changed; the re-measure shows the
                    // new selection.
                    this.OnSelectedCellsCollectionChanged(previouslySelectedCells, this.SelectionSettings.SelectedCells);
                    this.InvalidateScrollPanel();
                }
            }
            return selectRow;
        }

        /// <summary>
        /// Selects the specified column.
        /// </summary>
        /// <param name="dataColumn">The <see cref="PivotDataColumn"/> to be selected.</param>
        /// <param name="action">The identification of the type of selecting column.</param>
        /// <param name="columnSpan">The number of using columns at the specified <see cref="PivotDataColumn"/>.</param>
        /// <returns>If the user selects only header then only the header does not select column.</returns>
        internal protected virtual bool SelectColumn(PivotDataColumn dataColumn, PivotInvokeAction action, int columnSpan)
        {
            // Updates the selected columns from a header covering columnSpan columns starting at
            // dataColumn; returns true only when a Ctrl-click toggled an already selected column.
            if (this.IsColumnResizing)
            {
                return false;
            }
            bool selectColumn = false;
            if (dataColumn != null)
            {
                PivotSelectionType selectionType = this.SelectionSettings.ColumnSelection;

                PivotSelectedColumnsCollection previouslySelectedColumns = new PivotSelectedColumnsCollection();
                previouslySelectedColumns.InternalAddRangeSilently(this.SelectionSettings.SelectedColumns);

                // Unlike SelectCell there is no ignoreShiftKey option; the current modifiers are
                // always read.
                bool shiftKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove;
                bool controlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

                // Without modifiers, column selection excludes cell and row selection.
                if (!controlKey && !shiftKey)
                {
                    this.SelectionSettings.SelectedCells.Clear();                    
                    this.SelectionSettings.SelectedRows.Clear();
                }

                // Code-driven selection selects even when the user setting is None.
                if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
                {
                    selectionType = PivotSelectionType.Single;
                }
                if (selectionType != PivotSelectionType.None)
                {
                    PivotSelectedColumnsCollection selectedColumns = this.SelectionSettings.SelectedColumns;

                    if (selectionType == PivotSelectionType.Single)
                    {
                        // Single mode clears silently, then selects the whole span; with a span of
                        // one this leaves exactly one column.
                        selectedColumns.InternalResetItemsSilently();
                        this.SelectRangeColumn(dataColumn, columnSpan, ref selectedColumns, false);
                    }
                    else if (shiftKey)
                    {
                        if (selectedColumns.Count > 0)
                        {
                            // Shift anchor is PivotItem if set, otherwise the most recently added
                            // column.
                            PivotDataColumn lastSelectedItem = selectedColumns.PivotItem ?? selectedColumns[selectedColumns.Count - 1];
                            int startColumnPosition = this.DataColumns.IndexOf(lastSelectedItem);
                            int targetColumnPosition = this.DataColumns.IndexOf(dataColumn);
                            if (startColumnPosition != -1)
                            {
                                // While removing the previous Shift extension, the start moves to
                                // the farthest removed column on the side away from the target.
                                // Example: anchor 5, previous range 2..5, click on 8: the removed
                                // column 2 lowers the start to 2, so 2..8 is selected.
                                if (selectedColumns.PivotItem != null)
                                {
                                    int countOfShiftSelectedItems = selectedColumns.ShiftSelectedItems.Count;
                                    for(int i = countOfShiftSelectedItems- 1; i >= 0; i--)
                                    {
                                        PivotDataColumn item = selectedColumns.ShiftSelectedItems[i];                                        
                                        int p = selectedColumns.IndexOf(item);
                                        selectedColumns.InternalRemoveItemSilently(p);
                                        if (targetColumnPosition > startColumnPosition)
                                        {
                                            if (item.Index < startColumnPosition)
                                            {
                                                startColumnPosition = item.Index;
                                            }
                                        }
                                        else if (targetColumnPosition < startColumnPosition)
                                        {
                                            if (item.Index > startColumnPosition)
                                            {
                                                startColumnPosition = item.Index;
                                            }
                                        }
                                    }
                                }
                                // Forward range: the end grows by span-1 so a multi-column header
                                // is fully covered. Example: start 2, target 6, span 3 select
                                // 2..8.
                                if (startColumnPosition < targetColumnPosition)
                                {
                                    targetColumnPosition = targetColumnPosition + columnSpan - 1;
                                    for (int i = startColumnPosition; i <= targetColumnPosition; i++)
                                    {
                                        PivotDataColumn column = this.DataColumns[i];
                                        if (column != null)
                                        {
                                            selectedColumns.SelectItem(column, true);
                                        }
                                    }
                                }
                                else
                                {
                                    // Clicking the anchor itself moves the start to the end of the
                                    // span so the loop covers the span backwards. Example: start
                                    // and target 4, span 2, 10 columns select 5 then 4.
                                    if (startColumnPosition == targetColumnPosition && startColumnPosition + columnSpan < this.DataColumns.Count)
                                    {
                                        startColumnPosition = startColumnPosition + columnSpan - 1;
                                    }
                                    for (int i = startColumnPosition; i >= targetColumnPosition; i--)
                                    {
                                        PivotDataColumn column = this.DataColumns[i];
                                        if (column != null)
                                        {
                                            selectedColumns.SelectItem(column, true);
                                        }                                        
                                    }
                                }
                            }
                            else
                            {
                                // Anchor not found in DataColumns: the clicked span is selected
                                // with Shift semantics instead.
                                this.SelectRangeColumn(dataColumn, columnSpan, ref selectedColumns, true);
                            }
                        }
                        else
                        {
                            // Nothing selected yet: Shift-click selects the clicked span.
                            this.SelectRangeColumn(dataColumn, columnSpan, ref selectedColumns, true);
                        }
                    }
                    else if (controlKey)
                    {
                        if (action == PivotInvokeAction.Click)
                        {
                            // Ctrl-click on a selected header flips each spanned column on its
                            // own: selected ones are removed silently and unselected ones are
                            // added.
                            if (selectedColumns.Contains(dataColumn))
                            {
                                int indexOfColumn = this.DataColumns.IndexOf(dataColumn);
                                for (int i = 0; i < columnSpan; i++)
                                {
                                    if (this.DataColumns[indexOfColumn + i].IsSelected)
                                    {
                                        int p = selectedColumns.IndexOf(this.DataColumns[indexOfColumn + i]);
                                        selectedColumns.InternalRemoveItemSilently(p);
                                    }
                                    else
                                    {
                                        selectedColumns.SelectItem(this.DataColumns[indexOfColumn + i], false);
                                    }
                                }
                                selectColumn = true;
                            }
                            else
                            {
                                // Ctrl-click on an unselected header selects its span without
                                // clearing other columns.
                                this.SelectRangeColumn(dataColumn, columnSpan, ref selectedColumns, false);
                            }
                        }
                    }
                    else
                    {
                        // Plain click in Multiple mode replaces the selection with the clicked
                        // span.
                        selectedColumns.InternalResetItemsSilently();
                        this.SelectRangeColumn(dataColumn, columnSpan, ref selectedColumns, false);
                    }

                    // Raised only when the column set changed; the panel is re-measured to show
                    // it.
                    this.OnSelectedColumnsCollectionChanged(previouslySelectedColumns, this.SelectionSettings.SelectedColumns);
                    this.InvalidateScrollPanel();
                }
            }
            return selectColumn;
        }

        /// <summary>
        /// Selects dataColumn and the span-1 columns after it by their index in GridLayout.Columns.
        /// Example: index 3, span 2 select columns 3 and 4.
        /// </summary>
        private void SelectRangeColumn(PivotDataColumn dataColumn, int span, ref PivotSelectedColumnsCollection selectedColumns, bool shiftKey)
        {
            // If we are doing a multi-span column select then multi-select the columns
            // since otherwise one of the selected columns will get unselected.
            bool multiSelect = span > 1 || shiftKey;

            // Index is taken from GridLayout.Columns, the same collection DataColumns forwards.
            int startPosition = this.GridLayout.Columns.IndexOf(dataColumn);
            int endPosition = startPosition + span;
            startPosition++;
            selectedColumns.SelectItem(dataColumn, multiSelect);
            for (; startPosition < endPosition; startPosition++)
            {
                PivotDataColumn column = this.GridLayout.Columns[startPosition];
                selectedColumns.SelectItem(column, multiSelect);
            }
        }

        /// <summary>
        /// Selects the row.
        /// </summary>
        /// <param name="row">The <see cref="PivotDataRow"/> to be selected.</param>
        /// <param name="action">The identification of the type of selecting row.</param>
        /// <param name="span">The number of using rows at the specified <see cref="PivotDataRow"/>.</param>
        /// <returns>If the user selects only header then only the header does not select row.</returns>
        internal protected virtual bool SelectRow(PivotDataRow row, PivotInvokeAction action, int span)
        {
            // Row counterpart of SelectColumn, but it honors each row's AllowSelection and
            // delegates Shift ranges to SelectShiftRows.
            if (this.IsColumnResizing)
            {
                return false;
            }
            bool selectRow = false;
            if (row != null)
            {                
                PivotSelectionType selectionType = this.SelectionSettings.RowSelection;
                PivotSelectedRowsCollection previouslySelectedRows = new PivotSelectedRowsCollection();
                previouslySelectedRows.InternalAddRangeSilently(this.SelectionSettings.SelectedRows);

                // MouseMove counts as Shift so drag selection extends from the anchor row.
                bool shiftKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift || action == PivotInvokeAction.MouseMove;
                bool controlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

                // Without modifiers, row selection excludes cell and column selection.
                if (!controlKey && !shiftKey)
                {
                    this.SelectionSettings.SelectedCells.Clear();
                    this.SelectionSettings.SelectedColumns.Clear();
                }

                // Runs after the clearing step, so only Shift or Ctrl gestures on a non-selectable
                // row are ignored; a plain click still clears cell and column selection and,
                // below, empties the row selection.
                if (!row.AllowSelection)
                {
                    if (shiftKey || controlKey)
                        return false;
                }

                if (selectionType == PivotSelectionType.None && action == PivotInvokeAction.Code)
                {
                    selectionType = PivotSelectionType.Single;
                }
                if (selectionType != PivotSelectionType.None)
                {
                    PivotSelectedRowsCollection selectedRows = this.SelectionSettings.SelectedRows;
                    if (selectionType == PivotSelectionType.Single)
                    {
                        // Single mode clears silently and selects the row's span only if the row
                        // allows selection.
                        selectedRows.InternalResetItemsSilently();
                        if (row.AllowSelection)
                        {
                            this.SelectRangeRow(row, span, ref selectedRows, false);
                        }
                    }
                    else if (shiftKey)
                    {
                        if (selectedRows.Count > 0)
                        {
                            // An existing selection gives an anchor, so the range is built by
                            // SelectShiftRows.
                            this.SelectShiftRows(selectedRows, row, span);
                        }
                        else if (row.AllowSelection)
                        {
                            // Nothing selected yet: Shift-click selects the clicked span.
                            this.SelectRangeRow(row, span, ref selectedRows, true);
                        }                        
                    }
                    else if (controlKey)
                    {
                        if (action == PivotInvokeAction.Click)
                        {
                            // Ctrl-click on a selected row flips each row of the span individually
                            // and reports true.
                            if (selectedRows.Contains(row))
                            {
                                int indexOfRow = this.DataRows.IndexOf(row);
                                for (int i = 0; i < span; i++)
                                {
                                    if (this.DataRows[indexOfRow + i].IsSelected)
                                    {
                                        int p = selectedRows.IndexOf(this.DataRows[indexOfRow + i]);
                                        selectedRows.InternalRemoveItemSilently(p);
                                    }
                                    else
                                    {
                                        selectedRows.SelectItem(this.DataRows[indexOfRow + i], false);
                                    }
                                }
                                selectRow = true;
                            }
                            else if (row.AllowSelection)
                            {
                                // Ctrl-click on an unselected, selectable row adds its span to the
                                // selection.
                                this.SelectRangeRow(row, span, ref selectedRows, false);
                            }
                        }
                    }
                    else
                    {
                        // Plain click in Multiple mode replaces the selection with the clicked
                        // span.
                        selectedRows.InternalResetItemsSilently();
                        if (row.AllowSelection)
                        {
                            this.SelectRangeRow(row, span, ref selectedRows, false);
                        }
                    }
                    // Raised only when the row set changed, then the panel is re-measured.
                    this.OnSelectedRowsCollectionChanged(previouslySelectedRows, this.SelectionSettings.SelectedRows);
                    this.InvalidateScrollPanel();
                }
            }
            return selectRow;
        }

        #region Selection Collection Changed

        #region SelectedCellsCollectionChanged
        /// <summary>
        /// Occurs when the selection has changed to add or remove items to the collection of selected cells of the currently active sheet. 
        /// </summary>
        public event System.EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedCellsCollection>> SelectedCellsCollectionChanged;

        /// <summary>
        /// Raises the <see cref="SelectedCellsCollectionChanged"/> event.
        /// </summary>
        /// <param name="previouslySelectedCells">The cells that were previously selected.</param>
        /// <param name="newSelectedCells">The cells that are newly selected.</param>
        protected internal virtual void OnSelectedCellsCollectionChanged(PivotSelectedCellsCollection previouslySelectedCells, PivotSelectedCellsCollection newSelectedCells)
        {
            // Compares a snapshot with the live collection and raises the event only on a real
            // change; no work is done when nobody listens.
            if (this.SelectedCellsCollectionChanged != null)
            {
                bool sendEvent = false;
                // Different counts always mean a change; with equal counts, any previous cell
                // missing from the new set means a change. Example: {A,B} to {B,A} raises nothing,
                // {A,B} to {A,C} raises the event.
                if (previouslySelectedCells.Count != newSelectedCells.Count)
                {
                    sendEvent = true;
                }
                else if (previouslySelectedCells.Any(cell => !newSelectedCells.Contains(cell)))
                {
                    sendEvent = true;
                }
                if (sendEvent)
                {
                    // NewSelectedItems is the live collection, so handlers see later changes too;
                    // PreviouslySelectedItems is the snapshot.
                    this.SelectedCellsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedCellsCollection>() { NewSelectedItems = newSelectedCells, PreviouslySelectedItems = previouslySelectedCells });
                }
            }
        }
        #endregion //SelectedCellsCollectionChanged

        #region SelectedRowsCollectionChanged
        /// <summary>
        /// Occurs when the selection has changed to add or remove items to the collection of selected rows of the currently active sheet.
        /// </summary>
        public event System.EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedRowsCollection>> SelectedRowsCollectionChanged;

        /// <summary>
        /// Raises the <see cref="SelectedRowsCollectionChanged"/> event.
        /// </summary>
        /// <param name="previouslySelectedRows">The rows that were previously selected.</param>
        /// <param name="newSelectedRows">The rows that are newly selected.</param>
        protected internal virtual void OnSelectedRowsCollectionChanged(PivotSelectedRowsCollection previouslySelectedRows, PivotSelectedRowsCollection newSelectedRows)
        {
            // Same change test as for cells: count difference or any previous row missing from the
            // new set.
            if (this.SelectedRowsCollectionChanged != null)
            {
                bool sendEvent = false;
                if (previouslySelectedRows.Count != newSelectedRows.Count)
                {
                    sendEvent = true;
                }
                else if (previouslySelectedRows.Any(row => !newSelectedRows.Contains(row)))
                {
                    sendEvent = true;
                }
                if (sendEvent)
                {
                    // NewSelectedItems is the live rows collection; PreviouslySelectedItems is the
                    // snapshot taken before the change.
                    this.SelectedRowsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedRowsCollection>() { NewSelectedItems = newSelectedRows, PreviouslySelectedItems = previouslySelectedRows });
                }
            }
        }
        #endregion //SelectedRowsCollectionChanged

        #region SelectedColumnsCollectionChanged
        /// <summary>
        /// Occurs when the selection has changed to add or remove items to the collection of selected columns of the currently active sheet.
        /// </summary>
        public event System.EventHandler<PivotSelectionCollectionChangedEventArgs<PivotSelectedColumnsCollection>> SelectedColumnsCollectionChanged;

        /// <summary>
        /// Raises the <see cref="SelectedColumnsCollectionChanged"/> event.
        /// </summary>
        /// <param name="previouslySelectedColumns">The columns that were previously selected.</param>
        /// <param name="newSelectedColumns">The columns that are newly selected.</param>
        protected internal virtual void OnSelectedColumnsCollectionChanged(PivotSelectedColumnsCollection previouslySelectedColumns, PivotSelectedColumnsCollection newSelectedColumns)
        {
            // Same change test as for cells, applied to columns.
            if (this.SelectedColumnsCollectionChanged != null)
            {
                bool sendEvent = false;
                if (previouslySelectedColumns.Count != newSelectedColumns.Count)
                {
                    sendEvent = true;
                }
                else if (previouslySelectedColumns.Any(dataColumn => !newSelectedColumns.Contains(dataColumn)))
                {
                    sendEvent = true;
                }
                if (sendEvent)
                {
                    // NewSelectedItems is the live columns collection; PreviouslySelectedItems is
                    // the snapshot.
                    this.SelectedColumnsCollectionChanged(this, new PivotSelectionCollectionChangedEventArgs<PivotSelectedColumnsCollection>() { NewSelectedItems = newSelectedColumns, PreviouslySelectedItems = previouslySelectedColumns });
                }
            }
        }
        #endregion //SelectedColumnsCollectionChanged

        #endregion //Selection Collection Changed

        #region Active Cell
        /// <summary>
        /// Sets the active cell.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> that should be active.</param>
        internal protected virtual void SetActiveCell(PivotCellBase cell, PivotCellAlignment alignment, PivotInvokeAction action, bool allowSelection, bool setFocus, bool scrollIntoView)
        {
            // Passes false for ignoreShiftKey, so Shift affects the selection made while
            // activating.
            this.SetActiveCell(cell, alignment, action, allowSelection, setFocus, scrollIntoView, false);
        }
        
        /// <summary>
        /// Sets the active cell. If the ignoreShiftKey is set to true, it will not consider the pressed state of the Shift key during the selection.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> that should be active.</param>
        internal protected virtual void SetActiveCell(PivotCellBase cell, PivotCellAlignment alignment, PivotInvokeAction action, bool allowSelection, bool setFocus, bool scrollIntoView, bool ignoreShiftKey)
        {
            #region Determine whether to Exit

            // Clearing an already empty active cell does nothing and raises no events.
            if (this.ActiveCell == null && cell == null)
                return;

            // Re-activating the current cell only restores focus: no selection, no events and no
            // scrolling; cell is non-null here because the both-null case returned above.
            if (this.ActiveCell == cell)
            {
                bool handled = false;
                if (cell.Control != null)
                {
                    // The focused element is looked up in the focus scope of the root visual.
                    UIElement rootVisual = PlatformProxy.GetRootVisual(this);
                    DependencyObject focusedElement = FocusManager.GetFocusedElement(rootVisual) as DependencyObject;

                    if (focusedElement != null)
                    {
                        // Walks up from the focused element; focus anywhere inside the cell
                        // control already counts as focused.
                        while (!handled && focusedElement != null)
                        {
                            if (focusedElement == cell.Control)
                            {
                                handled = true;
                            }
                            else
                            {
                                focusedElement = VisualTreeHelper.GetParent(focusedElement);
                            }
                        }
                    }

                    if (!handled)
                    {
                        // Otherwise focus goes to the cell's content if it is a hit-testable
                        // control, and failing that to the cell control itself.
                        Control control = cell.Control.Content as Control;
                        if (control != null && control.IsHitTestVisible)
                        {
                            handled = control.Focus();
                        }
                    }

                    if (!handled)
                        cell.Control.Focus();
                }
                return;
            }

            // Only PivotCell instances can become active; any other cell type, such as a header,
            // clears the active cell instead.
            PivotCell pivotCell = cell as PivotCell;
            if (pivotCell == null)
            {
                cell = null;
            }
            
            #endregion //Determine whether to Exit
            
            #region Select

            // Selection happens before ActiveCellChanging, so cancelling that event keeps the old
            // active cell but not the old selection; Code actions never select.
            if (action != PivotInvokeAction.Code)
            {
                if (allowSelection)
                    this.SelectCell(pivotCell, action, ignoreShiftKey);
            }

            #endregion //Select
           
            #region ActiveCellChanging
            // Handlers see the proposed cell, possibly null after the PivotCell check, and can
            // cancel.
            PivotActiveCellChangingEventArgs eArgs = new PivotActiveCellChangingEventArgs() { NewActiveCell = cell, PreviousActiveCell = this.ActiveCell };
            this.OnActiveCellChanging(eArgs);
            if (!eArgs.Cancel)
            #endregion //ActiveCellChanging
            {            
                PivotCellBase oldValue = this._activeCell;
                this._activeCell = cell;

                #region Previous Active Cell            
                if (oldValue != null)
                {
                    PivotRowBase newRow = null;
                    if (cell != null)
                    {
                        newRow = cell.Row;
                    }
                    // Runs after _activeCell already points to the new cell, so the old cell
                    // refreshes its visual state as inactive.
                    oldValue.EnsureCurrentState();
                    // The row's IsActive flag only toggles when the row changes, so moving within
                    // one row leaves it true.
                    if (oldValue.Row != newRow)
                    {
                        oldValue.Row.IsActive = false;
                    }
                }
                #endregion //Previous Active Cell

                #region NewActiveCell
                if (cell != null)
                {
                    if ((oldValue == null || oldValue.Row != cell.Row))
                    {
                        cell.Row.IsActive = true;
                    }

                    // Refreshes the new cell's visual state now that it is the active cell.
                    cell.EnsureCurrentState();

                    // Same focus rule as for re-activation: keep focus if already inside the cell,
                    // else focus its content control, else the cell control.
                    if (setFocus && cell.Control != null)
                    {
                        bool handled = false;
                        UIElement rootVisual = PlatformProxy.GetRootVisual(this);
                        DependencyObject focusedElement = FocusManager.GetFocusedElement(rootVisual) as DependencyObject;

                        if (focusedElement != null)
                        {
                            while (!handled && focusedElement != null)
                            {
                                if (focusedElement == cell.Control)
                                {
                                    handled = true;
                                }
                                else
                                {
                                    focusedElement = VisualTreeHelper.GetParent(focusedElement);
                                }
                            }
                        }

                        if (!handled)
                        {
                            Control control = cell.Control.Content as Control;
                            if (control != null && control.IsHitTestVisible)
                            {
                                handled = control.Focus();
                            }
                        }

                        if (!handled)
                            cell.Control.Focus();
                    }

                    if (scrollIntoView)
                    {
                        // Alignment comes from the caller, for example Top or Bottom for page
                        // keys.
                        this.ScrollCellIntoView(cell, alignment);
                    }
                }
                #endregion //NewActiveCell

                // Raised after every accepted change, including a change to null.
                this.OnActiveCellChanged();
            }
        }
        #endregion //Active Cell

        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// True when the pointer is over no pane or over a pane that does not match the drag kind,
        /// for example a Cell drag over the rows header panel.
        /// </summary>
        private bool HasToStartTimer(PivotScrollPanel panel)
        {
            if (this._dragSelectType == PivotDragSelectType.Column && !(panel is PivotColumnsPanel))
            {
                return true;
            }

            if (this._dragSelectType == PivotDragSelectType.Row && !(panel is PivotRowsPanel))
            {
                return true;
            }

            if (this._dragSelectType == PivotDragSelectType.Cell && !(panel is PivotDataRowsPanel))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Links a drop area to the grid and its settings; a null control is ignored.
        /// </summary>
        private void InitializeDropArea(FieldsDropAreaControl dropAreaControl, HeaderAreaSettings settings)
        {
            if (dropAreaControl != null)
            {
                dropAreaControl.Grid = this;
                // Two-way binding keeps the drop area's empty content and the settings'
                // EmptyHeaderAreaContent in step.
                Binding emptyContentBinding = new Binding("EmptyHeaderAreaContent") { Mode = BindingMode.TwoWay, Source = settings };
                dropAreaControl.SetBinding(FieldsDropAreaControl.EmptyContentProperty, emptyContentBinding);

                // The style is copied only if set at this moment; later changes reach the control
                // through the PropertyChanged subscription below.
                if (settings.HeaderAreaStyle != null)
                {
                    dropAreaControl.Style = settings.HeaderAreaStyle;
                }

                settings.PropertyChanged += new PropertyChangedEventHandler(dropAreaControl.DropAreaSettings_PropertyChanged);
            }
        }

        /// <summary>
        /// Walks visual parents from an event source to the nearest cell control; returns null when
        /// none is found.
        /// </summary>
        private static PivotCellBaseControl GetCellFromSource(DependencyObject obj)
        {            
            while (obj != null && !(obj is PivotCellBaseControl))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }           
            return obj as PivotCellBaseControl;
        }

        /// <summary>
        /// Hit-tests the grid panel at a point in its own coordinates and walks up from the topmost
        /// hit visual to a cell control.
        /// </summary>
        private PivotCellBaseControl GetCellFromPoint(Point mousePoint)
        {
            HitTestResult result = VisualTreeHelper.HitTest(GridPanel, mousePoint);
            if (result != null)
            {
                DependencyObject obj = result.VisualHit;
                while (obj != null)
                {
                    PivotCellBaseControl cell = obj as PivotCellBaseControl;
                    if (cell != null)
                    {
                        return cell;
                    }
                    obj = VisualTreeHelper.GetParent(obj);
                }
            }
            return null;
        }

        /// <summary>
        /// Walks up from the hit visual to the first PivotScrollPanel that is not a
        /// PivotCellsPanel, so inner cell panels are passed over.
        /// </summary>
        private PivotScrollPanel GetScrollPaneFromPoint(Point mousePoint)
        {
            HitTestResult result = VisualTreeHelper.HitTest(GridPanel, mousePoint);
            if (result != null)
            {
                DependencyObject obj = result.VisualHit;

                while (obj != null && (!(obj is PivotScrollPanel) || obj is PivotCellsPanel))
                {
                    obj = VisualTreeHelper.GetParent(obj);
                }
                return obj as PivotScrollPanel;                
            }
            return null;
        }

        /// <summary>
        /// Same walk as GetScrollPaneFromPoint but starting from an element instead of a point.
        /// </summary>
        private static PivotScrollPanel GetScrollPanelFromSource(DependencyObject obj)
        {          
            while (obj != null && !(obj is PivotScrollPanel) || obj is PivotCellsPanel)
            {
                obj = VisualTreeHelper.GetParent(obj);
            }           
            return obj as PivotScrollPanel;
        }

        /// <summary>
        /// Rebuilds the whole layout: clears the active cell and every selection, then
        /// re-initializes the layout through the panel, or defers until the panel exists.
        /// </summary>
        private void ArrangeLayout()
        {            
            // Goes through SetActiveCell, so ActiveCellChanging and ActiveCellChanged fire if a
            // cell was active.
            this.ActiveCell = null;
            // Public Clear calls, so the grid's Selected...CollectionChanged events are not raised
            // for this reset.
            this.SelectionSettings.SelectedCells.Clear();
            this.SelectionSettings.SelectedRows.Clear();
            this.SelectionSettings.SelectedColumns.Clear();

            if (this.GridPanel != null)
            {
                // Cells are unregistered from the panel before InitializeLayout rebuilds rows and
                // columns from GridLayout.Result.
                this.GridPanel.UnregisterCells();
                this.GridPanel.InvalidateMeasure();
                this.GridLayout.InitializeLayout();
                // LayoutLoaded is raised only after an actual rebuild, not when the rebuild is
                // deferred.
                this.OnLayoutLoaded();
            }
            else
            {
                // OnApplyTemplate performs the rebuild once MainLayout is found.
                this._needToInitializeLayout = true;
            }
        }

        /// <summary>
        /// Raised for user scrollbar interaction; code paths that set Value directly re-measure the
        /// panel themselves or through selection.
        /// </summary>
        private void VerticalScrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._gridPanel != null)
            {
                this._gridPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Horizontal counterpart of VerticalScrollbar_Scroll.
        /// </summary>
        private void HorizontalScrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            if (this._gridPanel != null)
            {
                this._gridPanel.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Ends any press gesture: clears drag state, releases capture, stops auto-scrolling and
        /// raises a click only if the release is over the pressed cell.
        /// </summary>
        private void PivotGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            this._dragSelectType = PivotDragSelectType.None;
            // Releasing capture also runs OnLostMouseCapture when the grid held capture; the flags
            // are reset here too for the case where it did not.
            this.ReleaseMouseCapture();
            _isDragging = false;
            _isMouseCaptured = false;
            if (this._selectRowsCellsTimer != null)
            {
                this._selectRowsCellsTimer.Stop();
            }
            // A double-click press leaves _mouseDownCell null, so its release raises no single
            // click.
            if (this._mouseDownCell != null)
            {                
                PivotGridCellControlBase cell = GetCellFromSource(e.OriginalSource as DependencyObject);
                // Releasing over a different cell, or outside any cell, cancels the click.
                if (cell != null && cell.Cell == this._mouseDownCell)
                {
                    _mouseDownCell.OnCellClick();
                }
                this._mouseDownCell = null;
            }
        }

        /// <summary>
        /// Classifies each left press on a cell as single or double and prepares drag tracking;
        /// presses outside cells reset click and double-click tracking.
        /// </summary>
        private void PivotGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            bool isDoubleClick = false;
            long currTimestamp;
            PivotGridCellControlBase cell;
            PivotGridCellBase dataCell;

            DateTime now = DateTime.Now;
            currTimestamp = now.Ticks;

            //Get initial position in order to calculate moving of the cursor
            _initialDraggingPosition = e.GetPosition(this);

            cell = GetCellFromSource(e.OriginalSource as DependencyObject);
            if (cell != null && cell.Cell != null)
            {
                // Double-click: same cell as the last single press and within 0.4 s (4,000,000
                // ticks). Example: presses at t and t+0.3 s on one cell form a double-click; at
                // t+0.5 s they do not.
                if (currTimestamp - _doubleClickTimeStamp <= 0.4 * TimeSpan.TicksPerSecond &&
                     cell.Cell == this._doubleClickCell)
                {
                    isDoubleClick = true;
                }
                // Updated on every press on a cell, so the window is always measured from the
                // previous press.
                _doubleClickTimeStamp = DateTime.Now.Ticks;
                dataCell = cell.Cell;
                if (isDoubleClick)
                {
                    if (dataCell != null)
                    {
                        cell.Cell.OnCellDoubleClick();
                    }
                    // Clearing both fields makes a third quick press a new single press.
                    this._doubleClickCell = null;
                    this._mouseDownCell = null;
                }
                else
                {
                    if (dataCell != null && !this.IsColumnResizing)
                    {
                        // The cell decides whether this press may start a drag selection; capture
                        // is requested only if it returned a drag kind.
                        this._dragSelectType = cell.Cell.OnCellMouseDown(e);
                        if (this._dragSelectType != PivotDragSelectType.None)
                            _isMouseCaptured = this.CaptureMouse();
                        // Remembered for the click on release and as the first half of a possible
                        // double-click.
                        this._mouseDownCell = cell.Cell;
                        this._doubleClickCell = cell.Cell;
                    }
                    else if (dataCell != null && this.IsColumnResizing)
                    {
                        // While resizing, only double-click tracking is updated; no drag or click
                        // is prepared.
                        this._doubleClickCell = cell.Cell;
                    }
                }
            }
            else
            {
                // A press outside any cell forgets both cells; the timestamp is not updated.
                this._doubleClickCell = null;
                this._mouseDownCell = null;
            }
        }

        private void PivotGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Subscribed with handledEventsToo, so already handled keys must be skipped
            // explicitly.
            if (e.Handled)
                return;

            if (this.ActiveCell != null)
            {
                // The active cell gets the first chance at the key; only unhandled PageUp and
                // PageDown are processed below.
                e.Handled = this.ActiveCell.HandleKeyDown(e.Key, 0);
            }

            if (!e.Handled)
            {
                switch (e.Key)
                {
                    // Key.Prior is PageUp: moves the active cell up by one page less one row,
                    // keeping the same cell position.
                    case Key.Prior:
                        if (this.GridLayout != null && this.GridLayout.VisibleRowsCount > 0)
                        {
                            // With no active cell, the first visible column and first visible row
                            // serve as the starting point.
                            int cellPosition = this.ActiveCell != null ? ((PivotDataRow)this.ActiveCell.Row).Cells.IndexOf(this.ActiveCell as PivotCell) : this.GridLayout.VisibleColumnStartIndex;
                            int rowPosition = this.ActiveCell != null ? DataRows.IndexOf((PivotDataRow)this.ActiveCell.Row) : this.GridLayout.VisibleRowStartIndex;
                            // Moves up by VisibleRowsCount-1 rows, clamped to 0. Example: row 20
                            // with 10 visible rows gives row 11.
                            int newIndex = rowPosition - this.GridLayout.VisibleRowsCount + 1;
                            if (newIndex < 0)
                                newIndex = 0;
                            PivotDataRow row = this.DataRows[newIndex];
                            if (row != null && row.Cells.Count > 0)
                            {                                
                                // Keyboard action with selection allowed, so the selection
                                // follows; Top alignment shows the new row at the top.
                                this.SetActiveCell(row.Cells[cellPosition], PivotCellAlignment.Top, PivotInvokeAction.Keyboard, true, true, true);
                            }
                        }
                        break;
                    // Key.Next is PageDown: moves down by one page less one row.
                    case Key.Next:
                        if (this.GridLayout != null && this.GridLayout.VisibleRowsCount > 0)
                        {
                            int cellPosition = this.ActiveCell != null ? ((PivotDataRow)this.ActiveCell.Row).Cells.IndexOf(this.ActiveCell as PivotCell) : this.GridLayout.VisibleColumnStartIndex;
                            int rowPosition = this.ActiveCell != null ? DataRows.IndexOf((PivotDataRow)this.ActiveCell.Row) : this.GridLayout.VisibleRowStartIndex;
                            // Example: row 5 with 10 visible rows gives 14; with 12 rows it is
                            // clamped to 11.
                            int newIndex = rowPosition + this.GridLayout.VisibleRowsCount - 1;
                            if (newIndex >= this.DataRows.Count)
                                newIndex = this.DataRows.Count - 1;
                            PivotDataRow row = this.DataRows[newIndex];
                            if (row != null && row.Cells.Count > 0)
                            {
                                // Bottom alignment keeps the new row at the bottom of the view.
                                this.SetActiveCell(row.Cells[cellPosition], PivotCellAlignment.Bottom, PivotInvokeAction.Keyboard, true, true, true);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Each tick scrolls one unit toward the pointer when it is outside the target panel and
        /// selects the cell nearest the pointer inside the panel.
        /// </summary>
        private void SelectRowsCellsTimer_Tick(object sender, System.EventArgs e)
        {
            Rect rect = Rect.Empty;
            Panel panel;

            // The target panel matches the drag kind: column headers, row headers or data rows.
            switch (this._dragSelectType)
            {
                case PivotDragSelectType.Column:
                    panel = this.GridPanel.ColumnsHeaderPanel;
                    break;
                case PivotDragSelectType.Row:
                    panel = this.GridPanel.RowsHeaderPanel;
                    break;
                case PivotDragSelectType.Cell:
                    panel = this.GridPanel.DataRowsPanel;
                    break;
                default:
                    return;
            }
            try
            {
                // Computes the panel's visible rectangle in root coordinates: the layout clip
                // bounds if clipped, otherwise the layout slot, moved to the panel's origin in the
                // root.
                GeneralTransform transform = panel.TransformToVisual(PlatformProxy.GetRootVisual(panel));
                Point locationInRootVisual = transform.Transform(new Point(0, 0));
                Geometry clip = LayoutInformation.GetLayoutClip(panel);
                rect = clip == null ? LayoutInformation.GetLayoutSlot(panel) : clip.Bounds;
                rect.X = locationInRootVisual.X;
                rect.Y = locationInRootVisual.Y;
            }
            catch (System.ArgumentException)
            {
                //Ignore this exception since that is the side effect for transformation ouside root visual.
            }    

            // An empty rectangle, including the exception case above, stops auto-scrolling.
            if (rect.IsEmpty)
            {
                this._selectRowsCellsTimer.Stop();
                return;
            }

            var top = rect.Y;
            var bottom = rect.Bottom;
            var left = rect.X;
            var right = rect.Right;

            // The pointer is clamped into the rectangle so the hit test below always lands inside
            // the panel. Example: top 100, bottom 400, pointer y 450 gives y 399.
            var y = this._mousePosition.Y;
            if (y < top)
            {
                y = top;
            }
            else if (y >= bottom)
            {
                y = bottom - 1;
            }

            var x = this._mousePosition.X;
            if (x < left)
            {
                x = left;
            }
            else if (x >= right)
            {
                x = right - 1;
            }

            //Scroll Panels horozontally (Columns, Data Rows) if Drag Select Type is Cell or Column and mouse is
            //outside of the rectangle defined by rect variable
            if (this._dragSelectType == PivotDragSelectType.Cell || this._dragSelectType == PivotDragSelectType.Column)
            {
                if (_horizontalScrollbar != null)
                {
                    if (_mousePosition.X < left)
                    {
                        // Steps by one unit per tick, not by SmallChange; the unclamped pointer
                        // position decides the direction.
                        _horizontalScrollbar.Value = _horizontalScrollbar.Value - 1;
                    }
                    else if (_mousePosition.X > right)
                    {
                        _horizontalScrollbar.Value = _horizontalScrollbar.Value + 1;
                    }
                }
            }

            if (this._verticalScrollbar != null)
            {
                if (_mousePosition.Y < top)
                {
                    _verticalScrollbar.Value = _verticalScrollbar.Value - 1;
                }
                else if (_mousePosition.Y > bottom)
                {
                    _verticalScrollbar.Value = _verticalScrollbar.Value + 1;
                }
            }

            PivotGridCellControlBase dataCellControl = null;
            Point translatedPoint = new Point(x, y);

            // Converts the clamped root point into panel coordinates for the hit test.
            translatedPoint = PlatformProxy.GetRootVisual(panel).TranslatePoint(translatedPoint, panel);

            // Walks up from the hit visual to the first cell control; none means nothing is
            // selected this tick.
            HitTestResult result = VisualTreeHelper.HitTest(panel, translatedPoint);
            if (result != null)
            {
                DependencyObject obj = result.VisualHit;
                while (obj != null)
                {
                    dataCellControl = obj as PivotCellBaseControl;
                    if (dataCellControl != null)
                    {
                        break;
                    }
                    obj = VisualTreeHelper.GetParent(obj);
                }
            }

            if (dataCellControl != null && dataCellControl.Cell != null)
            {
                if (this._dragSelectType == PivotDragSelectType.Cell)
                {
                    // MouseMove is treated as Shift by the selection methods, so each tick extends
                    // the range from the anchor to the cell under the clamped pointer.
                    this.SelectCell(dataCellControl.Cell as PivotCell, PivotInvokeAction.MouseMove);
                }
                else if (this._dragSelectType == PivotDragSelectType.Row)
                {
                    // Row drags select the row of the cell under the pointer with a span of one.
                    this.SelectRow((dataCellControl.Cell as PivotCellBase).Row as PivotDataRow, PivotInvokeAction.MouseMove, 1);
                }
                else
                {
                    // Column drags select the column of the header cell under the pointer with a
                    // span of one.
                    this.SelectColumn((dataCellControl.Cell as PivotCellBase).Column as PivotDataColumn, PivotInvokeAction.MouseMove, 1);
                }
            }
            
        }
        
        /// <summary>
        /// Builds a Shift range of rows from the anchor to the clicked span, skipping rows that
        /// disallow selection; works like the Shift branch of SelectColumn.
        /// </summary>
        private void SelectShiftRows(PivotSelectedRowsCollection selectedRows, PivotDataRow row, int span)
        {
            // Anchor is PivotItem if set, otherwise the most recently added row; selectedRows is
            // non-empty here.
            PivotDataRow lastSelectedItem = selectedRows.PivotItem ?? selectedRows[selectedRows.Count - 1];
            int startRowPosition = this.DataRows.IndexOf(lastSelectedItem);
            int targetRowPosition = this.DataRows.IndexOf(row);
            // The previous Shift extension is removed, and the start moves to the farthest removed
            // row on the side away from the target.
            if (selectedRows.PivotItem != null)
            {
                int countOfShiftSelectedItems = selectedRows.ShiftSelectedItems.Count;
                for(int i = countOfShiftSelectedItems- 1; i >= 0; i--)
                {
                    PivotDataRow item = selectedRows.ShiftSelectedItems[i];                    
                    int p = selectedRows.IndexOf(item);
                    selectedRows.InternalRemoveItemSilently(p);
                    if (targetRowPosition > startRowPosition)
                    {
                        if (item.Index < startRowPosition)
                        {
                            startRowPosition = item.Index;
                        }
                    }
                    else if (targetRowPosition < startRowPosition)
                    {
                        if (item.Index > startRowPosition)
                        {
                            startRowPosition = item.Index;
                        }
                    }
                }
            }
            // Downward range: the end grows by span-1. Example: start 3, target 7, span 2 select
            // rows 3..8.
            if (startRowPosition < targetRowPosition)
            {
                targetRowPosition = targetRowPosition + span - 1;
                for (int i = startRowPosition; i <= targetRowPosition; i++)
                {
                    PivotDataRow row2 = this.DataRows[i];
                    if (row2 != null && row2.AllowSelection)
                    {
                        selectedRows.SelectItem(row2, true);
                    }
                }
            }
            else
            {
                // Clicking the anchor itself starts from the end of its span. Example: start and
                // target 4, span 2, 6 rows select 5 then 4.
                if (startRowPosition == targetRowPosition && startRowPosition + span <= this.DataRows.Count)
                {
                    startRowPosition = startRowPosition + span- 1;
                }
                for (int i = startRowPosition; i >= targetRowPosition; i--)
                {
                    PivotDataRow row2 = this.DataRows[i];
                    if (row2 != null && row2.AllowSelection)
                    {
                        selectedRows.SelectItem(row2, true);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the row and the span-1 rows after it by index in GridLayout.Rows. Example: index
        /// 0, span 3 select rows 0, 1 and 2.
        /// </summary>
        private void SelectRangeRow(PivotDataRow row, int span, ref PivotSelectedRowsCollection selectedRows, bool shiftKey)
        {
            // If we are doing a multi-span row select then multi-select the rows
            // since otherwise one of the selected rows will get unselected.
            bool multiSelect = span > 1 || shiftKey;

            int startPosition = this.GridLayout.Rows.IndexOf(row);
            int endPosition = startPosition + span;
            startPosition++;
            selectedRows.SelectItem(row, multiSelect);
            for (; startPosition < endPosition; startPosition++)
            {
                PivotDataRow rowToSelect = this.GridLayout.Rows[startPosition];
                selectedRows.SelectItem(rowToSelect, multiSelect);
            }
        }

        /// <summary>
        /// Runs once, on the first layout pass; after it, DataSourceChanged loads the schema right
        /// away.
        /// </summary>
        private void XamPivotGrid_LayoutUpdated(object sender, System.EventArgs e)
        {
            // remove the event handler after the first layout pass
            this.LayoutUpdated -= new System.EventHandler(this.XamPivotGrid_LayoutUpdated);

            this._layoutUpdated = true;

            // If DataSource was set before the first layout, its schema load starts here.
            if (this.DataSource != null)
            {
                this.DataSource.LoadSchemaAsync();
            }
        }

        #endregion // Private Methods
        
        #region Events

        #region ActiveCellChanging
        /// <summary>
        /// Occurs before the <see cref="ActiveCell"/> is set. This event is cancelable.
        /// </summary>
        /// <seealso cref="ActiveCell"/>
        /// <seealso cref="ActiveCellChanged"/>        
        public event System.EventHandler<PivotActiveCellChangingEventArgs> ActiveCellChanging;

        /// <summary>
        /// Raises the <see cref="ActiveCellChanging"/> event.
        /// </summary>        
        /// <param name="e">Use the  <see cref="PivotActiveCellChangingEventArgs"/> to cancel the ActiveCellChanging</param>
        /// <seealso cref="ActiveCellChanging"/>
        protected internal virtual void OnActiveCellChanging(PivotActiveCellChangingEventArgs e)
        {
            // Called from SetActiveCell; handlers may set Cancel on the shared args, which the
            // caller reads afterwards.
            if (this.ActiveCellChanging != null)
            {
                this.ActiveCellChanging(this, e);
            }
        }        
        #endregion //ActiveCellChanging

        #region ActiveCellChanged
        /// <summary>
        /// Occurs after the <see cref="ActiveCell"/> has changed.
        /// </summary>
        /// <seealso cref="ActiveCell"/>
        /// <seealso cref="ActiveCellChanging"/>
        public event System.EventHandler<EventArgs> ActiveCellChanged;

        /// <summary>
        /// Raises the <see cref="ActiveCellChanged"/> event.
        /// </summary>        
        protected internal virtual void OnActiveCellChanged()
        {
            // Raised with empty args; handlers read the grid's ActiveCell for the new value.
            if (this.ActiveCellChanged != null)
            {                
                this.ActiveCellChanged(this, EventArgs.Empty);
            }
        }        
        #endregion //ActiveCellChanged

        #region AxisExpansionChanging
        /// <summary>
        /// Occurs <b>before</b> the axis is expanded/collapse. This event is cancelable.
        /// </summary>
        /// <seealso cref="AxisExpansionChanged"/>        
        public event System.EventHandler<PivotCancellableAxisEventArgs> AxisExpansionChanging;

        /// <summary>
        /// Raises the <see cref="AxisExpansionChanging"/> event.
        /// </summary>
        /// <param name="cell">The HeaderCell which was expanded/collapsed</param>
        protected internal virtual bool OnAxisExpansionChanging(PivotHeaderCell cell)
        {
            // Returns the handler's Cancel; false when nobody listens, so expansion proceeds.
            if (this.AxisExpansionChanging != null)
            {
                PivotCancellableAxisEventArgs e = new PivotCancellableAxisEventArgs { HeaderCell = cell };
                this.AxisExpansionChanging(this, e);
                return e.Cancel;

            }
            return false;
        }        
        #endregion //AxisExpansionChanging

        #region AxisExpansionChanged
        /// <summary>
        /// Occurs <b>after</b> the axis was expanded/collapse.
        /// </summary>
        /// <seealso cref="AxisExpansionChanging"/>
        public event System.EventHandler<PivotAxisExpansionChangedEventArgs> AxisExpansionChanged;

        /// <summary>
        /// Raises the <see cref="AxisExpansionChanged"/> event.
        /// </summary>        
        /// <param name="cell">The HeaderCell which was expanded/collapsed</param>
        /// <seealso cref="AxisExpansionChanged"/>
        protected internal virtual void OnAxisExpansionChanged(PivotHeaderCell cell)
        {
            // Raised after expansion with the header cell that changed.
            if (this.AxisExpansionChanged != null)
            {
                PivotAxisExpansionChangedEventArgs e = new PivotAxisExpansionChangedEventArgs
                {
                    HeaderCell = cell
                };
                this.AxisExpansionChanged(this, e);
            }
        }        
        #endregion //AxisExpansionChanged

        #region CellControlAttach

        /// <summary>
        /// Occurs when the control gets attached to the data cell.
        /// </summary>
        public event System.EventHandler<PivotCellControlAttachedEventArgs> CellControlAttached;

        /// <summary>
        /// Raises the <see cref="CellControlAttached"/> event.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> to which the control was attached.</param>
        protected internal virtual bool OnCellControlAttached(PivotCell cell)
        {
            // Returns the handler's IsDirty flag; false when nobody listens.
            if (this.CellControlAttached != null)
            {
                PivotCellControlAttachedEventArgs e = new PivotCellControlAttachedEventArgs() { Cell = cell };
                this.CellControlAttached(this, e);
                return e.IsDirty;
            }
            return false;
        }
        #endregion //CellControlAttach

        #region CellClicked

        /// <summary>
        /// Occurs when the user clicks on the <see cref="PivotCell"/>.
        /// </summary>
        public event System.EventHandler<PivotCellClickedEventArgs> CellClicked;

        /// <summary>
        /// Raises the <see cref="CellClicked"/> event.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> which was clicked.</param>
        protected internal virtual void OnCellClicked(PivotCell cell)
        {
            // Raised by cell logic after a click; the grid's button-up handler only asks the cell
            // to process the click.
            if (this.CellClicked != null)
            {
                PivotCellClickedEventArgs e = new PivotCellClickedEventArgs { Cell = cell };
                this.CellClicked(this, e);
            }
        }
        #endregion //CellClicked

        #region CellDoubleClicked

        /// <summary>
        /// Occurs when the user double-clicks on the <see cref="PivotCell"/>.
        /// </summary>
        public event System.EventHandler<PivotCellClickedEventArgs> CellDoubleClicked;
        
        /// <summary>
        /// Raises the <see cref="CellDoubleClicked"/> event.
        /// </summary>
        /// <param name="cell">The <see cref="PivotCell"/> which was double-clicked.</param>
        protected internal virtual void OnCellDoubleClicked(PivotCell cell)
        {
            // Raised by cell logic for a double-click detected in PivotGrid_MouseLeftButtonDown.
            if (this.CellDoubleClicked != null)
            {
                PivotCellClickedEventArgs e = new PivotCellClickedEventArgs { Cell = cell };
                this.CellDoubleClicked(this, e);
            }
        }
        #endregion //CellDoubleClicked

        #region ColumnSorting

        /// <summary>
        /// Occurs before the column is sorted. This event is cancelable.
        /// </summary>
        public event EventHandler<PivotSortingCancellableEventArgs> ColumnSorting;

        /// <summary>
        /// Raises the <see cref="ColumnSorting"/> event
        /// </summary>
        /// <param name="sortedColumn">The column sorted</param>
        /// <param name="sortDirection">The sort direction</param>
        /// <returns>True if the sort operation was cancelled</returns>
        protected internal virtual bool OnColumnSorting(PivotDataColumn sortedColumn, PivotSortDirection sortDirection)
        {
            // The previous direction comes from the column's IsSorted; returns true if a handler
            // cancelled, false with no handlers.
            if (this.ColumnSorting != null)
            {
                PivotSortingCancellableEventArgs e = new PivotSortingCancellableEventArgs() { Column = sortedColumn, NewSortDirection = sortDirection, PreviousSortDirection = sortedColumn.IsSorted };
                this.ColumnSorting(this, e);
                return e.Cancel;                
            }
            return false;
        }
        #endregion //ColumnSorting

        #region ColumnSorted

        /// <summary>
        /// Occurs when the column is sorted.
        /// </summary>
        public event EventHandler<PivotSortedColumnEventArgs> ColumnSorted;

        /// <summary>
        /// Raises the <see cref="ColumnSorted"/> event
        /// </summary>
        /// <param name="sortedColumn">The sorted column</param>
        /// <param name="sortDirection">The column's old sort direction</param>
        protected internal virtual void OnColumnSorted(PivotDataColumn sortedColumn, PivotSortDirection sortDirection)
        {
            // The direction passed in is reported as the previous sort direction.
            if (this.ColumnSorted != null)
            {
                PivotSortedColumnEventArgs e = new PivotSortedColumnEventArgs() { Column = sortedColumn, PreviousSortDirection = sortDirection };
                this.ColumnSorted(this, e);
            }
        }
        #endregion //ColumnSorted

        #region ColumnResizing

        /// <summary>
        /// Occurs when resizing column of the pivot grid.
        /// </summary>
        public event EventHandler<PivotCancellableColumnResizingEventArgs> ColumnResizing;

        /// <summary>
        /// Raises the <see cref="ColumnResizing"/> event.
        /// </summary>
        /// <param name="columns">Resizing columns</param>
        /// <param name="newWidth">The new width of the columns</param>
        /// <returns>True if the column resize operation was cancelled</returns>
        protected internal virtual bool OnColumnResizing(Collection<PivotColumnBase> columns, double newWidth)
        {
            // Returns the handler's Cancel; false with no handlers.
            if (this.ColumnResizing != null)
            {
                PivotCancellableColumnResizingEventArgs e = new PivotCancellableColumnResizingEventArgs() { Columns = columns, Width = newWidth };
                this.ColumnResizing(this, e);
                return e.Cancel;
            }
            return false;
        }

        #endregion //ColumnResizing

        #region ColumnResized

        /// <summary>
        /// Occurs when the columns are resized.
        /// </summary>
        public event EventHandler<PivotColumnResizedEventArgs> ColumnResized;

        /// <summary>
        /// Raises the <see cref="ColumnResized"/> event.
        /// </summary>
        /// <param name="columns">Resized columns</param>
        protected internal virtual void OnColumnResized(Collection<PivotColumnBase> columns)
        {
            if (this.ColumnResized != null)
            {
                // Copies the columns into a new list and wraps it read-only, so handlers get a
                // snapshot unaffected by later changes to the caller's collection.
                List<PivotColumnBase> columnCopies = new List<PivotColumnBase>(columns);
                PivotColumnResizedEventArgs e = new PivotColumnResizedEventArgs() { Columns = new ReadOnlyCollection<PivotColumnBase>(columnCopies) };
                this.ColumnResized(this, e);
            }
        }

        #endregion //ColumnResized

        #region LayoutLoaded

        /// <summary>
        /// Occurs when the layout was loaded in the pivot grid.
        /// </summary>
        public event EventHandler<EventArgs> LayoutLoaded;

        /// <summary>
        /// Raises the <see cref="LayoutLoaded"/> event.
        /// </summary>
        protected internal virtual void OnLayoutLoaded()
        {
            // Raised after each completed ArrangeLayout rebuild.
            if (this.LayoutLoaded != null)
            {
                this.LayoutLoaded(this, new EventArgs());
            }
        }

        #endregion //LayoutLoaded       

        #endregion //Events

        #region IDisposable Members
        
        /// <summary>
        /// Disposes the control.
        /// </summary>
        /// <param name="disposing">Indicates whether protected method is called by Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the selection settings are disposed, and the disposing flag is not consulted.
            if (_selectionSettings != null)
                _selectionSettings.Dispose();
        }

        /// <summary>
        /// Disposes the control.
        /// </summary>        
        public void Dispose()
        {
            // Finalization is suppressed after cleanup.
            this.Dispose(true);

            // This is supposed to be called after the cleanup of the managed object is done.
            System.GC.SuppressFinalize(this);
        }
        #endregion //IDisposable Members

        #region IScrollInfoProvider Members

        System.Windows.Controls.Primitives.ScrollBar IPivotScrollInfo.VerticalScrollBar
        {
            // Goes through the virtual property so subclass overrides are what the scroll-info
            // consumer sees.
            get { return this.VerticalScrollBar; }
        }

        System.Windows.Controls.Primitives.ScrollBar IPivotScrollInfo.HorizontalScrollBar
        {
            // Same as the vertical bar: resolved through the virtual HorizontalScrollBar.
            get { return this.HorizontalScrollBar; }
        }
        #endregion //IScrollInfoProvider Members

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs whenever a property changes on the grid.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="name">The name of the property that was changed.</param>
        protected virtual void OnPropertyChanged( string name )
        {
            // Also used to forward RowsAreaSettings property names and the names of the style
            // properties.
            if ( this.PropertyChanged != null )
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs( name );
                this.PropertyChanged( this, e );
            }
        }
        #endregion //INotifyPropertyChanged Members

        #region ICommandSourceProvider Members

        /// <summary>
        /// Gets the parameter passed by the command.
        /// </summary>
        /// <param name="source">Command source.</param>
        /// <returns>Parameter passed by the command.</returns>
        protected virtual object GetParameter(CommandSource source)
        {
            // The same six command types as SupportsCommand receive the current DataSource as
            // their parameter; anything else gets null.
            if (source.Command is NeedChangeSourceCommand ||
                source.Command is RefreshGridCommand ||
                source.Command is LoadCubesCommand ||
                source.Command is PivotGridCommand ||
                source.Command is PivotChangedCommand || source.Command is RefreshGridImmediatelyCommand)
                return this.DataSource;
            return null;
        }

        /// <summary>
        /// Tests whether the command is supported by the pivot grid.
        /// </summary>
        /// <param name="command">Command to test.</param>
        /// <returns>True if command is supported.</returns>
        protected virtual bool SupportsCommand(ICommand command)
        {
            // Must stay in step with GetParameter, which hands DataSource to exactly these command
            // types.
            return command is NeedChangeSourceCommand ||
                command is RefreshGridCommand ||
                command is LoadCubesCommand ||
                command is PivotGridCommand ||
                command is PivotChangedCommand || command is RefreshGridImmediatelyCommand;
        }

        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            // The explicit interface members route to the protected virtuals so subclasses can add
            // or remove commands.
            return this.SupportsCommand(command);
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            // Routes to the virtual GetParameter so an override decides the command's parameter.
            return this.GetParameter(source);
        }

        #endregion //ICommandSourceProvider Members
    }
}
