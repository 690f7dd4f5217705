/*
 * Turns a flat collection of objects into an OLAP-style cube and computes crosstab results by
 * scanning every record. Each property of the item type can become a dimension, a measure, or
 * both. The schema load finds or builds the cube metadata for the item type. The dimension and
 * measure loads then create one hierarchy or measure per included property. The member load walks
 * all records once per hierarchy, creating members and storing each record's value and member
 * names in a record-by-column table. Result generation builds row and column tuples from the area
 * view models, filters each record, and folds its measure value into every cell whose tuples it
 * matches.
 */
namespace Infragistics.Olap.FlatData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;
    using System.Reflection;
    using System.ComponentModel.DataAnnotations;
    using Infragistics.Olap.DataSources;
    using Tuple = Infragistics.Olap.Data.Base.Tuple;

    /// <summary>
    /// Provides flat data model for discovering cube metadata and loading data using <see cref="IFlatDataConnectionSettings"/> settings object.
    /// </summary>
    public class FlatDataModelProvider : DataProviderBase, ISupportsMeasureAggregations
    {
        #region Members

        /// <summary>
        /// Cube metadata keyed by cube. InitializeCube swaps in a new cube key on every rebuild,
        /// and the load and result methods index this map directly, so a cube missing from it makes
        /// them throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ICube, CubeMetadata> _cubesMetadata = new Dictionary<ICube, CubeMetadata>();
        /// <summary>
        /// Descriptors consulted by GetHierarchyDescriptor after those given in dimension metadata;
        /// the second constructor replaces this list.
        /// </summary>
        private readonly List<HierarchyDescriptor> _hierarchyDescriptors = new List<HierarchyDescriptor>();
        /// <summary>
        /// Cache of each property's custom attributes, filled by GetFieldMetadata so reflection
        /// runs once per property.
        /// </summary>
        private readonly Dictionary<PropertyInfo, object[]> _fieldsMetaAttributes = new Dictionary<PropertyInfo, object[]>();
        /// <summary>
        /// Built-in hierarchy descriptors keyed by property type; only DateTime gets one, created
        /// on first need and reused afterwards.
        /// </summary>
        private readonly Dictionary<Type, HierarchyDescriptor> _internalHierarchyDescriptors = new Dictionary<Type, HierarchyDescriptor>();


        private readonly IFlatDataConnectionSettings _settings;
        /// <summary>
        /// Created empty on first read of MeasureAggregations.
        /// </summary>
        private Dictionary<IMeasureViewModel, MeasureAggregator> _measureAggregations;
        private List<CubeMetadata> _cubesSettings;
        private DataSourceHelper _dataManager;
        /// <summary>
        /// Last axes built by GenerateResult; each call overwrites both.
        /// </summary>
        private ResultAxis _columnAxis;
        private ResultAxis _rowAxis;
        private AggregationContext _aggregationContext;

        #endregion //Members


        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataModelProvider"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="ArgumentException">if settings parameter is not instance of <see cref="IFlatDataConnectionSettings"/>.</exception>
        public FlatDataModelProvider(IConnectionSettings settings)
        {
            IFlatDataConnectionSettings flattenedDataSettings;
            // Any settings object that isn't flat-data settings is rejected here, so the provider
            // always holds flat-data settings.
            if ((flattenedDataSettings = settings as IFlatDataConnectionSettings) == null)
            {
                throw new ArgumentException("Cannot create instance of FlatDataModelProvider with propvided parameter.", "settings");
            }
            this._settings = flattenedDataSettings;
            // Each later change of the items source builds a new data helper and reloads the
            // schema; a change to null returns early and keeps the previous helper.
            this._settings.ItemsSourceChanged += (sender, args) =>
                {
                    if (this._settings.ItemsSource == null)
                    {
                        return;
                    }

                    this._dataManager = new DataSourceHelper(this._settings.ItemsSource);
                    this.LoadSchemaAsync();
                };

            // A source present at construction only gets a helper; the schema loads when
            // LoadSchemaAsync is called.
            if (this._settings.ItemsSource != null)
                this._dataManager = new DataSourceHelper(this._settings.ItemsSource);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatDataModelProvider"/> class with pre-defined cubes metadata and hierarchy descriptors.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="cubesMetadata">Pre-defined cubes metadata.</param>
        /// <param name="hierarchyDescriptors">Pre-defined set of hierarchy descriptors.</param>
        public FlatDataModelProvider(IConnectionSettings settings, Dictionary<ICube, CubeMetadata> cubesMetadata, IEnumerable<HierarchyDescriptor> hierarchyDescriptors)
            : this(settings)
        {
            // These run after the chained constructor, so the change handler it subscribed sees
            // the pre-defined metadata and descriptors.
            this._cubesMetadata = cubesMetadata;
            this._hierarchyDescriptors = new List<HierarchyDescriptor>(hierarchyDescriptors);
        }
        /// <summary>
        /// Per-measure aggregator overrides, created empty on first read.
        /// </summary>
        public Dictionary<IMeasureViewModel, MeasureAggregator> MeasureAggregations
        {
            get
            {
                if (this._measureAggregations == null)
                {
                    this._measureAggregations = new Dictionary<IMeasureViewModel,MeasureAggregator>();
                }

                return this._measureAggregations;
            }
        }
        /// <summary>
        /// Evaluates aggregators while cells are computed; created with defaults on first read
        /// unless a context was set.
        /// </summary>
        public AggregationContext AggregationContext
        {
            get
            {
                if (this._aggregationContext == null)
                {
                    this._aggregationContext = new AggregationContext();
                }

                return this._aggregationContext;
            }
            set
            {
                this._aggregationContext = value;
            }
        }
        #endregion //Constructors

        #region Base Members

        /// <summary>
        /// Gets the connection settings.
        /// </summary>
        /// <value>The connection settings.</value>
        public override IConnectionSettings ConnectionSettings
        {
            get
            { return this._settings; }
        }

        #endregion //Base Members
        /// <summary>
        /// Gets or sets which members of the items become dimensions and measures.
        /// </summary>
        public DimensionsGenerationMode DimensionsGenerationMode { get; set; }

        /// <summary>
        /// Gets or sets whether the members of a level keep the order of the items; otherwise they are sorted by caption.
        /// </summary>
        public bool PreserveMembersOrder { get; set; } = true;

        protected internal List<HierarchyDescriptor> HierarchyDescriptors
        {
            get
            {
                return this._hierarchyDescriptors;
            }
        }

        /// <summary>
        /// Metadata entries matched to the item type by DataTypeFullName during schema load;
        /// InitializeCube adds a new entry when none matches.
        /// </summary>
        protected internal List<CubeMetadata> CubesSettings
        {
            get
            {
                if (this._cubesSettings == null)
                {
                    this._cubesSettings = new List<CubeMetadata>();
                }

                return this._cubesSettings;
            }
        }

        protected internal Dictionary<ICube, CubeMetadata> CubesMetadata
        {
            get
            {
                return this._cubesMetadata;
            }
        }
        /// <summary>
        /// Returns null instead of throwing for a cube with no metadata.
        /// </summary>
        public CubeMetadata GetCubeMetadata(ICube cube)
        {
            CubeMetadata metadata;

            if (this._cubesMetadata.TryGetValue(cube, out metadata))
                return metadata;

            return null;
        }

        #region Overrides

        /// <summary>
        /// Flat data has no measure groups, so this completes at once with no result.
        /// </summary>
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            this.OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(null, false, null));
        }

        /// <summary>
        /// Does nothing and raises no completion event.
        /// </summary>
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        { }

        public override void LoadMeasuresAsync(ICube cube)
        {
            // The cube must have metadata from InitializeCube; properties excluded there are
            // skipped below and never become measures.
            CubeMetadata metadata = this._cubesMetadata[cube];
            PropertyInfo[] dataProperties = this._dataManager.GetDataProperties();
            foreach (PropertyInfo dataPropertyField in dataProperties)
            {
                string measureCaption = dataPropertyField.Name;

                if (!metadata.DimensionNames.Contains(measureCaption))
                    continue;

                Type type = dataPropertyField.PropertyType;
                // Only these numeric types, and their nullable forms, become measures, besides
                // members the metadata marks as measures. Every measure starts with Sum, and LoadMeasuresAsync may be used only after
                // InitializeCube has filled DimensionNames.
                if ((type == typeof(decimal)) || (type == typeof(float)) || (type == typeof(double)) || (type == typeof(int)) || (type == typeof(long)) || (type == typeof(short)) ||//Native types
                    (type == typeof(decimal?)) || (type == typeof(float?)) || (type == typeof(double?)) || (type == typeof(int?)) || (type == typeof(long?)) || (type == typeof(short?)) || //Nullable types
                    metadata.DimensionSettings.Any(d => d.SourcePropertyName == dataPropertyField.Name && d.DimensionType == DimensionType.Measure)
                    )
                {
                    // Caption precedence: the property name, then a non-empty Display attribute
                    // name, then the DisplayName of the first dimension setting for the property,
                    // which wins even when empty.
                    DisplayAttribute displayAttribute = (DisplayAttribute)this.GetFieldMetadata(typeof(DisplayAttribute), dataPropertyField, this._fieldsMetaAttributes);

                    if (displayAttribute != null && !string.IsNullOrEmpty(displayAttribute.Name))
                        measureCaption = displayAttribute.Name;

                    var dimensions = metadata.DimensionSettings.Where(fm => fm.SourcePropertyName == dataPropertyField.Name);
                    if (dimensions.Count() > 0)
                    {
                        DimensionMetadata fieldDescriptor = dimensions.First();

                        measureCaption = fieldDescriptor.DisplayName;
                    }
                    // Name, unique name and source all equal the property name. CalculateData
                    // relies on this to find the measure's column in DimensionNames and its
                    // property through the data helper.
                    Measure measure = new Measure(dataPropertyField.Name, dataPropertyField.Name, measureCaption, dataPropertyField.Name, string.Empty, MeasureAggregator.Sum);
                    AddMeasure(cube as Cube, measure);
                }
            }

            // Completion carries the cube so listeners can tell which cube's measures arrived.
            this.OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(null, false, cube));
        }

        public override void LoadMembersAsync(ICube cube, IMember member)
        {
            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, member));
        }

        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            // Children are attached only once, while the filter member isn't loaded and its member
            // has no children yet.
            if (!filterMember.IsLoaded && filterMember.Member.Members.Count == 0)
            {
                ILevel memberLevel = filterMember.Member.ParentLevel;

                // Requires a level one deeper in the same hierarchy, since First throws if none
                // exists. The children are that level's members whose parent unique name equals
                // this member's, e.g. "[OrderDate].[All Periods].[2020]" under "[OrderDate].[All
                // Periods]".
                var childLevel = memberLevel.ParentHierarchy.Levels.Where((l) => l.Depth == memberLevel.Depth + 1).First();

                foreach (IMember member in childLevel.Members)
                {
                    if (filterMember.Member.UniqueName == member.ParentUniqueName)
                    {
                        AddMember((Member)filterMember.Member, member);
                    }
                }
            }

            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
        }

        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            IHierarchy hierarchy = level.ParentHierarchy;

            CubeMetadata metadata = this._cubesMetadata[cube];

            // Builds members for the whole hierarchy in one pass, whichever level was asked for.
            // LoadedDimensions then makes later calls for any of its levels only raise the
            // completion event.
            if (!metadata.LoadedDimensions.Contains(hierarchy.UniqueName))
            {
                // The helper takes the metadata's member names only when it has none yet.
                if (this._dataManager.MemberNames == null)
                    this._dataManager.MemberNames = metadata.MemberNames;
                PropertyInfo propertyInfo = this._dataManager.GetProperty(hierarchy.Name);

                // The DisplayFormat attribute gives the default format; a dimension setting for
                // the property overrides it per record below.
                DisplayFormatAttribute displayFormatAttribute = (DisplayFormatAttribute)this.GetFieldMetadata(typeof(DisplayFormatAttribute), propertyInfo, this._fieldsMetaAttributes);

                string displayFormat = string.Empty;
                if (displayFormatAttribute!=null)
                {
                    displayFormat = displayFormatAttribute.DataFormatString;
                }

                int recordsCount = this._dataManager.TotalRecordCount; 
                DataObjectMetadata[,] objectMetadata = metadata.MetadataObjects;

                // Resolved once per hierarchy; it decides below whether a record contributes the
                // whole item or just this property's value.
                HierarchyDescriptor hierarchyDescriptor = this.GetHierarchyDescriptor(propertyInfo);

                for (int recordIndex = 0; recordIndex < recordsCount; recordIndex++)
                {
                    object record = this._dataManager.GetRecord(recordIndex);
                    object propertyValue;

                    // Generic descriptors and descriptors given in dimension metadata compute
                    // their levels from the whole item, so they receive the record. Other
                    // descriptors, and the no-descriptor case, receive only the property value.
                    if (hierarchyDescriptor != null && (hierarchyDescriptor.GetType().IsGenericType || this.IsDimensionHierarchy(hierarchyDescriptor)))
                    {
                        propertyValue = record;
                    }
                    else
                    {
                        propertyValue = propertyInfo.GetValue(record, null);
                    }

                    DimensionMetadata fieldDescriptor = null;
                    var dimensions = metadata.DimensionSettings.Where(fm => fm.SourcePropertyName == propertyInfo.Name);
                    if (dimensions.Count() > 0)
                    {
                        fieldDescriptor = dimensions.First();

                        displayFormat = fieldDescriptor.DisplayFormat;
                    }

                    // Without a dimension setting, a new DimensionMetadata carries the attribute
                    // format and the property name, so every stored entry has a DimensionMetadata.
                    if (fieldDescriptor == null)
                    {
                        fieldDescriptor = new DimensionMetadata { DisplayFormat = displayFormat, SourcePropertyName = propertyInfo.Name };
                    }
                    DataObjectMetadata instaceMetadata = new DataObjectMetadata()
                    {
                        DataObject = propertyValue,
                        DimensionMetadata = fieldDescriptor
                    };

                    // DimensionIndexes is keyed by "[PropertyName]", which equals the dimension's
                    // unique name from CreateDimension. Each record's entry therefore lands in
                    // this dimension's column of the record table.
                    objectMetadata[recordIndex, metadata.DimensionIndexes[hierarchy.ParentDimension.UniqueName]] = instaceMetadata;

                    // A null value is still stored but adds no member, so that record matches no
                    // member of this hierarchy.
                    if (propertyValue != null)
                    {
                        this.UpdateHierarchyMembers(hierarchy, hierarchyDescriptor, instaceMetadata);
                    }

                }
                metadata.LoadedDimensions.Add(hierarchy.UniqueName);
                // When order isn't preserved, each level's members are sorted by caption with
                // current-culture comparison; otherwise they keep the order in which records first
                // produced them.
                if (!metadata.PreserveMembersOrder)
                {
                    foreach (ILevel hierarchyLevel in hierarchy.Levels)
                    {
                        ((Level)hierarchyLevel).MembersCollection.Sort((a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCulture));
                    }
                }
            }

            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));
        }

        public override void LoadSchemaAsync()
        {
            // With no helper or no records this returns without raising LoadSchemaCompleted.
            if (this._dataManager == null || this._dataManager.TotalRecordCount == 0)
                return;

            // In Property mode the helper gets no member names. Otherwise it gets the source
            // property names of every setting for this item type, e.g. settings naming "Region"
            // and "Sales" yield ["Region", "Sales"].
            this._dataManager.MemberNames = this.DimensionsGenerationMode == DimensionsGenerationMode.Property ? null
                : this.CubesSettings.Where(c => c.DataTypeFullName == this._dataManager.CachedType.FullName).SelectMany(c => c.DimensionSettings).Select(d => d.SourcePropertyName).ToList();
            // Must run before the loop below, since it may add the cube metadata whose settings
            // are copied there.
            this.InitializeCube();
            // Filter view models load members through providers of their own that share the cube
            // metadata, so the settings travel with it.
            foreach (CubeMetadata cubeMetadata in this._cubesMetadata.Values)
            {
                cubeMetadata.PreserveMembersOrder = this.PreserveMembersOrder;
                cubeMetadata.MemberNames = this._dataManager.MemberNames;
            }
            // The schema carried by the event is empty; LoadCubesAsync is what fills one with
            // cubes.
            OlapSchema schema = new OlapSchema();
            this.OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, null, false, schema));
        }

        public override void LoadCubesAsync(string catalogName)
        {
            OlapSchema schema = new OlapSchema();
            // Every cube key becomes part of the schema; the keys must be Cube instances for this
            // loop's cast.
            foreach (Cube cube in this._cubesMetadata.Keys)
            {
                AddCube(schema, cube);
            }
            this.OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, null, false, schema));
        }

        public override void LoadDimensionsAsync(ICube cube)
        {
            CubeMetadata metadata = this._cubesMetadata[cube];
            PropertyInfo[] dataProperties = this._dataManager.GetDataProperties();

            for (int fieldIndex = 0; fieldIndex < dataProperties.Length; fieldIndex++)
            {
                PropertyInfo field = dataProperties[fieldIndex];
                string columnName = field.Name;

                // Properties excluded at schema load are skipped.
                if (!metadata.DimensionNames.Contains(columnName))
                    continue;

                // Properties the settings mark as measures are skipped. An unmarked numeric
                // property therefore becomes both a dimension here and a measure in
                // LoadMeasuresAsync.
                if (metadata.DimensionSettings.Any(d => d.SourcePropertyName == columnName && d.DimensionType == DimensionType.Measure))
                    continue;

                DisplayAttribute displayAttribute = (DisplayAttribute)this.GetFieldMetadata(typeof(DisplayAttribute), field, this._fieldsMetaAttributes);
                // Same caption precedence as for measures: property name, Display attribute name,
                // then the dimension setting's DisplayName.
                string caption = (displayAttribute != null && !string.IsNullOrEmpty(displayAttribute.Name)) ? displayAttribute.Name : columnName;

                var dimensions = metadata.DimensionSettings.Where(fm => fm.SourcePropertyName == field.Name);
                if (dimensions.Count() > 0)
                {
                    DimensionMetadata fieldDescriptor = dimensions.First();

                    caption = fieldDescriptor.DisplayName;
                }

                IDimension dimension = CreateDimension(cube, columnName, caption);

                HierarchyDescriptor hierarchyDescriptor = this.GetHierarchyDescriptor(field);

                // The hierarchy gets the descriptor's levels, or a single level of its own when no
                // descriptor applies.
                CreateDimensionHierarchy(dimension, hierarchyDescriptor, columnName, caption);
            }

            this.OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(null, false, cube));
        }
        #endregion //Overrides

        #region Static Methods

        /// <summary>
        /// Flips the expanded state of the filter member.
        /// </summary>
        internal static void SwitchMember(IFilterMember filterMember)
        {
            filterMember.IsExpanded = !filterMember.IsExpanded;
        }

        #endregion //Static Members

        #region Generate Result

        /// <summary>
        /// Builds both axes, sizes the grid from their tuple counts with at least one row and
        /// column, and lets CalculateData fill it. For example, 3 row tuples and 4 column tuples
        /// give a 3×4 grid, and cells that no record reaches stay null.
        /// </summary>
        internal Result GenerateResult(AreaItemsCollection measures, AreaItemsCollection rows, AreaItemsCollection columns, AreaItemsCollection filters, ICube cube,
            IDictionary<IMeasureViewModel, MeasureAggregator> measureOperations, bool parentInFront)
        {
            this._columnAxis = this.GenerateAxis(columns, parentInFront);
            this._rowAxis = this.GenerateAxis(rows, parentInFront);

            int rowCount = _rowAxis.Tuples.Count > 0 ? _rowAxis.Tuples.Count : 1;
            int columnCount = this._columnAxis.Tuples.Count > 0 ? _columnAxis.Tuples.Count : 1;

            Cell[,] cells = new Cell[rowCount, columnCount];

            CalculateData(this._rowAxis, this._columnAxis, cube, rows, columns, filters, measures, cells, measureOperations);

            return new Result(this._rowAxis, this._columnAxis, cells);
        }

        /// <summary>
        /// Forms a cross product: each existing tuple is extended with each new member in turn. For
        /// example, 2 tuples and 3 members give 6 tuples ordered (t1,m1), (t1,m2), (t1,m3), (t2,m1)
        /// and so on. The appended member is a new Member copied field by field, so each tuple has
        /// its own object at that position.
        /// </summary>
        private static void UpdateAxis(List<ITuple> tuples, IEnumerable<IMember> axisMembersToAdd)
        {
            List<ITuple> updatedTuples = new List<ITuple>();

            foreach (ITuple tuple in tuples)
            {
                foreach (IMember axisMember in axisMembersToAdd)
                {
                    List<IMember> newMembers = new List<IMember>(tuple.Members);

                    Member newMember = new Member(
                        axisMember.Name,
                        axisMember.UniqueName,
                        axisMember.Caption,
                        axisMember.ParentUniqueName,
                        axisMember.LevelName,
                        axisMember.LevelDepth,
                        axisMember.ParentLevel,
                        axisMember.ChildCount,
                        axisMember.DrilledDown,
                        axisMember.ParentSameAsPrevious,
                        axisMember.IsTotal);

                    newMembers.Add(newMember);

                    Tuple newTuple = new Tuple(new OlapElementCollection<IMember>(newMembers));
                    updatedTuples.Add(newTuple);
                }
            }
            // Replaces the contents in place, so the caller's list ends up holding the product.
            tuples.Clear();
            tuples.AddRange(updatedTuples);
        }

        /// <summary>
        /// Maps each area item to a record-table column: a filter view model with a hierarchy gives
        /// its dimension index, and the measure list gives -1. Filter view models without a
        /// hierarchy, and other items, add nothing.
        /// </summary>
        private int[] GetDimensionCols(ICube cube, IEnumerable<IAreaItemViewModel> filterViewModels)
        {
            CubeMetadata metadata = this._cubesMetadata[cube];
            List<int> dimensionCols = new List<int>();
            foreach (IAreaItemViewModel filterVM in filterViewModels)
            {
                IFilterViewModel filter;
                if ((filter = filterVM as IFilterViewModel) != null)
                {
                    if (filter.Hierarchy != null)
                        dimensionCols.Add(metadata.DimensionIndexes[filter.Hierarchy.ParentDimension.UniqueName]);
                }
                else
                {
                    IMeasureListViewModel measure;
                    if ((measure = filterVM as IMeasureListViewModel) != null)
                        dimensionCols.Add(-1);
                }

            }

            return dimensionCols.ToArray();
        }

        /// <summary>
        /// Reads and caches all of the property's attributes, inherited ones included. Returns the
        /// first whose runtime type equals the requested type exactly, so subclasses don't match,
        /// or null when none does.
        /// </summary>
        private Attribute GetFieldMetadata(Type metaAttributeType, PropertyInfo propertyInfo, Dictionary<PropertyInfo, object[]> cacheCollection)
        {
            object[] customAttributes;
            if (!cacheCollection.TryGetValue(propertyInfo, out customAttributes))
            {
                if (propertyInfo != null)
                {
                    customAttributes = propertyInfo.GetCustomAttributes(true);
                    cacheCollection.Add(propertyInfo, customAttributes);
                }
            }
            foreach (Attribute attribute in customAttributes)
            {
                if (attribute.GetType() == metaAttributeType)
                {
                    return attribute;
                }
            }

            return null;
        }

        /// <summary>
        /// A record matches when the filter list is null or empty, or when a selected member's
        /// unique name is among the record's member names for that column. Unselected members are
        /// skipped. A partially selected member (IsSelected null) that the record belongs to is
        /// decided by its own child filter members. Returns false when no member decides a match.
        /// </summary>
        private bool MatchChildFilters(DataObjectMetadata[,] index, int row, int filterColumnIndex, IList<IFilterMember> filterMembers)
        {
            if (filterMembers != null && filterMembers.Count > 0)
            {
                foreach (IFilterMember filterMember in filterMembers)
                {
                    if (filterMember.IsSelected == false)
                        continue;

                    if (index[row, filterColumnIndex].MemberNames.Contains(filterMember.Member.UniqueName))
                    {
                        if (filterMember.IsSelected == true)
                            return true;
                        else
                            return MatchChildFilters(index, row, filterColumnIndex, filterMember.FilterMembers);

                    }
                }
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// A record passes only if every filter view model in the area matches. Items that aren't
        /// filter view models, such as the measure list, impose nothing.
        /// </summary>
        private bool MatchFilterForRow(DataObjectMetadata[,] index, int row, int[] filtersAreaColums, AreaItemsCollection filters)
        {
            for (int filterIndex = 0; filterIndex < filtersAreaColums.Length; filterIndex++)
            {
                IFilterViewModel filterViewModel = filters[filterIndex] as IFilterViewModel;
                int dimensionCol = filtersAreaColums[filterIndex];


                if (filterViewModel != null && !MatchChildFilters(index, row, dimensionCol, filterViewModel.FilterMembers))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the index of every tuple whose members all appear in the record's member names
        /// for their columns; a -1 column (the measure list) matches any member. Member names hold
        /// every level a record reaches, so one record can match both a year tuple and a month
        /// tuple of the same hierarchy.
        /// </summary>
        private int[] GetIntersectionTuplesIndexes(DataObjectMetadata[,] index, ResultAxis axis, int[] areaColumns, int row)
        {
            List<int> tuples = new List<int>();
            for (int tupleIndex = 0; tupleIndex < axis.Tuples.Count; tupleIndex++)
            {
                ITuple tuple = axis.Tuples[tupleIndex];
                bool matchesTuple = true;

                for (int memberIndex = 0; memberIndex < areaColumns.Length; memberIndex++)
                {
                    int dimensionIndex = areaColumns[memberIndex];

                    if (dimensionIndex != -1 && !index[row, dimensionIndex].MemberNames.Contains(tuple.Members[memberIndex].UniqueName))
                    {
                        matchesTuple = false;
                        break;
                    }
                }
                if (matchesTuple)
                {
                    tuples.Add(tupleIndex);
                }
            }
            return tuples.ToArray();

        }

        /// <summary>
        /// Scans each record once: filters it, finds its matching row and column tuples, and folds
        /// its measure value into each intersected cell. The cell's previous value serves as the
        /// running aggregate.
        /// </summary>
        private void CalculateData(ResultAxis rowAxis, ResultAxis columnsAxis, ICube cube, AreaItemsCollection rows, AreaItemsCollection columns, AreaItemsCollection filters,
            AreaItemsCollection measures, Cell[,] cells, IDictionary<IMeasureViewModel, MeasureAggregator> measureOperations)
        {
            // Without measures, every cell stays null.
            if (measures.Count == 0)
                return;

            int[] dimensionsInRowAreaCols = GetDimensionCols(cube, rows);
            int[] dimensionsInColumnsAreaCols = GetDimensionCols(cube, columns);
            int[] dimensionsInFiltersAreaCols = GetDimensionCols(cube, filters);

            // For each measure area item, holds its position in DimensionNames. This equals its
            // record-table column because InitializeCube numbers both together; non-measure items
            // keep 0.
            int[] measuresDataTypeCols = new int[measures.Count];
            CubeMetadata metadata = this._cubesMetadata[cube];

            List<string> dimensionNames = metadata.DimensionNames;

            for (int areaIndex = 0; areaIndex < measures.Count; areaIndex++)
            {
                IMeasureViewModel measure = measures[areaIndex] as IMeasureViewModel;
                if (measure != null)
                {
                    for (int DimensionNameIndex = 0; DimensionNameIndex < dimensionNames.Count; DimensionNameIndex++)
                    {
                        if (dimensionNames[DimensionNameIndex] == measure.Measure.Name)
                        {
                            measuresDataTypeCols[areaIndex] = DimensionNameIndex;
                            break;
                        }
                    }
                }
            }

            //index of columns area where IMeasureListViewModel is placed
            int measureListPosition = -1;

            //indication if IMeasureListViewModel is col in columns area. 
            //If its row in rows area value should be false
            bool measureListInColumnAsis = true;

            // With more than one measures-area item, the axes carry measure-list members, so the
            // list's position is found, columns before rows. Otherwise every cell uses item 0.
            if (measuresDataTypeCols.Length > 1)
            {
                bool found = false;


                //recognize in which area is placed MeasureListViewModel
                for (int i = 0; i < columns.Count; i++)
                {
                    IMeasureListViewModel measureList = columns[i] as IMeasureListViewModel;
                    if (measureList != null)
                    {
                        measureListPosition = i;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        IMeasureListViewModel measureList = rows[i] as IMeasureListViewModel;
                        if (measureList != null)
                        {
                            measureListPosition = i;
                            measureListInColumnAsis = false;
                            break;
                        }
                    }
                }

            }

            // Columns follow DimensionIndexes: hierarchy columns are filled by LoadMembersAsync,
            // measure columns lazily below.
            DataObjectMetadata[,] index = metadata.MetadataObjects;

            for (int indexRowsCount = 0; indexRowsCount < index.GetLength(0); indexRowsCount++)
            {
                //determind if the data in the  row should be included in the crosstable results

                bool rowPassFilterCriteria = MatchFilterForRow(index, indexRowsCount, dimensionsInFiltersAreaCols, filters);
                if (rowPassFilterCriteria)
                {
                    rowPassFilterCriteria &= MatchFilterForRow(index, indexRowsCount, dimensionsInRowAreaCols, rows);
                    if (rowPassFilterCriteria)
                    {
                        rowPassFilterCriteria &= MatchFilterForRow(index, indexRowsCount, dimensionsInColumnsAreaCols, columns);
                    }
                }
                if (rowPassFilterCriteria)
                {
                    int[] matchMembersRowAxisIndexes = GetIntersectionTuplesIndexes(index, rowAxis, dimensionsInRowAreaCols, indexRowsCount);
                    int[] matchMembersColumnAxisIndexes = GetIntersectionTuplesIndexes(index, columnsAxis, dimensionsInColumnsAreaCols, indexRowsCount);

                    for (int rowXMembersIndex = 0; rowXMembersIndex < matchMembersRowAxisIndexes.Length; rowXMembersIndex++)
                    {
                        int rowXInd = matchMembersRowAxisIndexes[rowXMembersIndex];
                        ITuple rowXTuple = rowAxis.Tuples[rowXInd];
                        for (int columnXMembersIndex = 0; columnXMembersIndex < matchMembersColumnAxisIndexes.Length; columnXMembersIndex++)
                        {
                            int colXInd = matchMembersColumnAxisIndexes[columnXMembersIndex];
                            ITuple columnXTuple = columnsAxis.Tuples[colXInd];

                            int measureViewModelIndex = 0;
                            if (measuresDataTypeCols.Length > 1)
                            {
                                // The tuple member at the measure-list position names the cell's
                                // measure. The last measure whose unique name matches is used, and
                                // index 0 if none matches.
                                string measureUniqueName = measureListInColumnAsis ? columnXTuple.Members[measureListPosition].UniqueName : rowXTuple.Members[measureListPosition].UniqueName;
                                for (int measuresIndex = 0; measuresIndex < measures.Count; measuresIndex++)
                                {
                                    IMeasureViewModel measureViewModel = measures[measuresIndex] as IMeasureViewModel;
                                    if (measureViewModel != null && measureViewModel.Measure.UniqueName == measureUniqueName)
                                    {
                                        measureViewModelIndex = measuresIndex;
                                    }
                                }
                            }
                            IMeasureViewModel currentMeasure = ((IMeasureViewModel)measures[measureViewModelIndex]);
                            DataObjectMetadata instaceMetadata;
                            // First use of a measure loads its values for all records into its
                            // column, leaving entries that are already filled. It then marks the
                            // measure loaded so later cells reuse the values.
                            if (!metadata.LoadedMeasures.Contains(currentMeasure.Measure.UniqueName))
                            {
                                PropertyInfo propertyInfo = this._dataManager.GetProperty(currentMeasure.Measure.UniqueName);

                                DisplayFormatAttribute displayFormatAttribute = (DisplayFormatAttribute)this.GetFieldMetadata(typeof(DisplayFormatAttribute), propertyInfo, this._fieldsMetaAttributes);

                                string displayFormat = string.Empty;
                                if (displayFormatAttribute != null)
                                {
                                    displayFormat = displayFormatAttribute.DataFormatString;
                                }

                                int recordsCount = this._dataManager.TotalRecordCount;
                                for (int recordIndex = 0; recordIndex < recordsCount; recordIndex++)
                                {
                                    // An existing entry, such as one written when the same
                                    // property loaded members as a dimension, is kept as is.
                                    instaceMetadata = index[recordIndex, measuresDataTypeCols[measureViewModelIndex]];
                                    if (instaceMetadata == null)
                                    {
                                        object record = this._dataManager.GetRecord(recordIndex);
                                        object propertyValue = propertyInfo.GetValue(record, null);
                                        DimensionMetadata fieldDescriptor = null;
                                        var dimensions = metadata.DimensionSettings.Where(fm => fm.SourcePropertyName == propertyInfo.Name);
                                        if (dimensions.Count() > 0)
                                        {
                                            fieldDescriptor = dimensions.First();

                                            // A dimension setting's format overrides the attribute
                                            // format, as in LoadMembersAsync.
                                            displayFormat = fieldDescriptor.DisplayFormat;
                                        }

                                        if (fieldDescriptor == null)
                                        {
                                            fieldDescriptor = new DimensionMetadata { DisplayFormat = displayFormat, SourcePropertyName = propertyInfo.Name };
                                        }
                                        instaceMetadata = new DataObjectMetadata()
                                        {
                                            DataObject = propertyValue,
                                            DimensionMetadata = fieldDescriptor
                                        };

                                        index[recordIndex, measuresDataTypeCols[measureViewModelIndex]] = instaceMetadata;
                                    }
                                }
                                metadata.LoadedMeasures.Add(currentMeasure.Measure.UniqueName);
                            }
                            instaceMetadata = index[indexRowsCount, measuresDataTypeCols[measureViewModelIndex]];
                            // Null measure values are skipped and leave the cell unchanged.
                            if (instaceMetadata.DataObject != null)
                            {
                                MeasureAggregator operation = currentMeasure.Measure.Aggregator;

                                // An override in measureOperations replaces the measure's own
                                // aggregator.
                                if (measureOperations.ContainsKey(currentMeasure))
                                {
                                    operation = measureOperations[currentMeasure];
                                }

                                object previousValue = (cells[rowXInd, colXInd] != null) ? cells[rowXInd, colXInd].Value : null;
                                // The aggregator receives the record's value and the cell's
                                // current value, which is null for the first record reaching the
                                // cell. For a summing aggregator, records 5 and 7 reaching one
                                // cell give 5 and then 12.
                                object result = this.AggregationContext.Evaluate(operation, new[] { index[indexRowsCount, measuresDataTypeCols[measureViewModelIndex]].DataObject, previousValue });

                                if (result != null)
                                {
                                    string resultString = result.ToString();

                                    // With a display format the result is argument 0, e.g.
                                    // "{0:N2}" turns 12 into "12.00" under an English culture;
                                    // otherwise ToString is used.
                                    if (!string.IsNullOrEmpty(instaceMetadata.DimensionMetadata.DisplayFormat))
                                        resultString = string.Format(instaceMetadata.DimensionMetadata.DisplayFormat, result);

                                    cells[rowXInd, colXInd] = new Cell(result, resultString);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion //Generate Result

        #region Private Members

        /// <summary>
        /// Reuses the settings entry whose DataTypeFullName matches the item type, or creates one,
        /// and gives it a Cube keyed in _cubesMetadata. It then rebuilds the list of included
        /// properties. Reusing an entry replaces its cube, clears its loaded dimensions and
        /// measures, and allocates a new records × properties table, so later loads refill from
        /// current data.
        /// </summary>
        private void InitializeCube()
        {
            PropertyInfo[] dataProperties = this._dataManager.GetDataProperties();
            CubeMetadata metadata = null;

            var cubeDescriptors = this.CubesSettings.Where(c => c.DataTypeFullName == this._dataManager.CachedType.FullName);

            if (cubeDescriptors.Count() > 0)
            {
                metadata = cubeDescriptors.First();
            }

            string cubeCaption = this._dataManager.CachedType.Name;
            if (metadata != null)
            {
                // An entry with an empty DisplayName falls back to the item type's name.
                cubeCaption = string.IsNullOrEmpty(metadata.DisplayName) ? this._dataManager.CachedType.Name : metadata.DisplayName;
            }

            int recordsCount = this._dataManager.TotalRecordCount;

            if (metadata == null)
            {
                Cube cube = new Cube(this._dataManager.CachedType.Name, cubeCaption, this._dataManager.CachedType.Name);
                metadata = new CubeMetadata(cube, recordsCount, dataProperties.Length) { DataTypeFullName = this._dataManager.CachedType.FullName, DisplayName = this._dataManager.CachedType.Name };

                this.CubesSettings.Add(metadata);

                if (!this._cubesMetadata.ContainsKey(cube))
                {
                    this._cubesMetadata.Add(cube, metadata);
                }
            }
            else
            {
                if (metadata.Cube != null)
                {
                    // The old cube key is removed before the new one is added, so one entry never
                    // sits under two cubes.
                    this._cubesMetadata.Remove(metadata.Cube);
                }
                metadata.Cube = new Cube(this._dataManager.CachedType.Name, cubeCaption, this._dataManager.CachedType.Name);
                metadata.LoadedDimensions.Clear();
                metadata.LoadedMeasures.Clear();
                metadata.MetadataObjects = new DataObjectMetadata[recordsCount, dataProperties.Length];

                this._cubesMetadata.Add(metadata.Cube, metadata);
            }

            metadata.DimensionNames.Clear();
            metadata.DimensionIndexes.Clear();

            int dimensionIndex = 0;
            for (int fieldIndex = 0; fieldIndex < dataProperties.Length; fieldIndex++)
            {
                PropertyInfo field = dataProperties[fieldIndex];
                DisplayAttribute displayAttribute = (DisplayAttribute)this.GetFieldMetadata(typeof(DisplayAttribute), field, this._fieldsMetaAttributes);
                // In Metadata mode only properties named by a dimension setting are included. In
                // other modes every property is included, unless its Display attribute explicitly
                // sets AutoGenerateField to false.
                bool addDimension = this.DimensionsGenerationMode != DimensionsGenerationMode.Metadata || metadata.DimensionSettings.Any(d => d.SourcePropertyName == field.Name);
                if (displayAttribute != null)
                {
                    bool? autoGenerateField = displayAttribute.GetAutoGenerateField();
                    if (autoGenerateField == false && autoGenerateField != null)
                    {
                        addDimension = false;
                    }
                }
                if (addDimension)
                {
                    string columnName = field.Name;
                    // Indexes are keyed by the bracketed name to match dimension unique names and
                    // count only included properties. For example, included "Region" and "Sales"
                    // after an excluded "Id" get indexes 0 and 1.
                    string columnNameSafe = "[" + columnName + "]";
                    metadata.DimensionNames.Add(columnName);
                    metadata.DimensionIndexes.Add(columnNameSafe, dimensionIndex);;
                    dimensionIndex++;
                }
            }
        }

        /// <summary>
        /// With useFilter, only top-level members explicitly selected are taken. Without it,
        /// members with null selection also pass, while FillMembersRecursive still drops unselected
        /// ones.
        /// </summary>
        private void FillAxisMembers(IFilterViewModel filterViewModel, ICollection<IMember> axisMembers, bool useFilter)
        {
            if (filterViewModel != null && filterViewModel.FilterMembers != null)
            {
                foreach (IFilterMember filterMember in filterViewModel.FilterMembers)
                {
                    if (useFilter && filterMember.IsSelected != true)
                        continue;

                    FillMembersRecursive(axisMembers, filterMember);
                }
            }
        }

        /// <summary>
        /// Adds a member after its expanded children, so details precede their total. An expanded
        /// member's IsTotal is the inverse of its DrilledDown flag; a collapsed member's is false.
        /// </summary>
        private void FillMembersRecursive(ICollection<IMember> membersList, IFilterMember filterMember)
        {
            if (filterMember.IsSelected == null || filterMember.IsSelected == true)
            {
                if (filterMember.IsExpanded && filterMember.FilterMembers != null)
                {

                    foreach (IFilterMember child in filterMember.FilterMembers)
                    {
                        this.FillMembersRecursive(membersList, child);
                    }

                    SetMemberIsTotal((Member)filterMember.Member, !((Member)filterMember.Member).DrilledDown);
                }
                else
                {
                    SetMemberIsTotal((Member)filterMember.Member, false);
                }

                membersList.Add(filterMember.Member);
            }
        }

        /// <summary>
        /// Builds an axis from the area's items in order. Each filter view model contributes its
        /// selected members, falling back to partially selected ones when none is selected. The
        /// measure list contributes one member per measure. Successive items are crossed with the
        /// tuples built so far by UpdateAxis.
        /// </summary>
        private ResultAxis GenerateAxis(AreaItemsCollection filterViewModels, bool parenInFront)
        {
            if (filterViewModels == null)
            {
                // A null area throws here; an empty area yields a single blank tuple below.
                throw new ArgumentNullException("filterViewModels");
            }
            List<ITuple> newTuples = new List<ITuple>();
            foreach (IAreaItemViewModel filterVM in filterViewModels)
            {
                List<IMember> membersInArea = new List<IMember>();
                IEnumerable<IMember> newMembers = null;

                IFilterViewModel filterViewModel;
                if ((filterViewModel = filterVM as IFilterViewModel) != null)
                {
                    FillAxisMembers(filterViewModel, membersInArea, true);
                    if (membersInArea.Count == 0)
                        FillAxisMembers(filterViewModel, membersInArea, false);

                    newMembers = membersInArea.AsEnumerable();
                }

                IMeasureListViewModel measureListVM;
                if ((measureListVM = filterVM as IMeasureListViewModel) != null)
                {
                    foreach (IMeasure measure in measureListVM.Measures)
                    {
                        membersInArea.Add(new Member(measure.Name, measure.UniqueName, measure.Caption, string.Empty, string.Empty, 0, null, 0, false, false, false));
                    }

                    newMembers = membersInArea.AsEnumerable();
                }

                if (newMembers != null)
                {
                    // Reversing puts a parent before its children but also reverses sibling order;
                    // e.g. children A, B under P go from A, B, P to P, B, A.
                    if (parenInFront) newMembers = newMembers.Reverse();

                    if (newTuples.Count > 0)
                    {
                        UpdateAxis(newTuples, newMembers);
                    }
                    else
                    {
                        foreach (IMember member in newMembers)
                        {
                            Tuple tuple = new Tuple(new OlapElementCollection<IMember>(new List<IMember> { member }));
                            newTuples.Add(tuple);
                        }
                    }
                }
            }
            // Flags each member whose parent unique name equals that of the member at the same
            // position in the previous tuple; members of the first tuple are flagged false.
            ITuple previousTuple = null;

            foreach (ITuple tuple in newTuples)
            {
                int memberPosition = 0;
                foreach (IMember member in tuple.Members)
                {
                    if (previousTuple != null)
                    {
                        bool parentSameAsPrevious = previousTuple.Members[memberPosition].ParentUniqueName == member.ParentUniqueName;

                        SetMemberParentSameAsPrevious((Member)member, parentSameAsPrevious);
                    }
                    else
                    {
                        SetMemberParentSameAsPrevious((Member)member, false);
                    }

                    memberPosition++;
                }

                previousTuple = tuple;
            }

            // An empty axis still gets one tuple with a blank member, so the grid has one row or
            // column there.
            if (newTuples.Count == 0)
            {
                List<IMember> lst = new List<IMember>();
                Member member = new Member(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, null, 0, false, false, false);
                lst.Add(member);
                Tuple tuple = new Tuple(new OlapElementCollection<IMember>(lst));
                newTuples.Add(tuple);
            }

            // For each area position, the offset is one more than the deepest level depth among
            // its tuple members, then made a running sum. For example, depths up to 2 and 0 give 3
            // and 1, stored as 3 and 4; an empty area gives the single offset 1.
            int axisRowsCount = (filterViewModels.Count == 0) ? 1 : filterViewModels.Count;
            int[] axisDimensionOffset = new int[axisRowsCount];


            if (filterViewModels.Count == 0) axisDimensionOffset[0] = 1;

            for (int dimensionPositionIndex = 0; dimensionPositionIndex < filterViewModels.Count; dimensionPositionIndex++)
            {
                foreach (ITuple tuple in newTuples)
                {
                    if (tuple.Members[dimensionPositionIndex].LevelDepth >= axisDimensionOffset[dimensionPositionIndex])
                    {
                        axisDimensionOffset[dimensionPositionIndex] = tuple.Members[dimensionPositionIndex].LevelDepth + 1;
                    }
                }
            }

            int dimensionOffsetIterator = 0;
            for (int dimensionOffsetIndex = 0; dimensionOffsetIndex < axisDimensionOffset.Length; dimensionOffsetIndex++)
            {
                int dimensionOffsetValue = axisDimensionOffset[dimensionOffsetIndex];
                dimensionOffsetIterator += dimensionOffsetValue;
                axisDimensionOffset[dimensionOffsetIndex] = dimensionOffsetIterator;
            }

            return new ResultAxis(new ReadOnlyCollection<ITuple>(newTuples), axisDimensionOffset);
        }

        /// <summary>
        /// Resolves the hierarchy descriptor for a property. The first descriptor listed in any
        /// dimension setting for the property name wins. Next come the provider's descriptors in
        /// list order, and last the built-in DateTime descriptor. Returns null when nothing
        /// applies.
        /// </summary>
        private HierarchyDescriptor GetHierarchyDescriptor(PropertyInfo propertyInfo)
        {
            // A hierarchy given in the dimension's metadata comes first.
            foreach (CubeMetadata cubeMetadata in this._cubesMetadata.Values)
            {
                foreach (DimensionMetadata dimensionMetadata in cubeMetadata.DimensionSettings)
                {
                    if (dimensionMetadata.SourcePropertyName == propertyInfo.Name && dimensionMetadata.HierarchyDescriptors.Count > 0)
                    {
                        return dimensionMetadata.HierarchyDescriptors[0];
                    }
                }
            }

            foreach (HierarchyDescriptor descriptor in this.HierarchyDescriptors)
            {
                Type type = descriptor.GetType();
                // Generic descriptors match only when their type argument is the property's
                // declaring type and the property name matches. Other descriptors match by
                // property name or by the property's type.
                if (type.IsGenericType)
                {
                    Type[] typeArguments = type.GetGenericArguments();
                    Type typeHandle = typeArguments[0];

                    if (typeHandle == propertyInfo.DeclaringType)
                    {
                        if (propertyInfo.Name == descriptor.SourcePropertyName)
                        {
                            return descriptor;
                        }
                    }
                }
                else
                {
                    if (descriptor.SourcePropertyName == propertyInfo.Name
                        || descriptor.AppliesToPropertiesOfType == propertyInfo.PropertyType)
                    {
                        return descriptor;
                    }
                }
            }

            return GetHierarchyDescriptorInternal(propertyInfo);
        }

        /// <summary>
        /// True when any cube's dimension settings list this descriptor.
        /// </summary>
        private bool IsDimensionHierarchy(HierarchyDescriptor descriptor)
        {
            return this._cubesMetadata.Values.SelectMany(c => c.DimensionSettings).Any(d => d.HierarchyDescriptors.Contains(descriptor));
        }

        private HierarchyDescriptor GetHierarchyDescriptorInternal(PropertyInfo propertyInfo)
        {
            // Only the exact type DateTime gets a built-in hierarchy; every other property type,
            // nullable DateTime included, gets null.
            if (propertyInfo.PropertyType == typeof(DateTime))
            {
                HierarchyDescriptor metadata;
                if (!this._internalHierarchyDescriptors.TryGetValue(propertyInfo.PropertyType, out metadata))
                {
                    HierarchyDescriptor descriptor = new HierarchyDescriptor()
                    {
                        AppliesToPropertiesOfType = typeof(DateTime),
                    };

                    // Six levels run from a constant root down to the short date; the descriptor
                    // is cached by type and returned on later calls.
                    descriptor.AddLevel<DateTime>(dt => "All Periods", "All Periods");
                    descriptor.AddLevel<DateTime>(dt => dt.Year, "Years");
                    descriptor.AddLevel<DateTime>(dt => dt.SemesterShort(), "Semesters");
                    descriptor.AddLevel<DateTime>(dt => dt.QuarterShort(), "Quarters");
                    descriptor.AddLevel<DateTime>(dt => dt.MonthShort(), "Months");
                    descriptor.AddLevel<DateTime>(dt => dt.Date.ToShortDateString(), "Dates");

                    this._internalHierarchyDescriptors.Add(propertyInfo.PropertyType, descriptor);

                    return descriptor;
                }

                return metadata;
            }
            return null;
        }

        private IDimension CreateDimension(ICube cube, string columnName, string caption)
        {
            // The unique name is the bracketed property name, the same key InitializeCube puts in
            // DimensionIndexes.
            string columnNameSafe = "[" + columnName + "]";
            IDimension dimension = new Dimension(columnName, columnNameSafe, caption, columnName);
            AddDimension(cube as Cube, dimension);

            return dimension;
        }

        private IHierarchy CreateDimensionHierarchy(IDimension dimension, HierarchyDescriptor hierarchyDescriptor, string columnName, string caption)
        {
            // A descriptor marks the hierarchy as user-defined; without one it is a plain cube
            // attribute.
            HierarchyOrigin hierarchyOrigin = hierarchyDescriptor == null ? HierarchyOrigin.CubeAttribute : HierarchyOrigin.UserDefined;

            string columnNameSafe = "[" + columnName + "]";
            IHierarchy hierarchy = new Hierarchy(columnName, columnNameSafe, caption, columnName, columnName, columnName, dimension, string.Empty, hierarchyOrigin);

            if (hierarchyDescriptor != null)
            {
                for (int levelIndex = 0; levelIndex < hierarchyDescriptor.LevelDescriptors.Count; levelIndex++)
                {
                    HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[levelIndex];
                    string memberName = levelDescriptor.LevelName;
                    string memberNameSafe = "[" + memberName + "]";
                    // Levels are looked up by "[LevelName]" and added only once. The depth of each
                    // level is its descriptor index.
                    ILevel level = hierarchy.Levels[memberNameSafe];
                    if (level == null)
                    {
                        level = new Level(memberName, memberName, memberNameSafe, levelDescriptor.Description, levelIndex, hierarchy);
                        AddLevel((Hierarchy)hierarchy, level);
                    }
                }
            }
            else
            {
                //when there is no hierarchy descriptor
                //the hierarchy gets a single level of its own
                string levelName = hierarchy.Name;
                string levelNameSafe = "[" + levelName + "]";
                ILevel level = new Level(levelName, levelName, levelNameSafe, string.Empty, 0, hierarchy);
                AddLevel((Hierarchy)hierarchy, level);

            }

            AddHierarchy((Dimension)dimension, hierarchy);

            return hierarchy;
        }

        private void UpdateHierarchyMembers(IHierarchy hierarchy, HierarchyDescriptor hierarchyDescriptor, DataObjectMetadata dataObjectMetadata)
        {
            // Walks the descriptor's levels, building unique names down from the hierarchy's
            // unique name. Each level adds its member if new and records that member's unique name
            // in the record's member names, so one record belongs to one member on every level.
            string parentUniqueName = hierarchy.UniqueName;
            IMember member;
            if (hierarchyDescriptor != null)
            {
                for (int levelIndex = 0; levelIndex < hierarchyDescriptor.LevelDescriptors.Count; levelIndex++)
                {
                    HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[levelIndex];

                    object levelObject = levelDescriptor.GetDataFromInstance(dataObjectMetadata.DataObject);
                    string levelName = levelDescriptor.LevelName;
                    string memberName = (levelObject is string) ? (string)levelObject : levelObject.ToString();

                    // For example, hierarchy "[OrderDate]" with root value "All Periods" gives
                    // "[OrderDate].[All Periods]", and the next value 2020 gives "[OrderDate].[All
                    // Periods].[2020]".
                    string memberUniqueName = parentUniqueName + ".[" + memberName + "]";

                    string memberCaption = memberName;

                    if (levelIndex == hierarchyDescriptor.LevelDescriptors.Count - 1)
                    //Only the last (most dettailed) item has Data Format. Other are simple strings.
                    {
                        if (!string.IsNullOrEmpty(dataObjectMetadata.DimensionMetadata.DisplayFormat))
                        {
                            // DateTime values format with the current culture's date settings;
                            // other values go through string.Format with the value as argument 0.
                            if (dataObjectMetadata.DataObject is DateTime)
                            {
                                DateTime dateObject = (DateTime)dataObjectMetadata.DataObject;

                                memberCaption = dateObject.ToString(dataObjectMetadata.DimensionMetadata.DisplayFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
                            }
                            else
                            {
                                memberCaption = string.Format(dataObjectMetadata.DimensionMetadata.DisplayFormat, dataObjectMetadata.DataObject);
                            }
                        }
                    }

                    ILevel level = hierarchy.Levels[levelIndex];
                    member = level.Members[memberUniqueName];
                    // Non-last levels report one child each, and last-level members report none.
                    int childCount = (levelIndex == hierarchyDescriptor.LevelDescriptors.Count - 1) ? 0 : 1;//Only 1 child per member is supported.
                    // An existing member keeps the caption from the first record that created it.
                    if (member == null)
                    {
                        member = new Member(memberName, memberUniqueName, memberCaption, parentUniqueName, levelName, levelIndex,
                     level, childCount, false, false, false);
                        AddMember((Level)level, member);
                    }
                    dataObjectMetadata.MemberNames.Add(memberUniqueName);
                    parentUniqueName = memberUniqueName;//Reference to parent of parent is recusively saved and should be used as Parent for next level member.
                }
            }
            else
            {
                // With no descriptor the hierarchy's only level is used. The member's name and
                // unique name are the value's text, e.g. "North", and its parent is the hierarchy
                // unique name. Lookup is by that text, so records with equal text share one
                // member.
                ILevel level = hierarchy.Levels[0];
                string levelName = level.UniqueName;
                string memberName = (dataObjectMetadata.DataObject is string) ? (string)dataObjectMetadata.DataObject : dataObjectMetadata.DataObject.ToString();
                string memberCaption = memberName;
                if (!string.IsNullOrEmpty(dataObjectMetadata.DimensionMetadata.DisplayFormat))
                {
                    memberCaption = string.Format(dataObjectMetadata.DimensionMetadata.DisplayFormat, dataObjectMetadata.DataObject);
                }

                member = level.Members[memberName];
                if (member == null)
                {

                    member = new Member(memberName, memberName, memberCaption, parentUniqueName, levelName, 0, level, 0, false, false, false);

                    AddMember((Level)level, member);
                }
                dataObjectMetadata.MemberNames.Add(member.UniqueName);
            }
        }
        #endregion //Private Members
    }
}
