using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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
    public class FlatDataSource : DataSourceBase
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
        /// Gets a collection of <see cref="CubeMetadata"/> used by this data source.
        /// </summary>
        /// <summary>
        /// Gets or sets which members of the items become dimensions and measures; it is handed to the provider when the schema loads.
        /// </summary>
        public DimensionsGenerationMode DimensionsGenerationMode { get; set; }

        /// <summary>
        /// Gets or sets whether members keep the order of the items (otherwise they are sorted by caption); it is handed to the provider when the schema loads.
        /// </summary>
        public bool PreserveMembersOrder { get; set; } = true;

        public List<CubeMetadata> CubesSettings
        {
            get
            {
                if (FlatDataProvider == null)
                    return null;
                return FlatDataProvider.CubesSettings;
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

        /// <summary>
        /// Adds a <see cref="HierarchyDescriptor"/> to this data source.
        /// </summary>
        /// <param name="hierarchyDescriptor"><see cref="HierarchyDescriptor"/> to add to this data source.</param>
        public override void LoadSchemaAsync()
        {
            if (FlatDataProvider != null)
            {
                FlatDataProvider.DimensionsGenerationMode = DimensionsGenerationMode;
                FlatDataProvider.PreserveMembersOrder = PreserveMembersOrder;
            }
            base.LoadSchemaAsync();
        }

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
            e.Result = ((FlatDataModelProvider)DataProvider).GenerateResult(
                            Measures, Rows, Columns, Filters, Cube, _measureOperations, ParentInFront);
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

                // The comparison with UniqueName is exact and case-sensitive. Paths that match no
                // hierarchy are skipped without error.
                IHierarchy hierarchy =
                    (from item in Cube.Dimensions
                        from h in item.Hierarchies
                        select new { d = item, h }).
                        Where(c => c.h.UniqueName == memberMatch.Value)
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
