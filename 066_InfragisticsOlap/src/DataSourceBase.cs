/*
 * OLAP view model that holds the Filters, Columns, Rows and Measures areas, loads cubes and cube
 * metadata through an IDataProvider, and runs queries on a BackgroundWorker to publish an IResult.
 * Setting Cube requests whatever metadata the cube lacks; the load completions call
 * CreateMetadataTree, which builds Metadata only once measures, measure groups and dimensions are
 * present, then applies initial area values and runs the first refresh after a cube change. Area
 * changes reach RefreshGrid unless DeferredLayoutUpdate is on or _skipRefreshGrid is set during a
 * batch edit. Derived classes build each query in InitializeQuery and BuildDataInternal, one
 * worker at a time. PivotGrid and ApplySorting rearrange the current Result in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Infragistics.Olap.Data;
using Markup = System.Windows.Markup;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Collections.Specialized;

namespace Infragistics.Olap
{
    /// <summary>
    /// Base class for OLAP providers. It is responsible for building of the OLAP requests and storing the results. 
    /// It maintains the the data used for UI presentation.
    /// </summary>
    [Markup.ContentProperty("ConnectionSettings")]
    public abstract class DataSourceBase : IOlapViewModel, INotifyPropertyChanged, ISortableOlapDatasource
    {
        #region Member Variables

        /// <summary>
        /// The constructor passes this one group instance to Filters, Columns and Rows, so those
        /// three areas are registered in a single UniqueItemsCollectionsGroup, while Measures is
        /// registered alone in _measuresUniqueGroup.
        /// </summary>
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _filtersUniqueGroup = new UniqueItemsCollectionsGroup<AreaItemsCollection>();
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _measuresUniqueGroup = new UniqueItemsCollectionsGroup<AreaItemsCollection>();

        /// <summary>
        /// The four area collections are created once and never replaced; their public setters only
        /// copy InitialValue, so the CollectionChanged subscriptions made in the constructor stay
        /// attached for the object's lifetime.
        /// </summary>
        private readonly AreaItemsCollection _filters;
        private readonly AreaItemsCollection _columns;
        private readonly AreaItemsCollection _rows;
        private readonly AreaItemsCollection _measures;
        /// <summary>
        /// Cleared and rebuilt by CreateMetadataTree; when filled, index 0 is the cube item and
        /// every measure and dimension node hangs beneath it.
        /// </summary>
        private readonly ObservableCollection<HierarchicalItem> _metadata = new ObservableCollection<HierarchicalItem>();

        /// <summary>
        /// Replaced as a whole in OnCubesLoaded; the Cube setter checks membership against it and
        /// resolves cube names through its indexer.
        /// </summary>
        private OlapElementCollection<ICube> _cubes;
        private OlapElementCollection<IMeasureGroup> _measureGroups;
        /// <summary>
        /// Written only by the Cube setter, and only after _cubesLoaded is true; RefreshGrid does
        /// nothing while it is null.
        /// </summary>
        private ICube _cube;
        private IMeasureGroup _measureGroup;

        private IDataProvider _dataProvider;

        private bool _processing;
        /// <summary>
        /// Non-null exactly while a query worker is running; RunWorkerCompleted sets it back to
        /// null, and BuildDataAsync uses that to decide between starting a worker and queueing a
        /// restart.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Set when a build is requested while a worker is still running; RunWorkerCompleted clears
        /// it and starts one fresh worker, so several requests made during one run collapse into a
        /// single restart.
        /// </summary>
        private bool _workerDelayedStart;
        private bool _parentInFront;

        private bool _deferredLayoutUpdate;
        /// <summary>
        /// Guard that makes RefreshGrid a no-op. It starts true, the DataProvider setter sets it to
        /// whether the provider is null, and PivotGrid, ClearAreaItemsCollections, Initialize and
        /// UpdateMeasureListMember raise it around batch edits of the areas.
        /// </summary>
        private bool _skipRefreshGrid;
        /// <summary>
        /// True only while CreateMeasuresFromMeasureList is adding measures, so
        /// UpdateMeasureListMember does not add or update the measure list in response to those
        /// additions.
        /// </summary>
        private bool _isCreatingMeasures;
        /// <summary>
        /// Set once Initialize has applied the markup initial values; LoadSchemaAsync resets it so
        /// a new schema gets the initial cube, measure group and area values applied again.
        /// </summary>
        private bool _isInitialized;
        private bool _changesSuppresed;
        /// <summary>
        /// Records a LoadSchemaAsync call made while a query was running; RunWorkerCompleted calls
        /// LoadSchemaAsync again when it sees this flag.
        /// </summary>
        private bool _loadSchemaPending;
        /// <summary>
        /// Set by OnCubeChanged and cleared by CreateMetadataTree, which issues exactly one
        /// RefreshGrid after the metadata tree for the new cube is complete.
        /// </summary>
        private bool _cubeChanged;
        /// <summary>
        /// CreateMetadataTree waits until the measures, dimensions and measure groups flags are all
        /// true, and additionally the measure group dimensions flag when a specific measure group
        /// is selected.
        /// </summary>
        private bool _dimensionsLoaded, _measuresLoaded, _measureGroupDimensionsLoaded, _measureGroupsLoaded;

        /// <summary>
        /// Hold a StringCube or StringMeasureGroup assigned before the real objects were loaded;
        /// their Name is looked up in Cubes or MeasureGroups once those collections arrive and
        /// before initialization finishes.
        /// </summary>
        private ICube _initialCubeValue;
        private IMeasureGroup _initialMeasureGroupValue;

        /// <summary>
        /// False until OnCubesLoaded publishes Cubes; while false the Cube setter drops every value
        /// that is not a StringCube.
        /// </summary>
        private bool _cubesLoaded;
        /// <summary>
        /// Created lazily by SortDescriptors; ApplySorting reads this field directly after Sort has
        /// populated it through the property.
        /// </summary>
        private SortDescriptionCollection _sortDescriptors;

        #region Event Handlers

        /// <summary>
        /// Backing delegates for the public events; the private DataProvider...Completed handlers
        /// invoke them after the matching protected On...Loaded hook has run.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        private EventHandler<LoadCubesCompletedEventArgs> _loadCubesCompleted;
        private EventHandler<AsyncCompletedEventArgs> _loadMeasuresCompleted;
        private EventHandler<AsyncCompletedEventArgs> _loadMeasureGroupsCompleted;
        private EventHandler<AsyncCompletedEventArgs> _loadDimensionsCompleted;
        private EventHandler<AsyncCompletedEventArgs> _loadMembersCompleted;
        private EventHandler<ResultChangedEventArgs> _resultChanged;

        #endregion

        /// <summary>
        /// Value of ResultPropertyName
        /// </summary>
        public const string ResultPropertyName = "Result";

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Protected constructor, since this is an abstract class.
        /// </summary>
        protected DataSourceBase()
        {
            // No provider exists yet, so refreshes stay disabled until the DataProvider setter
            // receives a non-null provider.
            _skipRefreshGrid = true;
            // Filters, Columns and Rows share _filtersUniqueGroup; Measures uses its own group.
            _filters = new AreaItemsCollection(_filtersUniqueGroup);
            _columns = new AreaItemsCollection(_filtersUniqueGroup);
            _rows = new AreaItemsCollection(_filtersUniqueGroup);
            _measures = new AreaItemsCollection(_measuresUniqueGroup);
            // Subscriptions are made after all four collections exist so the handlers can read
            // every area.
            Columns.CollectionChanged += OnColumnsChanged;
            Rows.CollectionChanged += OnRowsChanged;
            Filters.CollectionChanged += OnFiltersChanged;
            Measures.CollectionChanged += OnMeasuresCollectionChanged;
        }

        /// <summary>
        /// Constructor that takes a data provider as agument.
        /// </summary>
        /// <param name="provider">The data provider.</param>
        protected DataSourceBase(IDataProvider provider)
            : this()
        {
            // Goes through the DataProvider setter, which enables refreshes for a non-null
            // provider and marks the schema dirty.
            DataProvider = provider;
        }
        #endregion Constructor

        #region Event Handling

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Occurs when the request for the retrieval of cubes completes.
        /// </summary>
        /// <remarks>
        /// Use this event to handle the results of a call to LoadCubesAsync.
        /// </remarks>
        public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted
        {
            // Besides cube loading, DataProviderLoadSchemaCompleted also raises this event when
            // schema loading fails, carrying that error.
            add { _loadCubesCompleted += value; }
            remove { _loadCubesCompleted -= value; }
        }

        /// <summary>
        /// Occurs when the request for the retrieval of measures completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted
        {
            add { _loadMeasuresCompleted += value; }
            remove { _loadMeasuresCompleted -= value; }
        }

        /// <summary>
        /// Occurs when the request for the retrieval of measure groups completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted
        {
            add { _loadMeasureGroupsCompleted += value; }
            remove { _loadMeasureGroupsCompleted -= value; }
        }

        /// <summary>
        /// Occurs when the request for the retrieval of dimensions completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted
        {
            add { _loadDimensionsCompleted += value; }
            remove { _loadDimensionsCompleted -= value; }
        }

        /// <summary>
        /// Occurs when the request for the retrieval of members completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted
        {
            // Unlike the other load events, this one is raised with the data provider as sender
            // rather than this data source.
            add { _loadMembersCompleted += value; }
            remove { _loadMembersCompleted -= value; }
        }

        /// <summary>
        /// Occurs when the execution of an OLAP request completes.
        /// </summary>
        public event EventHandler<ResultChangedEventArgs> ResultChanged
        {
            // Raised by RunWorkerCompleted after a worker that was not cancelled, by PivotGrid and
            // by ApplySorting.
            add { _resultChanged += value; }
            remove { _resultChanged -= value; }
        }
        #endregion Event Handling

        #region Properties

        /// <summary>
        /// Gets the Columns Metadata, including Measures
        /// </summary>
        public ObservableCollection<IAxisNode> ColumnsAxisTreeView { get { return _columnsAxisTreeView; } }

        /// <summary>
        /// Gets or sets the suppressed data changed flag.
        /// </summary>
        /// <value>A value indicating whether data changed notifications should be suppressed.</value>
        /// <remarks>
        /// Suppress data changed notifications when batch updates should be performed.
        /// </remarks>
        public bool ChangesSuppressed
        {
            get { return _changesSuppresed; }
            set
            {
                // Assigning the current value again has no effect.
                if (_changesSuppresed != value)
                {
                    _changesSuppresed = value;
                    // The Cube setter ignores writes while changes are suppressed, so turning
                    // suppression off before initialization retries resolving the initial cube by
                    // name against Cubes, provided Cubes has already been loaded.
                    if (!_changesSuppresed && !_isInitialized && _initialCubeValue != null)
                    {
                        if (Cubes != null)
                            Cube = Cubes[_initialCubeValue.Name];
                    }
                }
            }
        }

        /// <summary>
        /// Gets the collection of cubes exposed by the DataSource.
        /// </summary>
        public OlapElementCollection<ICube> Cubes
        {
            get { return _cubes; }
            private set
            {
                // Replacing the collection with the same reference raises no PropertyChanged.
                if (!object.ReferenceEquals(_cubes, value))
                {
                    _cubes = value;
                    OnPropertyChanged("Cubes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the cube to be queried by the DataSource.
        /// </summary>
        [TypeConverter(typeof(StringToCubeConverter))]
        public ICube Cube
        {
            get { return _cube; }
            set
            {
                // Every assignment, including a StringCube, is dropped while ChangesSuppressed is
                // true.
                if (ChangesSuppressed)
                    return;

                // A StringCube only records a name. If cubes are already loaded and no cube is
                // selected, the setter calls itself with the loaded cube of that name; otherwise
                // OnCubesLoaded or ChangesSuppressed resolves it later.
                if (value is StringCube)
                {
                    _initialCubeValue = value;
                    if (_cubesLoaded)
                        if (_cube == null)
                            Cube = Cubes[_initialCubeValue.Name];
                    return;
                }
                // Before cubes are loaded, any non-StringCube value is silently ignored.
                if (_cubesLoaded)
                {
                    // Null passes this check so the cube can be cleared; a cube that is not in
                    // Cubes throws ArgumentException with the message "WrongCube".
                    if (value != null && !Cubes.Contains(value))
                        throw new System.ArgumentException("WrongCube");

                    if (!object.ReferenceEquals(_cube, value))
                    {
                        // Switching away from an existing cube empties all four areas with
                        // refreshes suppressed, since their items belong to the old cube.
                        if (_cube != null)
                        {
                            ClearAreaItemsCollections();
                        }

                        // The field is assigned before OnCubeChanged runs because that method
                        // reads Cube to decide which metadata to request.
                        _cube = value;
                        OnCubeChanged();
                        OnPropertyChanged("Cube");
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the measure group to be queried by the DataSource.
        /// </summary>
        [TypeConverter(typeof(StringToMeasureGroupConverter))]
        public IMeasureGroup MeasureGroup
        {
            get { return _measureGroup; }
            set
            {
                // A StringMeasureGroup is only remembered; OnMeasureGroupsLoaded resolves it by
                // name before initialization completes.
                if (value as StringMeasureGroup != null)
                {
                    _initialMeasureGroupValue = value;
                    return;
                }
                if (!object.ReferenceEquals(_measureGroup, value))
                {
                    // Until the cube's measure groups are loaded, assignments of real measure
                    // groups are ignored.
                    if (_measureGroupsLoaded)
                    {
                        // For a specific group whose dimension list is absent or empty on the
                        // cube, the loaded flag is cleared so CreateMetadataTree waits, and the
                        // provider is asked to load the measure group dimensions.
                        if (value != null && !object.ReferenceEquals(value, Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup))
                        {
                            List<IDimension> measureGroupDimensions;
                            if (!Cube.MeasureGroupDimensions.TryGetValue(value, out measureGroupDimensions) || measureGroupDimensions.Count == 0)
                            {
                                _measureGroupDimensionsLoaded = false;
                                // Removing the handler before adding it leaves exactly one
                                // subscription however often this path runs; the same pattern is
                                // used for every provider completion event below.
                                DataProvider.LoadMeasureGroupDimensionsCompleted -= DataProviderLoadMeasureGroupDimensionsCompleted;
                                DataProvider.LoadMeasureGroupDimensionsCompleted += DataProviderLoadMeasureGroupDimensionsCompleted;
                                DataProvider.LoadMeasureGroupDimensionsAsync(Cube);
                            }
                        }
                        // Forcing _buildMetadataTree makes CreateMetadataTree rebuild for the new
                        // group; if the group's dimensions are still loading it returns early and
                        // DataProviderLoadMeasureGroupDimensionsCompleted rebuilds later.
                        _measureGroup = value;
                        _buildMetadataTree = true;
                        CreateMetadataTree();
                        OnPropertyChanged("MeasureGroup");
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets the collection of measure groups exposed by the DataSource Cube.
        /// </summary>
        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get { return _measureGroups; }
            private set
            {
                // Raises PropertyChanged only when a different collection instance is assigned.
                if (!global::System.Object.ReferenceEquals(_measureGroups, value))
                {
                    _measureGroups = value;
                    OnPropertyChanged("MeasureGroups");
                }
            }
        }

        /// <summary>
        /// Gets the collection of available OLAP cube elements.
        /// </summary>
        public ObservableCollection<HierarchicalItem> Metadata
        {
            get { return _metadata; }
        }


        /// <summary>
        /// Gets the filters <seealso cref="AreaItemsCollection"/> collection.
        /// </summary>
        /// <remarks>
        /// The filters are the members that are applied to the WHERE clause of the OLAP MDX request.
        /// </remarks>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Filters
        {
            get { return _filters; }
            // Only InitialValue is copied onto the existing collection, which Initialize later
            // parses; the instance is kept. A null value throws when its InitialValue is read.
            // Columns, Rows and Measures behave the same.
            set { _filters.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets the columns <seealso cref="AreaItemsCollection"/> collection.
        /// </summary>
        /// <remarks>
        /// The columns are the members that are applied to the COLUMNS axis of the OLAP MDX request.
        /// </remarks>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Columns
        {
            get { return _columns; }
            set { _columns.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets the rows <seealso cref="AreaItemsCollection"/> collection.
        /// </summary>
        /// <remarks>
        /// The rows are the members that are applied to the ROWS axis of the OLAP MDX request.
        /// </remarks>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Rows
        {
            get { return _rows; }
            set { _rows.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets the measures <seealso cref="AreaItemsCollection"/> collection.
        /// </summary>
        /// <remarks>
        /// The measures are the members that are applied to the ROWS or COLUMNS axis of the OLAP MDX request.
        /// </remarks>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Measures
        {
            get { return _measures; }
            set { _measures.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets the lastly occurred error.
        /// </summary>
        /// <remarks>
        /// This property is <c>null</c> if no error has been occurred for the entire lifespan of the DataSource.
        /// </remarks>
        public Exception Error { get; protected set; }

        /// <summary>
        /// Gets the location of the list of Measures (in the Rows or Columns)
        /// </summary>
        public MeasureListLocation MeasureListLocation { get; protected set; }

        /// <summary>
        /// Gets the result of the last OLAP request that was executed by the DataSource.
        /// </summary>
        /// <remarks>
        /// The result will be <c>null</c> if there is an unprocessed error or there are no results.
        /// </remarks>
        public IResult Result { get; protected set; }

        /// <summary>
        /// Gets the processing status of the OLAP requests.
        /// </summary>
        /// <value><c>true</c> if the DataSource is executing an OLAP request, otherwise <c>false</c></value>
        public bool Processing
        {
            get { return _processing; }
            private set
            {
                // PropertyChanged is raised on every assignment, even when the value does not
                // change.
                _processing = value;
                OnPropertyChanged("Processing");
            }
        }


        /// <summary>
        /// Gets the Measure List View Model (for the columns and rows)
        /// </summary>
        public IMeasureListViewModel MeasureListViewModel { get; private set; }

        /// <summary>
        /// Gets or sets the connection settings for the DataSource.
        /// </summary>
        /// <remarks>
        /// Use this property to set the connection to the OLAP provider.
        /// </remarks>
        public IConnectionSettings ConnectionSettings
        {
            get
            {
                // Returns null until a provider has been set.
                if (DataProvider == null)
                    return null;
                return DataProvider.ConnectionSettings;
            }
            set
            {
                // The provider is resolved from the OlapContainer using the settings; assignment
                // goes through the DataProvider setter, which marks the schema dirty so the next
                // LoadSchemaAsync reloads.
                DataProvider = OlapContainer<IDataProvider>.Instance.Resolve(value);
            }
        }

        /// <summary>
        /// Gets or sets the ParentInFront property.
        /// </summary>
        /// <value>A boolean value that indicates whether the parents are located before their children.</value>
        public bool ParentInFront
        {
            get { return _parentInFront; }
            set
            {
                // When the value changes it is copied to every filter view model in Rows and
                // Columns (Filters is not visited), then PropertyChanged is raised and the grid is
                // refreshed.
                if (_parentInFront != value)
                {
                    _parentInFront = value;

                    //We maintain the InReverseMemberOrder property in the filter collection view model in parallel to the ParentInFront
                    foreach (var item in Rows)
                    {
                        IFilterViewModel filterViewModel = item as IFilterViewModel;
                        if (filterViewModel != null)
                        {
                            filterViewModel.ParentInFront = _parentInFront;
                        }
                    }

                    foreach (var item in Columns)
                    {
                        IFilterViewModel filterViewModel = item as IFilterViewModel;
                        if (filterViewModel != null)
                        {
                            filterViewModel.ParentInFront = _parentInFront;
                        }
                    }
                    OnPropertyChanged("ParentInFront");
                    RefreshGrid();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Rows, Columns and Measures areas should not be updated automatically.
        /// </summary>
        /// <value><c>true</c> if Rows, Columns and Measures should not be updated automatically, otherwise <c>false</c></value>
        /// <remarks>
        /// If the value of this property is set to <c>true</c>, the data model will not be updated when items are added to Rows, Columns or Measures areas.
        /// Setting the value to <c>false</c> triggers an update of the data model.
        /// The <see cref="Infragistics.Olap.DataSourceBase.RefreshGrid()"/> method can be explicitly called to update the data model.
        /// </remarks>
        public bool DeferredLayoutUpdate
        {
            get { return _deferredLayoutUpdate; }
            set
            {
                // Turning deferral on only stops the automatic refreshes from area changes;
                // turning it off issues one RefreshGrid so pending changes are queried.
                if (_deferredLayoutUpdate != value)
                {
                    _deferredLayoutUpdate = value;
                    OnPropertyChanged("DeferredLayoutUpdate");
                    if (!_deferredLayoutUpdate)
                    {
                        RefreshGrid();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the underlying OLAP provider supports different types of measure aggregation.
        /// </summary>
        /// <remarks>
        /// This is a convenience property that facilitates the access to ISupportsMeasureAggregations interface.
        /// </remarks>
        public bool SupportsAggregations
        {
            // Determined by the provider's type, so it becomes false when DataProvider is null.
            get { return DataProvider is ISupportsMeasureAggregations; }
        }

        /// <summary>
        /// Gets the collection of sorting and filtering configurations that are passed to the provider.
        /// </summary>
        public SortDescriptionCollection SortDescriptors
        {
            // Lazily creates the collection on first access so callers never receive null.
            get { return _sortDescriptors ?? (_sortDescriptors = new SortDescriptionCollection()); }
        }

        /// <summary>
        /// Gets a value indicating whether the datasource can be initialied with it's data.
        /// </summary>
        protected bool HasInitializationData { get; set; }

        /// <summary>
        /// Gets or sets the data provider.
        /// </summary>
        protected IDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                // A null provider disables refreshes; any non-null provider enables them.
                _skipRefreshGrid = (value == null);
                _dataProvider = value;
                // Every provider assignment, including the same provider again, makes the next
                // LoadSchemaAsync call reload.
                IsSchemaDirty = true;
            }
        }

        /// <summary>
        /// Gets whether the schema has been changed.
        /// </summary>
        protected bool IsSchemaDirty { get; set; }
        #endregion Properties

        #region Public methods
        /// <summary>
        /// Generates a Cube based on the cube name.
        /// </summary>
        /// <param name="cubeName">The name of the cube.</param>
        /// <returns>Initial cube.</returns>
        public static ICube GenerateInitialCube(string cubeName)
        {
            // Uses the same converter as the Cube property's TypeConverter and returns its result
            // as an ICube, or null if the converter cannot read strings.
            StringToCubeConverter cubeConverter = new StringToCubeConverter();
            if (cubeConverter.CanConvertFrom(null, typeof(string)))
                return (ICube)cubeConverter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, cubeName);
            return null;
        }

        /// <summary>
        /// Generates async collection of areaItems based on comma separated string of members.
        /// </summary>
        /// <param name="itemsString">The items sting.</param>
        /// <returns>Collection of areaItems.</returns>
        public static AreaItemsCollection GenerateInitialItems(string itemsString)
        {
            // Uses the converter attached to the area properties; the returned collection is meant
            // to be assigned to Filters, Columns, Rows or Measures, whose setters copy only its
            // InitialValue.
            StringToAreaMemberCollectionConverter areaItemsConverter = new StringToAreaMemberCollectionConverter();
            if (areaItemsConverter.CanConvertFrom(null, typeof(string)))
                return (AreaItemsCollection)areaItemsConverter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, itemsString);
            return null;
        }

        /// <summary>
        /// Switches the specified axis member.
        /// </summary>
        /// <param name="axisMember">The axis member.</param>
        public abstract void SwitchAxisMember(IMember axisMember);

        /// <summary>
        /// Executes the MDX request and fills the OLAP grid with the response.
        /// </summary>
        public void RefreshGrid()
        {
            // Does nothing when no cube is selected or refreshes are suppressed; otherwise a
            // derived class prepares its query in InitializeQuery and BuildDataAsync runs or
            // queues the worker.
            if (_cube != null && !_skipRefreshGrid)
            {
                InitializeQuery();
                BuildDataAsync();
            }

        }

        /// <summary>
        /// Pivot OLAP Grid Rows and Columns.
        /// </summary>
        public virtual void PivotGrid()
        {
            // Moving items between Columns and Rows fires CollectionChanged for each Clear and
            // Add; suppressing refreshes avoids a query per change, and the existing result is
            // transposed instead. The finally block leaves refreshes enabled regardless of their
            // prior state.
            try
            {
                _skipRefreshGrid = true;

                //Pivot layout
                List<IAreaItemViewModel> temporaryAreaCollection = new List<IAreaItemViewModel>();
                // Both areas are copied before clearing so the items survive the swap.
                temporaryAreaCollection.AddRange(Columns);
                Columns.Clear();

                List<IAreaItemViewModel> temporaryAreaCollection1 = new List<IAreaItemViewModel>();
                temporaryAreaCollection1.AddRange(Rows);
                Rows.Clear();

                foreach (IAreaItemViewModel area1Item in temporaryAreaCollection1)
                {
                    Columns.Add(area1Item);
                }

                foreach (IAreaItemViewModel area0Item in temporaryAreaCollection)
                {
                    Rows.Add(area0Item);
                }

                // The axes swap places in the new Result and the cells are transposed, e.g. a 3 by
                // 5 cell grid becomes 5 by 3; no query is sent.
                if (Result != null)
                {
                    Result = new Data.Base.Result(Result.ColumnAxis, Result.RowAxis, PivotArray(Result.Cells));
                }
                // Notifications are raised even when there was no Result to pivot.
                OnPropertyChanged(ResultPropertyName);
                OnResultChanged(new AsyncCompletedEventArgs(null, false, Result));
            }
            finally
            {
                _skipRefreshGrid = false;
            }
        }

        /// <summary>
        /// Starts asynchronous retrieval of the level members.
        /// </summary>
        /// <param name="level">The level whose members are to be loaded.</param>
        public virtual void FillMembers(ILevel level)
        {
            // Starts loading level members; the outcome arrives through
            // DataProviderLoadMembersCompleted, which calls OnMembersLoaded and then
            // LoadMembersCompleted.
            DataProvider.LoadMembersCompleted -= DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersCompleted += DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersAsync(Cube, level);
        }

        /// <summary>
        /// Starts asynchronous retrieval of the member children.
        /// </summary>
        /// <param name="member">The member whose children are to be loaded.</param>
        public virtual void FillMembers(IMember member)
        {
            DataProvider.LoadMembersCompleted -= DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersCompleted += DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersAsync(Cube, member);
        }

        /// <summary>
        /// Starts asynchronous retrieval of the data provider catalogs.
        /// </summary>
        public virtual void LoadSchemaAsync()
        {
            // Does nothing unless the schema is dirty, which the DataProvider setter causes.
            if (IsSchemaDirty)
            {
                // A running query defers the load; RunWorkerCompleted calls this method again once
                // the worker finishes.
                if (Processing)
                {
                    _loadSchemaPending = true;
                    return;
                }
                _loadSchemaPending = false;
                // Resetting these flags makes the Cube setter ignore real cubes until new ones
                // load and lets Initialize apply the initial values again.
                _cubesLoaded = false;
                _isInitialized = false;

                DataProvider.LoadSchemaCompleted -= DataProviderLoadSchemaCompleted;
                DataProvider.LoadSchemaCompleted += DataProviderLoadSchemaCompleted;
                DataProvider.LoadSchemaAsync();

                // Cleared after the request is issued, so further calls are no-ops until a
                // provider is assigned again.
                IsSchemaDirty = false;
            }
        }

        /// <summary>
        /// Starts asynchronous retrieval of the provider cubes.
        /// </summary>
        /// <param name="catalogName">Name of the catalog to get the cubes from.</param>
        public virtual void LoadCubesAsync(string catalogName)
        {
            DataProvider.LoadCubesCompleted -= DataProviderLoadCubesCompleted;
            DataProvider.LoadCubesCompleted += DataProviderLoadCubesCompleted;
            // Until OnCubesLoaded runs, assignments of real cubes to Cube are ignored.
            _cubesLoaded = false;
            DataProvider.LoadCubesAsync(catalogName);
        }

        /// <summary>
        /// Create a filter view model based on the <paramref name="hierarchy"/> argument .
        /// </summary>
        /// <param name="hierarchy">The <see cref="IHierarchy"/> which will participate in filtering.</param>
        /// <returns><see cref="IFilterViewModel"/> instance.</returns>
        public virtual IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            // Returns null without a hierarchy or a selected cube; otherwise the view model is
            // resolved from the container with the current ParentInFront value and starts loading
            // its filter members right away.
            if (hierarchy == null || Cube == null)
                return null;

            IFilterViewModel filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(
                DataProvider.ConnectionSettings,
                Cube,
                hierarchy,
                ParentInFront);

            filterViewModel.LoadFilterMembersAsync();

            return filterViewModel;
        }

        /// <summary>
        /// Create a measure view model based on the <paramref name="measure"/> argument .
        /// </summary>
        /// <param name="measure">The <see cref="IMeasure"/> which will be aggregated in data.</param>
        /// <returns><see cref="IMeasureViewModel"/> instance.</returns>
        public virtual IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
        {
            // Returns null without a measure or a selected cube; the view model is resolved from
            // the container and receives this data source.
            if (measure == null || Cube == null) return null;
            IMeasureViewModel measureViewModel = OlapContainer<IMeasureViewModel>.Instance.Resolve(
                DataProvider.ConnectionSettings, this, Cube, measure);
            return measureViewModel;
        }

        /// <summary>
        /// Begins cancallation of the querry execution.
        /// </summary>
        public void CancelExecutionAsync()
        {
            // Only signals the running worker; the build stops only if BuildDataInternal observes
            // CancellationPending, and when the worker reports cancellation RunWorkerCompleted
            // publishes nothing.
            if (_backgroundWorker != null)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Sets the aggregator type for a particular measure.
        /// </summary>
        /// <param name="measureViewModel">The <see cref="IMeasureViewModel"/> instance.</param>
        /// <param name="aggregator">The <see cref="MeasureAggregator"/> type.</param>
        /// <returns><c>true</c> if the aggregator is changed successfully, otherwise <c>false</c>.</returns>
        public virtual bool SetMeasureAggregator(IMeasureViewModel measureViewModel, MeasureAggregator aggregator)
        {
            // The aggregator is written to the measure only when the provider implements
            // ISupportsMeasureAggregations; no refresh is triggered here.
            var measuredProvider = DataProvider as ISupportsMeasureAggregations;

            if (measuredProvider != null)
            {
                measureViewModel.Measure.Aggregator = aggregator;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sorts the specified tuple.
        /// </summary>
        /// <param name="sortedTuple">The tuple to be sorted.</param>
        /// <param name="sortDirection">The sort direction.</param>
        /// <param name="removeExistingSortings">if set to <c>true</c>, removes the existing sortings.</param>
        public void Sort(ITuple sortedTuple, SortDirection sortDirection, bool removeExistingSortings)
        {
            // Sort descriptors pair a tuple with a direction and are keyed by the tuple.
            KeyValuePair<ITuple, SortDirection> kvpSortDimensionDirection = new KeyValuePair<ITuple, SortDirection>(sortedTuple, sortDirection);

            // Replacing all sortings leaves this tuple as the only descriptor.
            if (removeExistingSortings)
            {
                SortDescriptors.Clear();
                SortDescriptors.Add(kvpSortDimensionDirection);
            }
            else if (SortDescriptors.Contains(sortedTuple))
            {
                // A tuple already being sorted keeps its position in the descriptor list; its
                // entry is replaced only when the direction differs.
                KeyValuePair<ITuple, SortDirection>? item = SortDescriptors[sortedTuple];
                if (item.HasValue)
                {
                    if (item.Value.Value != sortDirection)
                    {
                        SortDescriptors[sortedTuple] = kvpSortDimensionDirection;
                    }
                }
            }
            else
            {
                SortDescriptors.Add(kvpSortDimensionDirection);
            }

            // Sorting is reapplied to the current Result on every call, including when the
            // descriptors did not change.
            ApplySorting();
        }

        /// <summary>
        /// Applies the sorting.
        /// </summary>
        public void ApplySorting()
        {
            // A grid with a single row has nothing to reorder.
            if (Result.Cells.GetLength(0) == 1)
                return;

            // These are the column positions of the sort tuples, in column-axis order. A sort
            // tuple that is absent from the column axis gets no slot.
            int[] sortColumns = new int[this.SortDescriptors.Count];
            int sortColumnIndex = 0;
            int columnIndex;
            ITuple columnTuple;

            // Walks the column axis in order and records the column index of each tuple that has a
            // descriptor.
            for (columnIndex = 0; columnIndex < Result.ColumnAxis.Tuples.Count; columnIndex++)
            {
                columnTuple = Result.ColumnAxis.Tuples[columnIndex];
                if (_sortDescriptors.Contains(columnTuple))
                {
                    sortColumns[sortColumnIndex] = columnIndex;
                    sortColumnIndex++;
                }
            }

            // Trims unused slots, e.g. two descriptors with only one tuple on the column axis at
            // index 4 leaves sortColumns = [4].
            Array.Resize(ref sortColumns, sortColumnIndex);

            // Holds one ICell[] per row so cells can be read by row and column index below.
            List<ICell[]> result = Result.Cells.ToList();

            // Properties of the row type built at runtime: SortColumnN for each sort column N,
            // MemberK and MemberParentK for each member position K in the row tuples, and Tuple to
            // recover the row afterwards.
            List<DynamicTypePropertyInfo> dynamicPropertyList = new List<DynamicTypePropertyInfo>();

            foreach (int sortColumn in sortColumns)
            {
                dynamicPropertyList.Add(new DynamicTypePropertyInfo() { PropertyName = "SortColumn" + sortColumn, PropertyType = typeof(object) });
            }

            // The member count is taken from the first row tuple and applied to every row.
            int countMembersInTuple = this.Result.RowAxis.Tuples[0].Members.Count;

            for (int memIndex = 0; memIndex < countMembersInTuple; memIndex++)
            {
                dynamicPropertyList.Add(new DynamicTypePropertyInfo() { PropertyName = "Member" + memIndex, PropertyType = typeof(string) });
                dynamicPropertyList.Add(new DynamicTypePropertyInfo() { PropertyName = "MemberParent" + memIndex, PropertyType = typeof(string) });
            }

            dynamicPropertyList.Add(new DynamicTypePropertyInfo() { PropertyName = "Tuple", PropertyType = typeof(ITuple) });

            DynamicTypeBuilder typeBuilder = new DynamicTypeBuilder()
            {
                DynamicTypeName = "DynamicPivotRow",
                DynamicAssemblyName = "DynamicPivotTypes",
                Attributes = System.Reflection.TypeAttributes.Public
            };

            // The row type exists only at runtime, so the list of it and its properties are
            // handled entirely through reflection.
            Type temporaryType = typeBuilder.GenerateType(dynamicPropertyList);

            Type genericListType = typeof(List<>);
            Type constructedType = genericListType.MakeGenericType(temporaryType);
            object items = Activator.CreateInstance(constructedType);

            // One instance per row tuple carries that row's sort cell values, its members' unique
            // and parent unique names, and the tuple itself.
            for (int rowsIndex = 0; rowsIndex < this.Result.RowAxis.Tuples.Count; rowsIndex++)
            {
                ICell[] row = result[rowsIndex];
                object temporaryInstance = Activator.CreateInstance(temporaryType);
                temporaryType.GetProperty("Tuple").SetValue(temporaryInstance, this.Result.RowAxis.Tuples[rowsIndex], null);

                foreach (int sortColumn in sortColumns)
                {
                    // An empty cell sorts as a null value.
                    object value = row[sortColumn] == null ? null : row[sortColumn].Value;
                    temporaryType.GetProperty("SortColumn" + sortColumn).SetValue(temporaryInstance, value, null);
                }

                for (int memIndex = 0; memIndex < countMembersInTuple; memIndex++)
                {
                    object memberName = this.Result.RowAxis.Tuples[rowsIndex].Members[memIndex].UniqueName; 
                    object memberParent = this.Result.RowAxis.Tuples[rowsIndex].Members[memIndex].ParentUniqueName; 
                    temporaryType.GetProperty("Member" + memIndex).SetValue(temporaryInstance, memberName, null);
                    temporaryType.GetProperty("MemberParent" + memIndex).SetValue(temporaryInstance, memberParent, null);
                }
                MethodInfo method = constructedType.GetMethod("Add");
                method.Invoke(items, new[] { temporaryInstance });
            }

            // Picks the first generic AsQueryable overload on Queryable and closes it over the
            // runtime row type, so the list can be ordered through expression trees.
            MethodInfo asQueryable = typeof(Queryable).GetMethods()
                .Where(m => m.Name == "AsQueryable" && m.IsGenericMethod)
                .First()
                .MakeGenericMethod(temporaryType);
            object itemsGroup = asQueryable.Invoke(null, BindingFlags.Static, null, new[] { items }, Thread.CurrentThread.CurrentCulture);
            // Sized to the row count and filled in sorted order from the result of
            // FillOrderedMembers.
            ITuple[] orderedTuples = new ITuple[this.Result.RowAxis.Tuples.Count];

            if (itemsGroup != null)
            {
                Expression expression = (Expression)typeof(IQueryable).GetProperty("Expression").GetValue(itemsGroup, null);

                if (expression != null)
                {
                    // Descriptors are added from last to first, each as an ordering on its
                    // SortColumn property; a descriptor whose tuple is not on the column axis is
                    // skipped.
                    foreach (KeyValuePair<ITuple, SortDirection> kvpSortDimensionDirection in this._sortDescriptors.Reverse())
                    {
                        int tupleIndexInColumnAxis = this.Result.ColumnAxis.Tuples.IndexOf(kvpSortDimensionDirection.Key);
                        if (tupleIndexInColumnAxis < 0)
                            continue;
                        PropertyInfo propertyInfo = temporaryType.GetProperty("SortColumn" + tupleIndexInColumnAxis);
                        ListSortDirection sortDirection = ListSortDirection.Ascending;

                        // DESC and BDESC sort descending; any other SortDirection sorts ascending.
                        if (kvpSortDimensionDirection.Value == SortDirection.DESC || kvpSortDimensionDirection.Value == SortDirection.BDESC)
                        {
                            sortDirection = ListSortDirection.Descending;
                        }
                        expression = expression.AddOrderBy(temporaryType, propertyInfo, sortDirection);
                    }

                    // Executes the composed ordering expression through the generic CreateQuery of
                    // the query's own provider.
                    IQueryProvider itemsGroupProvider = (IQueryProvider)typeof(IQueryable).GetProperty("Provider").GetValue(itemsGroup, null);
                    asQueryable = typeof(IQueryProvider).GetMethods()
                        .Where(m => m.Name == "CreateQuery" && m.IsGenericMethod)
                        .First()
                        .MakeGenericMethod(temporaryType);
                    object itemsCollection = asQueryable.Invoke(itemsGroupProvider, new object[] { expression });

                    if (itemsCollection != null)
                    {
                        //Perform ordering
                        List<object> orderedList = new List<object>();
                        IEnumerable collection = itemsCollection as IEnumerable;
                        if (collection != null)
                        {
                            // The value-sorted rows are regrouped by member parent and member so
                            // that the member hierarchy is kept, from member position 0 through
                            // the last one.
                            FillOrderedMembers(orderedList, collection, 0, countMembersInTuple - 1);
                        }

                        //Get Ordered Tuples
                        for (int i = 0; i < orderedTuples.Length; i++)
                        {
                            // Reads back the tuple stored in each ordered row object.
                            object orderedItem = orderedList[i];
                            ITuple orderedItemTuple = (ITuple)temporaryType.GetProperty("Tuple").GetValue(orderedItem, null);
                            orderedTuples[i] = orderedItemTuple;
                        }
                    }
                }
            }


            // Rearrange the grid, and apply the new order
            int numRows = this.Result.Cells.GetLength(0);
            // The cells are copied into a new grid of the same size, one row per ordered tuple.
            int numCols = this.Result.Cells.GetLength(1);
            ICell[,] orderedCells = new ICell[numRows, numCols];
            int ctr = 0;
            // Each ordered tuple is located in the current row axis and its whole row copied, e.g.
            // orderedTuples [t2, t0, t1] puts the cells of row 2 into row 0.
            foreach (ITuple t in orderedTuples)
            {
                int ix = this.Result.RowAxis.Tuples.IndexOf(t);
                for(int i = 0; i < numCols; i++) 
                {
                    orderedCells[ctr, i] = this.Result.Cells[ix, i];
                }
                ctr++;
            }

            // Determine ParentIsAdjacent
            ITuple lastTuple = null;
            // Each member is flagged by whether its parent unique name equals that of the member
            // at the same position in the previous tuple; all members of the first tuple are
            // flagged false.
            foreach (ITuple orderedTuple in orderedTuples)
            {
                if (lastTuple != null)
                {
                    int ix = 0;
                    foreach (IMember orderedTupleMember in orderedTuple.Members)
                    {
                        IMember lastTupleMember = lastTuple.Members[ix];
                        DataProviderBase.SetMemberParentSameAsPrevious((Infragistics.Olap.Data.Base.Member)orderedTupleMember, lastTupleMember.ParentUniqueName == orderedTupleMember.ParentUniqueName);
                        ix++;
                    }
                }
                else
                {
                    foreach (IMember orderedTupleMember in orderedTuple.Members)
                    {
                        DataProviderBase.SetMemberParentSameAsPrevious((Infragistics.Olap.Data.Base.Member)orderedTupleMember, false);
                    }
                }
                lastTuple = orderedTuple;
            }


            // The new Result keeps the column axis and MaxDepthAxis and uses the reordered row
            // tuples; unlike PivotGrid, only ResultChanged is raised, not PropertyChanged for
            // Result.
            Data.Base.Result result1 = new Data.Base.Result(new Data.Base.ResultAxis(new ReadOnlyCollection<ITuple>(orderedTuples.ToList()), this.Result.RowAxis.MaxDepthAxis), this.Result.ColumnAxis, orderedCells);
            this.Result = result1;
            OnResultChanged(new AsyncCompletedEventArgs(null, false, result1));
        }

        #endregion Public methods

        #region Internal methods

        /// <summary>
        /// Builds the result for the MDX query.
        /// </summary>
        /// <param name="backgroundWorker">The background worker used to build the OLAP request.</param>
        /// <param name="e">Reports the start of the building.</param>
        protected abstract void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e);

        /// <summary>
        /// Transposes the cells array.
        /// </summary>
        protected static ICell[,] PivotArray(ICell[,] cells)
        {
            // Transposes the grid: cells[i, j] moves to [j, i], so a 2 by 3 array becomes 3 by 2.
            ICell[,] pivotedCells = new ICell[cells.GetLength(1), cells.GetLength(0)];
            int m1 = cells.GetLength(0);
            int m2 = cells.GetLength(1);
            for (int i = 0; i < m1; i++)
            {
                for (int j = 0; j < m2; j++)
                {
                    pivotedCells[j, i] = cells[i, j];
                }
            }
            return pivotedCells;
        }

        /// <summary>
        /// Performs actions when members are loaded.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnMembersLoaded(AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Performs actions when measures are changed.
        /// </summary>
        /// <param name="args">The instance containing the event data.</param>
        protected virtual void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
        {
            // The measure list entry on the axes is updated first so that the refreshed query sees
            // it.
            UpdateMeasureListMember();
            if (!_deferredLayoutUpdate)
            {
                RefreshGrid();
            }
        }

        /// <summary>
        /// Performs actions when columns are changed.
        /// </summary>
        /// <param name="args">The instance containing the event data.</param>
        protected virtual void OnColumnsChanged(NotifyCollectionChangedEventArgs args)
        {
            // Columns, Rows and Filters share OnCollectionChangedImpl, which keeps Measures
            // consistent with the measure list on the axes.
            OnCollectionChangedImpl();
        }

        /// <summary>
        /// Performs actions when rows are changed.
        /// </summary>
        /// <param name="args">The instance containing the event data.</param>
        protected virtual void OnRowsChanged(NotifyCollectionChangedEventArgs args)
        {
            OnCollectionChangedImpl();
        }

        /// <summary>
        /// Performs actions when filters are changed.
        /// </summary>
        /// <param name="args">The instance containing the event data.</param>
        protected virtual void OnFiltersChanged(NotifyCollectionChangedEventArgs args)
        {
            OnCollectionChangedImpl();
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="E:ResultChanged"/> event.
        /// </summary>
        /// <param name="args">The instance containing the event data.</param>
        protected virtual void OnResultChanged(AsyncCompletedEventArgs args)
        {
            // Arguments that are already ResultChangedEventArgs are passed through; others are
            // wrapped with their error, cancellation flag and user state.
            if (_resultChanged != null)
                _resultChanged(this, args as ResultChangedEventArgs ?? new ResultChangedEventArgs(args.Error, args.Cancelled, args.UserState));
        }

        /// <summary>
        /// Performs actions when the cube is changed.
        /// </summary>
        protected virtual void OnCubeChanged()
        {
            // The selected measure group is cleared through the field, so no MeasureGroup
            // PropertyChanged is raised here, and the tree is marked for rebuilding.
            _cubeChanged = true;
            _buildMetadataTree = true;
            _measureGroup = null;
            if (Cube != null)
            {
                // A cube that already holds measures, dimensions or measure groups counts as
                // loaded for that part, so only the empty parts are requested from the provider.
                _measuresLoaded = Cube.Measures.Count > 0;
                _dimensionsLoaded = Cube.Dimensions.Count > 0;
                _measureGroupsLoaded = Cube.MeasureGroups.Count > 0;

                if (!_measuresLoaded)
                {
                    _measuresLoaded = false;
                    DataProvider.LoadMeasuresCompleted -= DataProviderLoadMeasuresCompleted;
                    DataProvider.LoadMeasuresCompleted += DataProviderLoadMeasuresCompleted;
                    DataProvider.LoadMeasuresAsync(Cube);
                }

                if (!_dimensionsLoaded)
                {
                    _dimensionsLoaded = false;
                    DataProvider.LoadDimensionsCompleted -= DataProviderLoadDimensionsCompleted;
                    DataProvider.LoadDimensionsCompleted += DataProviderLoadDimensionsCompleted;
                    DataProvider.LoadDimensionsAsync(Cube);
                }

                // Missing measure groups are loaded and selected in OnMeasureGroupsLoaded; groups
                // already present are published and the All group selected at once.
                if (!_measureGroupsLoaded)
                {
                    _measureGroupsLoaded = false;
                    DataProvider.LoadMeasureGroupsCompleted -= DataProviderLoadMeasureGroupsCompleted;
                    DataProvider.LoadMeasureGroupsCompleted += DataProviderLoadMeasureGroupsCompleted;
                    DataProvider.LoadMeasureGroupsAsync(Cube);

                }
                else
                {
                    this.MeasureGroups = Cube.MeasureGroups;
                    // Setting MeasureGroup through the property runs CreateMetadataTree, which
                    // builds the tree if measures and dimensions are also present.
                    this.MeasureGroup = Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup;
                }
            }
            else
            {
                // With no cube the metadata tree is emptied; RefreshGrid then returns without
                // querying because the cube is null.
                _metadata.Clear();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Initializes the OLAP query with a MDX skeleton code that contains the information for the OLAP cube and its filtering.
        /// </summary>
        protected virtual void InitializeQuery()
        {
        }

        /// <summary>
        /// Builds the requests async.
        /// </summary>
        protected void BuildDataAsync()
        {
            // At most one worker runs: a running worker is asked to cancel and a restart is queued
            // for RunWorkerCompleted.
            if (_backgroundWorker != null)
            {
                _backgroundWorker.CancelAsync();
                _workerDelayedStart = true;
            }
            else
            {
                StartNewWorker();
            }
        }

        /// <summary>
        /// Performs actions when measure groups are retrieved.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnMeasureGroupsLoaded(AsyncCompletedEventArgs e)
        {
            // Failed or cancelled loads leave the measure groups and their loaded flag unchanged.
            if (e.Error == null && !e.Cancelled)
            {
                MeasureGroups = (OlapElementCollection<IMeasureGroup>)e.UserState;
                _measureGroupsLoaded = true;
                // Before initialization the initial measure group is resolved by name; otherwise
                // the All measure group is selected.
                if (_initialMeasureGroupValue != null && !_isInitialized)
                    this.MeasureGroup = MeasureGroups[_initialMeasureGroupValue.Name];
                else
                {
                    //Default display state is with selected 'All' measure group
                    this.MeasureGroup = Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup;
                }

            }
        }

        /// <summary>
        /// Performs actions when measures are retrieved.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnMeasuresLoaded(AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                // Each metadata part sets its flag and tries to build the tree; only the call that
                // finds all parts present builds it.
                _measuresLoaded = true;
                CreateMetadataTree();
            }
        }

        /// <summary>
        /// Performs actions when dimensions are retrieved.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnDimensionsLoaded(AsyncCompletedEventArgs e)
        {
            if (e.Error == null && !e.Cancelled)
            {
                _dimensionsLoaded = true;
                CreateMetadataTree();
            }
        }
        /// <summary>
        /// Performs actions when schema is retrieved.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Performs actions when cubes are retrieved.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected virtual void OnCubesLoaded(LoadCubesCompletedEventArgs e)
        {
            // Failed, cancelled or empty results leave Cubes and Cube unchanged.
            if (e.Error == null && !e.Cancelled && e.Result != null)
            {
                ObservableCollection<ICube> cubes = new ObservableCollection<ICube>();
                foreach (ICube cube in e.Result.Cubes)
                {
                    cubes.Add(cube);
                }
                // The previous selection is captured before Cubes is replaced so it can be
                // reselected by name.
                var oldCube = this.Cube;
                // Must be set before Cube is assigned below, since the Cube setter ignores real
                // cubes until cubes are loaded.
                _cubesLoaded = true;
                Cubes = new OlapElementCollection<ICube>(cubes);
                // Before initialization the markup cube name wins; afterwards the previous cube is
                // looked up by name in the new collection, and if that returns a different object
                // the Cube setter clears the areas and loads its metadata.
                if (_initialCubeValue != null && !_isInitialized)
                {
                    Cube = Cubes[_initialCubeValue.Name];
                }
                else if (oldCube != null)
                {
                    Cube = Cubes[oldCube.Name];
                }
            }
        }

        /// <summary>
        /// Updates the hierarchies collection.
        /// </summary>
        /// <param name="hierarchiesCollection">The hierarchies collection.</param>
        protected virtual void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
        }

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Clears the area items collections without triggering the RefreshGrid
        /// </summary>
        private void ClearAreaItemsCollections()
        {
            // Clearing four collections would otherwise trigger a refresh per change; refreshes
            // are enabled afterwards regardless of their prior state.
            _skipRefreshGrid = true;
            Columns.Clear();
            Rows.Clear();
            Measures.Clear();
            Filters.Clear();
            _skipRefreshGrid = false;
        }

        /// <summary>
        /// True when Metadata no longer matches the cube and measure group; set by OnCubeChanged
        /// and the MeasureGroup setter, cleared after a successful build.
        /// </summary>
        private bool _buildMetadataTree = true;
        /// <summary>
        /// Backs ColumnsAxisTreeView; BuildAxisTree replaces its content with one root node.
        /// </summary>
        private readonly ObservableCollection<IAxisNode> _columnsAxisTreeView = new ObservableCollection<IAxisNode>();

        /// <summary>
        /// Creates the metadata tree.
        /// </summary>
        private void CreateMetadataTree()
        {
            // Nothing is built without a cube or when the tree is already current.
            if (Cube == null)
                return;

            if (!_buildMetadataTree)
                return;

            if (_measuresLoaded && _measureGroupsLoaded && _dimensionsLoaded)
            {
                // A specific measure group also needs its dimension list;
                // DataProviderLoadMeasureGroupDimensionsCompleted calls this method again when it
                // arrives.
                if (!object.ReferenceEquals(this.MeasureGroup, Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup) && !_measureGroupDimensionsLoaded)
                    return;

                // The cube item is added first because CreateMeasuresRootItem and
                // CreateDimensionsHierarchy attach their nodes to _metadata[0].
                _metadata.Clear();
                _metadata.Add(new HierarchicalItem { Caption = Cube.Caption, ItemType = ItemTypes.Cube });

                HierarchicalItem measureRoot = CreateMeasuresRootItem();

                CreateMeasuresHierarchy(measureRoot);
                CreateDimensionsHierarchy();

                // The tree is marked current before Initialize, so changes Initialize makes to the
                // areas do not lead to a rebuild.
                _buildMetadataTree = false;
                OnPropertyChanged("Metadata");

                // Initial area values are applied once per schema load, then the first query for a
                // newly selected cube is issued.
                Initialize();
                if (_cubeChanged)
                {
                    _cubeChanged = false;
                    RefreshGrid();
                }
            }
        }

        private void StartNewWorker()
        {
            // A new worker is created for each run and supports cancellation so BuildDataAsync can
            // stop it.
            _backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = true
            };
            Processing = true;
            _backgroundWorker.DoWork += ExecuteCommandDoWork;
            _backgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
            // The previous error is cleared at the start of each run.
            Error = null;
            // The work runs on a thread-pool thread via ExecuteCommandDoWork; RunWorkerCompleted
            // is raised back on the thread that started the worker when it has a synchronization
            // context.
            _backgroundWorker.RunWorkerAsync();
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clearing the worker lets the next BuildDataAsync start directly instead of queueing
            // a restart.
            _backgroundWorker = null;
            //Do not show results if the user has canceled operation
            if (!e.Cancelled)
            {
                object state = null;
                if (e.Error == null)
                {
                    // On success the worker's result becomes Result; on error Result keeps its
                    // previous value and ResultChanged carries the error with a null state.
                    Result = e.Result as IResult;
                    state = e.Result;
                    OnPropertyChanged(ResultPropertyName);
                }
                OnResultChanged(new AsyncCompletedEventArgs(e.Error, e.Cancelled, state));
            }
            // Processing drops to false before a queued restart, which sets it to true again.
            Processing = false;
            if (_workerDelayedStart)
            {
                _workerDelayedStart = false;
                StartNewWorker();
            }
            // A schema load deferred by LoadSchemaAsync runs now that no query is active.
            if (_loadSchemaPending)
            {
                LoadSchemaAsync();
            }
        }

        private void DataProviderLoadMeasureGroupDimensionsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Failed or cancelled loads leave the flag false, so the tree for that measure group
            // is not built.
            if (e.Error == null && !e.Cancelled)
            {
                _measureGroupDimensionsLoaded = true;
                CreateMetadataTree();
            }
        }

        private void DataProviderLoadMeasureGroupsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The protected hook runs before the public event so subscribers see the updated
            // state.
            OnMeasureGroupsLoaded(e);
            if (_loadMeasureGroupsCompleted != null)
                _loadMeasureGroupsCompleted(this, e);
        }

        private HierarchicalItem CreateMeasuresRootItem()
        {
            // The measures root is attached to the cube item at index 0.
            var measureRoot = new HierarchicalItem { Caption = "Measures", ItemType = ItemTypes.Measure };
            _metadata[0].Items.Add(measureRoot);
            return measureRoot;
        }

        private void CreateMeasuresHierarchy(HierarchicalItem measureRoot)
        {
            // With the All group or no group, measures with a GroupName are placed under one Group
            // item per name, created in order of first appearance, and the rest sit directly under
            // the root. With a specific group only measures whose GroupName equals its Name are
            // listed, flat.
            Dictionary<string, HierarchicalItem> groups = new Dictionary<string, HierarchicalItem>();
            HierarchicalItem measureGroup;

            foreach (IMeasure measure in Cube.Measures)
            {
                if (object.ReferenceEquals(this.MeasureGroup, Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup) || this.MeasureGroup == null)
                {
                    if (!string.IsNullOrEmpty(measure.GroupName))
                    {
                        // Later measures of an existing group are appended to that group's item.
                        if (groups.Keys.Contains(measure.GroupName))
                        {
                            groups[measure.GroupName].Items.Add(new HierarchicalItem
                            {
                                Caption = measure.Caption,
                                ItemType = ItemTypes.Measure,
                                DataObject = measure
                            });
                        }
                        else
                        {
                            measureGroup = new HierarchicalItem { Caption = measure.GroupName, ItemType = ItemTypes.Group };
                            measureGroup.Items.Add(new HierarchicalItem
                            {
                                Caption = measure.Caption,
                                ItemType = ItemTypes.Measure,
                                DataObject = measure
                            });
                            groups.Add(measure.GroupName, measureGroup);
                            measureRoot.Items.Add(measureGroup);
                        }
                    }
                    else
                    {
                        measureRoot.Items.Add(new HierarchicalItem { Caption = measure.Caption, ItemType = ItemTypes.Measure, DataObject = measure });
                    }
                }
                else if (!string.IsNullOrEmpty(measure.GroupName) && measure.GroupName == this.MeasureGroup.Name)
                {
                    measureRoot.Items.Add(new HierarchicalItem { Caption = measure.Caption, ItemType = ItemTypes.Measure, DataObject = measure });
                }
            }
        }

        private void DataProviderLoadMeasuresCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The protected hook runs before the public event so subscribers see the updated
            // state.
            OnMeasuresLoaded(e);
            if (_loadMeasuresCompleted != null)
                _loadMeasuresCompleted(this, e);
        }

        private void CreateDimensionsHierarchy()
        {
            HierarchicalItem dimensionsRoot;
            foreach (IDimension dimension in Cube.Dimensions)
            {
                // With the All group every dimension is listed; otherwise only dimensions in the
                // cube's dimension list for the selected measure group.
                if (object.ReferenceEquals(this.MeasureGroup, Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup) || (Cube.MeasureGroupDimensions.Keys.Contains(this.MeasureGroup) && Cube.MeasureGroupDimensions[this.MeasureGroup].Contains(dimension)))
                {
                    dimensionsRoot = new HierarchicalItem { Caption = dimension.Caption, DataObject = dimension, ItemType = ItemTypes.Dimension };
                    _metadata[0].Items.Add(dimensionsRoot);

                    var groups = new Dictionary<string, HierarchicalItem>();
                    foreach (IHierarchy hierarchy in dimension.Hierarchies)
                    {
                        var hierarchyRoot = new HierarchicalItem { Caption = hierarchy.Caption, DataObject = hierarchy };
                        // Level items appear only when a hierarchy has more than one level besides
                        // "(All)", e.g. "(All)", Year and Quarter gives Year and Quarter items
                        // under the hierarchy.
                        if (hierarchy.Levels.Where(l => l.Name != "(All)").Count() > 1)
                        {
                            foreach (Infragistics.Olap.Data.Base.Level level in hierarchy.Levels)
                            {
                                var levelsNumber = ItemTypes.Level2;
                                // Depth 0 and 1 map to Level1, 2 to 4 to Level2 to Level4, and any
                                // other depth to Level5.
                                switch (level.Depth)
                                {
                                    case 0:
                                    case 1:
                                        levelsNumber = ItemTypes.Level1;
                                        break;
                                    case 2:
                                        levelsNumber = ItemTypes.Level2;
                                        break;
                                    case 3:
                                        levelsNumber = ItemTypes.Level3;
                                        break;
                                    case 4:
                                        levelsNumber = ItemTypes.Level4;
                                        break;
                                    default:
                                        levelsNumber = ItemTypes.Level5;
                                        break;
                                }

                                if (level.Name != "(All)")
                                {
                                    hierarchyRoot.Items.Add(new HierarchicalItem
                                    {
                                        Caption = level.Name,
                                        DataObject = hierarchy,
                                        ItemType = levelsNumber
                                    });
                                }
                            }
                        }
                        // UserDefined and SystemEnabled map to their own item types, both flags
                        // together to ParentChildHierarchy, and any other origin to
                        // SystemEnabledHierarchy.
                        switch (hierarchy.HierarchyOrigin)
                        {
                            case HierarchyOrigin.UserDefined:
                                hierarchyRoot.ItemType = ItemTypes.UserDefinedHierarchy;
                                break;
                            case HierarchyOrigin.SystemEnabled:
                                hierarchyRoot.ItemType = ItemTypes.SystemEnabledHierarchy;
                                break;
                            case HierarchyOrigin.UserDefined | HierarchyOrigin.SystemEnabled:
                                hierarchyRoot.ItemType = ItemTypes.ParentChildHierarchy;
                                break;
                            default:
                                hierarchyRoot.ItemType = ItemTypes.SystemEnabledHierarchy;
                                break;
                        }

                        // Hierarchies sharing a GroupName are collected under one Group item per
                        // dimension.
                        if (!string.IsNullOrEmpty(hierarchy.GroupName))
                        {
                            if (groups.Keys.Contains(hierarchy.GroupName))
                            {
                                groups[hierarchy.GroupName].Items.Add(hierarchyRoot);
                            }
                            else
                            {
                                HierarchicalItem hierarchyItem = new HierarchicalItem()
                                { Caption = hierarchy.GroupName, ItemType = ItemTypes.Group };
                                hierarchyItem.Items.Add(hierarchyRoot);

                                // order groups alphabetically
                                IEnumerable<HierarchicalItem> matches
                                    = dimensionsRoot.Items.Where(group => group.ItemType == ItemTypes.Group && string.Compare(group.Caption, hierarchyItem.Caption) >= 0);
                                if (matches.Count() > 0)
                                {
                                    // group of equal or greater sort value
                                    int index = dimensionsRoot.Items.IndexOf(matches.OrderBy(item => item.Caption).First());
                                    dimensionsRoot.Items.Insert(index, hierarchyItem);
                                }
                                else
                                {
                                    dimensionsRoot.Items.Insert(groups.Count, hierarchyItem);
                                }
                                groups.Add(hierarchy.GroupName, hierarchyItem);
                            }
                        }
                        else
                        {
                            // Hierarchies without a group are appended after everything added so
                            // far.
                            dimensionsRoot.Items.Add(hierarchyRoot);
                        }
                    }
                }
            }
        }

        private void DataProviderLoadDimensionsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The protected hook runs before the public event so subscribers see the updated
            // state.
            OnDimensionsLoaded(e);
            if (_loadDimensionsCompleted != null)
                _loadDimensionsCompleted(this, e);
        }

        private void DataProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The provider's sender is forwarded unchanged, unlike the other load events.
            OnMembersLoaded(e);
            if (_loadMembersCompleted != null)
                _loadMembersCompleted(sender, e);
        }

        private void Initialize()
        {
            // Runs only once per schema load; LoadSchemaAsync resets the flag.
            if (_isInitialized)
            {
                return;
            }
            // Refreshes are suppressed while the areas are filled from their initial values and
            // enabled again afterwards, so filling them issues no query.
            _skipRefreshGrid = true;


            //Initialize filters
            UpdateHierarchiesCollection(Filters);

            //Initialize columns
            UpdateHierarchiesCollection(Columns);

            //Initialize rows
            UpdateHierarchiesCollection(Rows);

            //initialize measures
            UpdateMeasuresCollection(Measures);

            _isInitialized = true;
            _skipRefreshGrid = false;
        }

        /// <summary>
        /// Updates the measures collection.
        /// </summary>
        /// <param name="measuresCollection">The measures collection.</param>
        private void UpdateMeasuresCollection(AreaItemsCollection measuresCollection)
        {
            // Reads the initial value copied by the Measures setter; a null value adds nothing.
            var initialValue = measuresCollection.InitialValue;
            if (initialValue != null)
            {
                // The markup holds comma-separated measures. Each is matched by UniqueName first
                // and then by Name, bracketed ("[Name]") or not, and unknown names are skipped.
                string[] measureNames = initialValue.Split(',');
                foreach (string measureUniqueName in measureNames)
                {
                    // E.g. " [Sales]" is trimmed to "[Sales]" for the UniqueName match, then to
                    // "Sales" for the Name match.
                    IMeasure measure = Cube.Measures.Where(m => m.UniqueName == measureUniqueName.Trim()).FirstOrDefault();
                    if (measure == null)
                        measure = Cube.Measures.Where(m => m.Name == measureUniqueName.Trim().TrimStart('[').TrimEnd(']')).FirstOrDefault();
                    if (measure != null)
                    {
                        // Set only when at least one measure matched; each add runs
                        // OnMeasuresChanged, whose refresh is skipped because Initialize
                        // suppresses refreshes.
                        HasInitializationData = true;
                        measuresCollection.Add(CreateMeasureViewModel(measure));
                    }
                }
            }
        }

        private void ExecuteCommandDoWork(object sender, DoWorkEventArgs e)
        {
            // The derived class builds the result here; the value it stores in e.Result is what
            // RunWorkerCompleted publishes.
            BuildDataInternal(sender as BackgroundWorker, e);
        }

        private void DataProviderLoadSchemaCompleted(object sender, LoadSchemaCompletedEventArgs e)
        {
            // On error the failure is reported through LoadCubesCompleted; on success only the
            // OnSchemaLoaded hook runs and no public event is raised.
            if (e.Error != null)
            {
                if (_loadCubesCompleted != null)
                    _loadCubesCompleted(this, new LoadCubesCompletedEventArgs((Infragistics.Olap.Data.ISchema)e.UserState, e.Error, e.Cancelled, e.UserState));
            }
            else
            {
                OnSchemaLoaded(e);
            }
        }

        private void DataProviderLoadCubesCompleted(object sender, LoadCubesCompletedEventArgs e)
        {
            OnCubesLoaded(e);
            if (_loadCubesCompleted != null)
                _loadCubesCompleted(this, e);
        }

        /// <summary>
        /// These overloads adapt the CollectionChanged signature to the protected virtual handlers
        /// that derived classes override.
        /// </summary>
        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnColumnsChanged(e);
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnRowsChanged(e);
        }

        private void OnFiltersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnFiltersChanged(e);
        }

        private void OnCollectionChangedImpl()
        {
            // Counts measure list entries on each axis to keep Measures in step with them.
            int measuresInColumnsCount = this.Columns.OfType<IMeasureListViewModel>().Count();
            int measuresInRowsCount = this.Rows.OfType<IMeasureListViewModel>().Count();
            // With no measure list on either axis, more than one measure cannot be shown, so
            // Measures is emptied.
            if (measuresInColumnsCount == 0 && measuresInRowsCount == 0 && Measures.Count > 1)
            {
                Measures.Clear();
            }

            // A measure list on an axis while Measures is empty is adopted, Columns taking
            // precedence over Rows, and its measures are recreated as view models.
            if (measuresInColumnsCount > 0 || measuresInRowsCount > 0)
            {
                if (Measures.Count == 0)
                {
                    if (measuresInColumnsCount > 0)
                    {
                        this.MeasureListViewModel = this.Columns.OfType<IMeasureListViewModel>().First();
                        this.MeasureListLocation = MeasureListLocation.Columns;
                    }
                    else if (measuresInRowsCount > 0)
                    {
                        this.MeasureListViewModel = this.Rows.OfType<IMeasureListViewModel>().First();
                        this.MeasureListLocation = MeasureListLocation.Rows;
                    }
                    CreateMeasuresFromMeasureList();
                }
            }

            // Refreshes unless layout updates are deferred; RefreshGrid still does nothing while
            // refreshes are suppressed.
            if (!_deferredLayoutUpdate)
                RefreshGrid();
        }
        private void CreateMeasuresFromMeasureList()
        {
            // Raised during AddRange so UpdateMeasureListMember does not add or update the measure
            // list that these measures came from.
            _isCreatingMeasures = true;
            List<IMeasureViewModel> newMeasures = new List<IMeasureViewModel>();

            foreach (IMeasure measure in this.MeasureListViewModel.Measures)
            {
                IMeasureViewModel measureViewModel = CreateMeasureViewModel(measure);
                newMeasures.Add(measureViewModel);
            }

            Measures.AddRange(newMeasures.Cast<IAreaItemViewModel>());
            _isCreatingMeasures = false;
        }

        private void OnMeasuresCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnMeasuresChanged(e);
        }
        private void UpdateMeasureListMember()
        {
            if (_isCreatingMeasures)
                return;

            // The previous suppression state is restored at the end, so a batch edit in progress
            // stays suppressed.
            var oldValue = _skipRefreshGrid;
            _skipRefreshGrid = true;
            // Two or more measures need a measure list entry on an axis; one or none removes it.
            if (this.Measures.Count > 1)
            {
                List<IMeasure> measures = new List<IMeasure>();
                // Every item in Measures is cast to IMeasureViewModel to collect its measure.
                this.Measures.ToList().ForEach(item => { measures.Add(((IMeasureViewModel)item).Measure); });
                if (this.MeasureListViewModel == null)
                {
                    // The new list goes to Rows or Columns according to MeasureListLocation; other
                    // values leave it off both axes.
                    this.MeasureListViewModel = new MeasureListViewModel("Measures", measures);

                    switch (this.MeasureListLocation)
                    {
                        case Olap.MeasureListLocation.Rows:
                            this.Rows.Add(this.MeasureListViewModel);
                            break;
                        case Olap.MeasureListLocation.Columns:
                            this.Columns.Add(this.MeasureListViewModel);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    ((MeasureListViewModel)this.MeasureListViewModel).UpdateMeasures(measures);
                }
            }
            else
            {
                // The entry is removed from the axis recorded in MeasureListLocation before the
                // reference is cleared.
                if (this.MeasureListViewModel != null)
                {
                    switch (this.MeasureListLocation)
                    {
                        case Olap.MeasureListLocation.Rows:
                            this.Rows.Remove(this.MeasureListViewModel);
                            break;
                        case Olap.MeasureListLocation.Columns:
                            this.Columns.Remove(this.MeasureListViewModel);
                            break;
                        default:
                            break;
                    }
                }
                this.MeasureListViewModel = null;
            }
            _skipRefreshGrid = oldValue;
        }

        /// <summary>
        /// Builds an axis-node tree for member position memberIndex over
        /// tuples[fromIndex..toIndex), linking nodes by level depth and parent unique name, and
        /// recurses into the next member position for each run of equal members. Parents are set
        /// with !ParentInFront, and the stack holds the chain of ancestors.
        /// </summary>
        private void BuildAxisTree(int fromIndex, int toIndex, int memberIndex, IList<ITuple> tuples, IAxisNode parentAxisNode)
        {
            IAxisNode prevAxisNode = null;
            IMember prevMember = null;

            // Empty tuples, or a member position past the tuple length, end the recursion.
            if (tuples.Count == 0 || tuples[0].Members.Count == 0)
                return;
            if (memberIndex >= tuples[0].Members.Count)
                return;

            int intitialFromIndex = 0;
            Stack<IAxisNode> stack = new Stack<IAxisNode>();
            for (int i = fromIndex; i < toIndex; i++)
            {
                IMember currentMember = tuples[i].Members[memberIndex];
                // Consecutive tuples with the same member unique name share one node.
                IAxisNode currentAxisNode = GetAxisNode(currentMember, prevAxisNode);
                IMember nextMember = GetNextMember(tuples, i, memberIndex);

                // The first tuple of the range attaches its node under the given parent.
                if (prevMember == null)
                {
                    parentAxisNode = ResolveParentAxisNode(parentAxisNode, currentAxisNode, stack);
                    if (nextMember == null)
                    {
                        // When there is no next tuple, the next member position is built for tuple
                        // 0 alone and the loop ends.
                        BuildAxisTree(0, 1, memberIndex + 1, tuples, parentAxisNode);
                        break;
                    }
                    prevAxisNode = currentAxisNode;
                    prevMember = currentMember;
                    continue;
                }

                if (!object.ReferenceEquals(currentAxisNode, prevAxisNode))
                {
                    //we are setting left parent
                    if (currentMember.LevelDepth > prevMember.LevelDepth && currentMember.ParentUniqueName == prevMember.UniqueName)
                    {
                        currentAxisNode.SetParent(parentAxisNode, !ParentInFront);
                        parentAxisNode = currentAxisNode;
                        stack.Push(parentAxisNode);
                    }
                    // we are setting top parent
                    if (currentMember.LevelDepth < prevMember.LevelDepth)
                    {
                        // Moving up pops depth difference plus one entries, then attaches to the
                        // node left on top, e.g. previous depth 3 and current depth 1 pops 3
                        // entries.
                        for (int j = 0; j < prevMember.LevelDepth - currentMember.LevelDepth + 1; j++)
                        {
                            parentAxisNode = stack.Pop();
                        }
                        parentAxisNode = stack.Peek();
                        currentAxisNode.SetParent(parentAxisNode, !ParentInFront);
                        parentAxisNode = currentAxisNode;
                        stack.Push(parentAxisNode);
                    }

                    // case with same depth
                    if (currentMember.LevelDepth == prevMember.LevelDepth && currentMember.ParentUniqueName == prevMember.ParentUniqueName)
                    {
                        // A sibling replaces the previous node on the stack and attaches to their
                        // common parent.
                        stack.Pop();
                        parentAxisNode = stack.Peek();
                        currentAxisNode.SetParent(parentAxisNode, !ParentInFront);
                        parentAxisNode = currentAxisNode;
                        stack.Push(parentAxisNode);
                    }

                    // The finished run [intitialFromIndex, i) is built at the next member position
                    // under the previous node.
                    if (currentMember.ParentUniqueName != prevAxisNode.Member.UniqueName
                        || currentMember.ParentUniqueName == prevMember.ParentUniqueName)
                    {
                        BuildAxisTree(intitialFromIndex, i, memberIndex + 1, tuples, prevAxisNode);
                    }
                    intitialFromIndex = i;
                }

                if (nextMember == null)
                {
                    // At the last tuple the remaining run is built at the next member position
                    // under the current node.
                    BuildAxisTree(intitialFromIndex, toIndex, memberIndex + 1, tuples, currentAxisNode);
                }
                prevAxisNode = currentAxisNode;
                prevMember = currentMember;
            }

            ColumnsAxisTreeView.Clear();
            // The bottom of the stack, the first node pushed, becomes the single root shown in
            // ColumnsAxisTreeView.
            IAxisNode axisNode = stack.Pop();
            while (stack.Count > 0)
                axisNode = stack.Pop();
            ColumnsAxisTreeView.Add(axisNode);
        }

        private IAxisNode ResolveParentAxisNode(IAxisNode parentAxisNode, IAxisNode currentAxisNode, Stack<IAxisNode> stack)
        {
            // A node different from the parent is attached below it and pushed; the parent is
            // pushed first if the stack is empty.
            if (!object.ReferenceEquals(parentAxisNode, currentAxisNode))
            {
                if (parentAxisNode != null)
                {
                    if (stack.Count == 0)
                        stack.Push(parentAxisNode);
                    currentAxisNode.SetParent(parentAxisNode, !ParentInFront);
                }
                parentAxisNode = currentAxisNode;

                stack.Push(parentAxisNode);
            }

            return parentAxisNode;
        }

        private IAxisNode GetAxisNode(IMember currentMember, IAxisNode prevAxisNode)
        {
            // A new node is created only when the member unique name changes from the previous
            // node's.
            if (prevAxisNode == null || currentMember.UniqueName != prevAxisNode.Member.UniqueName)
            {
                return new AxisNode { Member = currentMember };
            }
            else
            {
                return prevAxisNode;
            }
        }

        private IMember GetNextMember(IList<ITuple> tuples, int currentTupleIndex, int memberIndex)
        {
            // Returns null at the last tuple or for a member position past the tuple length.
            if (tuples.Count == 0 || currentTupleIndex + 1 >= tuples.Count)
                return null;
            if (memberIndex >= tuples[0].Members.Count)
                return null;
            return tuples[currentTupleIndex + 1].Members[memberIndex];
        }

        /// <summary>
        /// Orders rows so members follow their parents: rows are grouped by MemberParent at this
        /// level, groups ordered by key (ascending when ParentInFront, else descending), and
        /// BuildGroups walks the parent chain. Non-last levels regroup each result by Member and
        /// recurse; the last level appends rows to list.
        /// </summary>
        void FillOrderedMembers(IList list, IEnumerable itemsGroup, int level, int maxLevel)
        {
            // The non-generic CreateQuery is used because the grouped element type exists only at
            // runtime.
            MethodInfo method = typeof(IQueryProvider).GetMethods()
                .Where(m => m.Name == "CreateQuery" && !m.IsGenericMethod)
                 .First();

            IQueryable queryableSource = Queryable.AsQueryable(itemsGroup);

            Type itemType = queryableSource.ElementType;
            PropertyInfo prop = itemType.GetProperty("MemberParent" + level);

            Expression expression = queryableSource.Expression.AddGroupBy(itemType, prop);

            IEnumerable groupedItemsResult = (IEnumerable)method.Invoke(queryableSource.Provider, new object[] { expression });
            queryableSource = Queryable.AsQueryable(groupedItemsResult);

            ListSortDirection direction = ListSortDirection.Descending;
            if (ParentInFront)
                direction = ListSortDirection.Ascending;

            expression = expression.AddOrderBy(queryableSource.ElementType, queryableSource.ElementType.GetProperty("Key"), direction);

            groupedItemsResult = (IEnumerable)method.Invoke(queryableSource.Provider, new object[] { expression });

            Dictionary<string, List<object>> groups = new Dictionary<string, List<object>>();
            // Each grouping is stored under the MemberParent value of its first item, which all
            // its items share.
            foreach (object grouping in groupedItemsResult)
            {
                IEnumerable enumerateGrouping = (IEnumerable)grouping;
                bool first = false;
                var firstMemberValue = string.Empty;

                foreach (object item in enumerateGrouping)
                {
                    if (!first)
                    {
                        firstMemberValue = (string)prop.GetValue(item, null);
                        groups.Add(firstMemberValue, new List<object> { item });
                        first = true;
                    }
                    else
                    {
                        groups[firstMemberValue].Add(item);
                    }
                }
            }

            var orderedList = new List<object>();
            // The group under the lowest key in default string order is where BuildGroups starts.
            var orderedMembersKeys = groups.Keys.OrderBy(key => key).ToList();
            var firstItemsGroup = groups[orderedMembersKeys[0]];
            BuildGroups(groups, orderedList, firstItemsGroup, level, itemType);

            if (level < maxLevel)
            {
                // Each ordered list is regrouped by its Member value in ascending order and each
                // subgroup ordered at the next member position.
                foreach (object orderedItem in orderedList)
                {
                    IEnumerable itemEnumerable = (IEnumerable)orderedItem;
                    queryableSource = Queryable.AsQueryable(itemEnumerable);
                    prop = itemType.GetProperty("Member" + level);

                    expression = queryableSource.Expression.AddGroupBy(itemType, prop);

                    groupedItemsResult = (IEnumerable)method.Invoke(queryableSource.Provider, new object[] { expression });
                    queryableSource = Queryable.AsQueryable(groupedItemsResult);

                    expression = expression.AddOrderBy(queryableSource.ElementType, queryableSource.ElementType.GetProperty("Key"), ListSortDirection.Ascending);

                    groupedItemsResult = (IEnumerable)method.Invoke(queryableSource.Provider, new object[] { expression });

                    foreach (var subItemsGroup in groupedItemsResult)
                    {
                        FillOrderedMembers(list, (IEnumerable)subItemsGroup, level + 1, maxLevel);
                    }
                }
            }
            else
            {
                // At the last member position the ordered lists are flattened into the output in
                // order.
                foreach (var grouping in orderedList)
                {
                    foreach (var item in (IEnumerable)grouping)
                    {
                        list.Add(item);
                    }
                }
            }
        }

        IList CreateGenericList(Type genericType)
        {
            Type generic = typeof(List<>);
            Type genericList = generic.MakeGenericType(new[] { genericType });
            // Creates a List of the runtime row type so BuildGroups can collect rows of that type.
            return (IList)Activator.CreateInstance(genericList);
        }

        /// <summary>
        /// Places each member's rows relative to its children: when the member is a parent key in
        /// groups, its children are built recursively after it when ParentInFront, else before it.
        /// E.g. P with children C1 and C2 gives [P], [C1], [C2] or [C1], [C2], [P].
        /// </summary>
        void BuildGroups(Dictionary<string, List<object>> groups, IList orderedList, IList groupItems, int level, Type itemsType)
        {
            List<string> groupedItems = new List<string>();
            IList groupedList = null;

            foreach (var item in groupItems)
            {
                string memberParentValue = (string)itemsType.GetProperty("Member" + level).GetValue(item, null);
                // A member value already seen appends the row to the list created most recently.
                if (groupedItems.Contains(memberParentValue))
                {
                    groupedList.Add(item);
                }
                else
                {
                    groupedList = CreateGenericList(itemsType);

                    groupedItems.Add(memberParentValue);

                    List<object> mp;
                    if (groups.TryGetValue(memberParentValue, out mp))
                    {
                        if (ParentInFront)
                        {
                            orderedList.Add(groupedList);
                            groupedList.Add(item);

                            BuildGroups(groups, orderedList, mp, level, itemsType);
                        }
                        else
                        {
                            BuildGroups(groups, orderedList, mp, level, itemsType);

                            groupedList.Add(item);
                            orderedList.Add(groupedList);
                        }
                    }
                    else
                    {
                        // A member with no children gets its own list in place.
                        orderedList.Add(groupedList);
                        groupedList.Add(item);
                    }
                }
            }
        }

        #endregion Private methods
    }
}
