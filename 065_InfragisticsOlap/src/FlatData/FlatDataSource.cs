using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using System.Collections.ObjectModel;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides a default implementation of the <see cref="IDataSource"/> interface and an easy-to-work-with object model based on <see cref="FlatDataConnectionSettings"/>.
    /// </summary>
    public class FlatDataSource : DataSourceBase, ISupportFilters
    {
        #region Constants
        /// <summary>
        /// This optional brace group follows a member path in InitialValue. The lazy ".+?" stops at
        /// the first closing brace, so one match never spans two groups.
        /// </summary>
        private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
        private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
        /// <summary>
        /// One or more bracketed names, each optionally followed by a dot. "[Market
        /// District].[East]" matches as a whole, because the lazy ".+?" stops at each "]".
        /// </summary>
        private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";
        #endregion

        #region Fields
        /// <summary>
        /// Holds one aggregator per measure view model instance, keyed by reference. It is passed
        /// to GenerateResult on every build.
        /// </summary>
        private readonly Dictionary<IMeasureViewModel, MeasureAggregator> _measureOperations = new Dictionary<IMeasureViewModel, MeasureAggregator>();

        /// <summary>
        /// Cube settings given before there is a provider; they go to the provider, ahead of its own, once it exists.
        /// </summary>
        private readonly List<CubeMetadata> _pendingCubesSettings = new List<CubeMetadata>();

        private IEnumerable<IFilterExpression> _filterExpressions;
        #endregion // Fields

        #region Ctors

        /// <summary>
        /// Initializes a FlatDataSource instance.
        /// </summary>
        /// <param name="provider"></param>
        public FlatDataSource(IDataProvider provider) : base(provider) { }

        /// <summary>
        /// Initializes a FlatDataSource instance.
        /// </summary>
        public FlatDataSource() : base() { }

        #endregion // Ctors

        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the enumerable data source based on which the cube is built.
        /// </summary>
        public IEnumerable ItemsSource
        {
            // Returns null when the connection settings are missing or are not flat-data settings.
            get
            {
                if (FlatDataSettings != null)
                    return FlatDataSettings.ItemsSource;
                return null;
            }
            set
            {
                // With no flat-data settings present, this replaces ConnectionSettings with a new
                // instance rather than updating the existing one.
                if (FlatDataSettings != null)
                    FlatDataSettings.ItemsSource = value;
                else
                    ConnectionSettings = new FlatDataConnectionSettings { ItemsSource = value };
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="HierarchyDescriptor"/> used by this data source.
        /// </summary>
        public List<HierarchyDescriptor> HierarchyDescriptors
        {
            get
            {
                // Null unless DataProvider is a FlatDataModelProvider.
                if (FlatDataProvider == null)
                    return null;
                return FlatDataProvider.HierarchyDescriptors;
            }
        }

        /// <summary>
        /// Gets or sets which members of the items become dimensions and measures; it is handed to the provider when the schema loads.
        /// </summary>
        public DimensionsGenerationMode DimensionsGenerationMode { get; set; }

        /// <summary>
        /// Gets or sets whether members keep the order of the items (otherwise they are sorted by caption); it is handed to the provider when the schema loads.
        /// </summary>
        public bool PreserveMembersOrder { get; set; } = true;

        /// <summary>
        /// Gets a collection of <see cref="CubeMetadata"/> used by this data source.
        /// </summary>
        public List<CubeMetadata> CubesSettings
        {
            get
            {
                if (FlatDataProvider == null)
                    return _pendingCubesSettings;
                HandOverPendingCubesSettings();
                return FlatDataProvider.CubesSettings;
            }
        }

        /// <summary>
        /// Gets the value conditions this data source applies: all of them.
        /// </summary>
        public IEnumerable<ValueFilterCondition> SupportedValueConditions
        {
            get { return (ValueFilterCondition[])Enum.GetValues(typeof(ValueFilterCondition)); }
        }

        /// <summary>
        /// Gets the top-value conditions this data source applies: none.
        /// </summary>
        public IEnumerable<TopValueFilterCondition> SupportedTopValueConditions
        {
            get { return new TopValueFilterCondition[0]; }
        }

        /// <summary>
        /// Gets or sets the value conditions on the members of the rows and columns; setting them rebuilds the result.
        /// </summary>
        public IEnumerable<IFilterExpression> FilterExpressions
        {
            get { return _filterExpressions; }
            set
            {
                _filterExpressions = value;
                RefreshGrid();
            }
        }
        #endregion // Public

        #region Protected

        /// <summary>
        /// Gets the <see cref="FlatDataConnectionSettings"/> of the data source.
        /// </summary>
        protected FlatDataConnectionSettings FlatDataSettings { get { return ConnectionSettings as FlatDataConnectionSettings; } }

        /// <summary>
        /// Gets the <see cref="FlatDataModelProvider"/> of the data source.
        /// </summary>
        protected FlatDataModelProvider FlatDataProvider { get { return DataProvider as FlatDataModelProvider; } }
        #endregion
        #endregion // Properties

        #region Methods

        #region Public

        public override void LoadSchemaAsync()
        {
            if (FlatDataProvider != null)
            {
                FlatDataProvider.DimensionsGenerationMode = DimensionsGenerationMode;
                FlatDataProvider.PreserveMembersOrder = PreserveMembersOrder;
                HandOverPendingCubesSettings();
            }
            base.LoadSchemaAsync();
        }

        /// <summary>
        /// Adds a <see cref="HierarchyDescriptor"/> to this data source.
        /// </summary>
        /// <param name="hierarchyDescriptor"><see cref="HierarchyDescriptor"/> to add to this data source.</param>
        public void AddHierarchyDescriptor(HierarchyDescriptor hierarchyDescriptor)
        {
            // Requires a FlatDataModelProvider. Otherwise FlatDataProvider is null and this throws
            // NullReferenceException.
            FlatDataProvider.HierarchyDescriptors.Add(hierarchyDescriptor);
        }

        /// <inheritdoc/>
        public override void SwitchAxisMember(IMember axisMember)
        {
            // Columns are searched before rows, and the first match wins. A member found on both
            // axes is switched in the columns.
            IFilterMember filterMember = null;
            foreach (IAreaItemViewModel column in Columns) {
                IFilterViewModel fvm = column as IFilterViewModel;
                if (fvm != null && fvm.FilterMembers != null) {
                    filterMember = FindFilterMemberFromMember(axisMember, fvm.FilterMembers);
                    if (filterMember != null)
                        break;
                }
            }
            if (filterMember == null) {
                foreach (IAreaItemViewModel row in Rows) {
                    IFilterViewModel fvm = row as IFilterViewModel;
                    if (fvm != null && fvm.FilterMembers != null) {
                        filterMember = FindFilterMemberFromMember(axisMember, fvm.FilterMembers);
                        if (filterMember != null)
                            break;
                    }
                }
            }
            // If no filter member matches, nothing is switched and no rebuild starts.
            if (filterMember == null)
                return;

            // The switch is applied before the rebuild, so the new build sees it.
            FlatDataModelProvider.SwitchMember(filterMember);
            BuildDataAsync();
        }

        /// <inheritdoc/>
        public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            // The casts throw InvalidCastException unless the provider is a FlatDataModelProvider.
            // The argument order must match the IFilterViewModel composition.
            IFilterViewModel fvm = OlapContainer<IFilterViewModel>.Instance.Resolve(
                    DataProvider.ConnectionSettings,
                    ((FlatDataModelProvider)DataProvider).CubesMetadata,
                    ((FlatDataModelProvider)DataProvider).HierarchyDescriptors,
                    Cube,
                    hierarchy,
                    ParentInFront);
            // Members load in the background, so the returned view model may not have its members
            // yet.
            fvm.LoadFilterMembersAsync();
            return fvm;
        }

        /// <inheritdoc/>
        public override IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
        {
            // With no measure or no loaded cube, this returns null instead of resolving.
            if (measure == null || Cube == null)
                return null;

            return OlapContainer<IMeasureViewModel>.Instance.Resolve(
                DataProvider.ConnectionSettings, this, DataProvider, Cube, measure);
        }

        #endregion // Public

        #region Protected
        ///<inheritdoc/>
        protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
        {
            // This runs on the BackgroundWorker thread. The result reaches the caller only through
            // e.Result.
            e.Result = ApplyValueConditions(((FlatDataModelProvider)DataProvider).GenerateResult(
                            Measures, Rows, Columns, Filters, Cube, _measureOperations, ParentInFront));
        }

        /// <summary>
        /// Repopulates an areaItemsCollection according to the InitialValue of that collection
        /// </summary>
        /// <param name="hierarchiesCollection">Collection to be updated.</param>
        protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
            // For example, "[Market District].[East]{...}" yields one match. Only the bracketed
            // path is compared with hierarchy names.
            string initialValue = hierarchiesCollection.InitialValue;

            // no initialValue specified (no predefined columns); nothing to load, so we return here.
            if (initialValue == null) return;

            // get memeberPart expressions (i.e. [Market District].[East] in [Market District].[East] and [Market District].[East Central])
            MatchCollection memberParts = Regex.Matches(initialValue, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern);

            foreach (Match memberPart in memberParts) {
                string fullName = memberPart.Value;
                Match memberMatch = Regex.Match(fullName, PreLoadedMembersPattern);

                // The path names the hierarchy as "[Hierarchy]" or "[Dimension].[Hierarchy]",
                // exactly and case-sensitively. Paths that match no hierarchy are skipped without error.
                IHierarchy hierarchy =
                    (from item in Cube.Dimensions
                        from h in item.Hierarchies
                        select new { d = item, h }).
                        Where(c => c.h.UniqueName == memberMatch.Value || c.d.UniqueName + "." + c.h.UniqueName == memberMatch.Value)
                        .Select(c => c.h)
                        .FirstOrDefault();

                if (hierarchy != null) {
                    // This is set only when at least one path resolves to a hierarchy.
                    HasInitializationData = true;

                    IFilterViewModel fvm = CreateFilterViewModel(hierarchy);
                    hierarchiesCollection.Add(fvm);
                }
            }
        }

        #endregion // Protected

        #region Private

        /// <summary>
        /// Called when the data providers collection of attribute metadata is loaded.
        /// </summary>
        /// <param name="e">The <see cref="LoadSchemaCompletedEventArgs"/> of the loaded schema.</param>
        protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            LoadCubesAsync(string.Empty);
        }

        /// <summary>
        /// Drops from both axes the tuples whose member at the level of a value condition (or below
        /// such a member) fails it. The conditions of one group are joined by its operator, the
        /// groups by And; a tuple with no member at or below a condition's level is not held to it.
        /// </summary>
        private Result ApplyValueConditions(Result result)
        {
            Dictionary<ValueConditionExpression, Dictionary<string, bool>> verdicts = (FilterExpressions ?? Enumerable.Empty<IFilterExpression>())
                .OfType<ValueConditionExpression>()
                .ToDictionary(c => c, MemberVerdicts);
            if (verdicts.Count == 0)
                return result;

            Func<ITuple, bool> keep = tuple => verdicts.GroupBy(v => v.Key.Group).All(group =>
            {
                List<bool> held = group.SelectMany(v => v.Value
                    .Where(m => tuple.Members.Any(member => IsAtOrBelow(member, v.Key.Level, m.Key)))
                    .Select(m => m.Value)).ToList();
                LogicalFilterExpressionGroup logical = group.Key as LogicalFilterExpressionGroup;
                return held.Count == 0 || (logical != null && logical.Operator == LogicalFilterExpressionGroupOperator.Or ? held.Contains(true) : !held.Contains(false));
            });
            Func<IResultAxis, List<int>> kept = axis => Enumerable.Range(0, axis.Tuples.Count).Where(i => keep(axis.Tuples[i])).ToList();
            List<int> rows = kept(result.RowAxis), columns = kept(result.ColumnAxis);

            ICell[,] cells = new ICell[rows.Count, columns.Count];
            for (int row = 0; row < rows.Count; row++)
                for (int column = 0; column < columns.Count; column++)
                    cells[row, column] = result.Cells[rows[row], columns[column]];
            return new Result(
                new ResultAxis(rows.Select(i => result.RowAxis.Tuples[i]).ToList().AsReadOnly(), result.RowAxis.MaxDepthAxis),
                new ResultAxis(columns.Select(i => result.ColumnAxis.Tuples[i]).ToList().AsReadOnly(), result.ColumnAxis.MaxDepthAxis),
                cells);
        }

        /// <summary>
        /// Whether each member of the condition's level, as the rows or columns show it, meets the
        /// condition: its value is the condition's measure over the records of the filters area.
        /// </summary>
        private Dictionary<string, bool> MemberVerdicts(ValueConditionExpression condition)
        {
            Dictionary<string, bool> verdicts = new Dictionary<string, bool>();
            IFilterViewModel axisItem = Rows.Concat(Columns).OfType<IFilterViewModel>()
                .FirstOrDefault(f => f.Hierarchy != null && f.Hierarchy.UniqueName == condition.Level.ParentHierarchy.UniqueName);
            if (axisItem == null)
                return verdicts;

            IMeasureViewModel measure = Measures.OfType<IMeasureViewModel>().FirstOrDefault(m => m.Measure.UniqueName == condition.Measure.UniqueName)
                ?? CreateMeasureViewModel(condition.Measure);
            Result values = FlatDataProvider.GenerateResult(new AreaItemsCollection(null) { measure }, new AreaItemsCollection(null) { axisItem },
                new AreaItemsCollection(null), Filters, Cube, _measureOperations, ParentInFront);
            for (int row = 0; row < values.RowAxis.Tuples.Count; row++)
            {
                IMember member = values.RowAxis.Tuples[row].Members[0];
                ICell cell = values.Cells[row, 0];
                if (member.ParentLevel != null && member.LevelDepth == condition.Level.Depth)
                    verdicts[member.UniqueName] = cell != null && cell.Value != null
                        && Meets(condition.Condition, Convert.ToDouble(cell.Value, CultureInfo.InvariantCulture).CompareTo(condition.Value.Value));
            }
            return verdicts;
        }

        private static bool IsAtOrBelow(IMember member, ILevel level, string memberUniqueName)
        {
            return member.ParentLevel != null && member.ParentLevel.ParentHierarchy.UniqueName == level.ParentHierarchy.UniqueName
                && (member.UniqueName == memberUniqueName || member.UniqueName.StartsWith(memberUniqueName + ".", StringComparison.Ordinal));
        }

        private static bool Meets(ValueFilterCondition condition, int comparison)
        {
            switch (condition)
            {
                case ValueFilterCondition.Equals: return comparison == 0;
                case ValueFilterCondition.NotEquals: return comparison != 0;
                case ValueFilterCondition.GreaterThan: return comparison > 0;
                case ValueFilterCondition.GreaterThanOrEqual: return comparison >= 0;
                case ValueFilterCondition.LessThan: return comparison < 0;
                default: return comparison <= 0;
            }
        }

        /// <summary>
        /// Puts the cube settings given before the provider existed first in its list, so they win
        /// over any the provider made for the same type while it had none.
        /// </summary>
        private void HandOverPendingCubesSettings()
        {
            FlatDataProvider.CubesSettings.InsertRange(0, _pendingCubesSettings);
            _pendingCubesSettings.Clear();
        }

        /// <summary>
        /// Depth-first search. Each item is checked before its children, and the first match is
        /// returned, or null if none matches.
        /// </summary>
        private IFilterMember FindFilterMemberFromMember(IMember member, IEnumerable<IFilterMember> filterMembers)
        {
            IFilterMember fm = null;
            foreach (IFilterMember item in filterMembers) {
                if (item.Member.UniqueName == member.UniqueName) {
                    fm = item;
                    break;
                }
                if (item.FilterMembers != null) {
                    fm = FindFilterMemberFromMember(member, item.FilterMembers);
                    if (fm != null)
                        break;
                }
            }
            return fm;
        }

        #endregion // Private

        #endregion // Methods
    }
}
