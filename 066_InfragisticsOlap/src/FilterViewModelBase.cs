/*
 * Builds the tree of filter members for one hierarchy of a cube and loads it lazily through the
 * shared data provider. LoadFilterMembersAsync requests the members of the hierarchy's first
 * level. The provider's completion event is handled in ProviderLoadMembersCompleted, which either
 * replaces the top-level FilterMembers collection or fills in the children of one filter member.
 * Every generated filter member is watched for property changes, so expanding a member that has
 * not been loaded yet requests its children, whose result returns through the same handler.
 * LoadFilterMembersCompleted is raised after each completion that belongs to this hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
    public class FilterViewModelBase : ViewModelBase, IFilterViewModel
    {
        public const string FilterMembersPropertyName = "FilterMembers";
        /// <summary>
        /// Property name compared against the change notifications of filter members to detect
        /// expansion.
        /// </summary>
        public const string IsExpandedPropertyName = "IsExpanded";

        private ReadOnlyObservableCollection<IFilterMember> _filterMembers;

        #region Constructors

        public FilterViewModelBase(IDataProvider provider, ICube cube, IHierarchy hierarchy, bool parentInFront)
        {   
            this.DataProvider = provider;
            this.Cube = cube;
            this.Hierarchy = hierarchy;            
            this.ParentInFront = parentInFront;
        }

        protected FilterViewModelBase()
        {
            
        }

        #endregion

        #region Events

        public event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

        #endregion

        #region Properties

        #region Caption

        public string Caption
        {
            get
            {
                // Returns null when no hierarchy is set.
                if (this.Hierarchy == null)
                    return null;

                return this.Hierarchy.Caption;
            }
        }

        #endregion // Caption

        #region FilterMembers

        public ReadOnlyObservableCollection<IFilterMember> FilterMembers
        {
            get { return this._filterMembers; }
            // Assigning a new collection replaces the whole top level and notifies bindings; the
            // items inside the read-only wrapper are not replaced one by one.
            private set
            {                
                this._filterMembers = value;
                this.OnPropertyChanged(FilterMembersPropertyName);
            }
        }

        #endregion // FilterMembers

        #region DataProvider

        public IDataProvider DataProvider { get; private set; }

        #endregion // DataProvider

        #region Hierarchy

        public IHierarchy Hierarchy { get; private set; }

        #endregion // Hierarchy

        #region ParentInFront

        public bool ParentInFront { get; set; }

        #endregion // ParentInFront

        #region Cube

        private ICube Cube { get; set; }

        #endregion // Cube

        #endregion // Properties

        #region Methods

        #region LoadFilterMembersAsync

        public void LoadFilterMembersAsync()
        {
            // Without a hierarchy nothing is requested and no completion event follows.
            if (this.Hierarchy != null)
            {
                // Removing before adding keeps exactly one subscription across repeated calls, so
                // each completion is handled once rather than once per call.
                this.DataProvider.LoadMembersCompleted -= new EventHandler<AsyncCompletedEventArgs>(ProviderLoadMembersCompleted);
                this.DataProvider.LoadMembersCompleted += new EventHandler<AsyncCompletedEventArgs>(ProviderLoadMembersCompleted);
                // Requires the hierarchy to have at least one level; only the first level is
                // loaded here, and deeper members are fetched on expansion.
                this.DataProvider.LoadMembersAsync(this.Cube, this.Hierarchy.Levels[0]);
            }
        }

        #endregion // LoadFilterMembersAsync

        #region CompareTo

        public int CompareTo(object obj)
        {
            IFilterViewModel filterVM = obj as IFilterViewModel;
            // Returns 0 only when the other filter view model has a hierarchy equal to this one;
            // all other cases, including null, return -1.
            if (filterVM != null && filterVM.Hierarchy != null && filterVM.Hierarchy.Equals(this.Hierarchy))
                return 0;

            return -1;
        }

        #endregion // CompareTo

        #endregion // Methods

        #region Event Handler

        #region ProviderLoadMembersCompleted

        private void ProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The provider is shared, so UserState identifies which request completed: an ILevel
            // for a top-level load or an IFilterMember for a child load. The checks below discard
            // results that belong to another hierarchy.
            ILevel level = e.UserState as ILevel;
            IFilterMember filterMember = e.UserState as IFilterMember;
            bool raiseLoadCompleted = false;
            // A cancelled load changes nothing and does not raise LoadFilterMembersCompleted.
            if (!e.Cancelled)
            {
                //Level
                if (level != null && this.Hierarchy.Levels[0] == level)
                {   
                    this.FilterMembers = new ReadOnlyObservableCollection<IFilterMember>(this.GenerateFilterMembers(level.Members, null));
                    raiseLoadCompleted = true;
                }
                //Member
                if (filterMember != null && filterMember.Member.ParentLevel.ParentHierarchy == this.Hierarchy)
                {
                    // Existing children are cleared first so a repeated load does not duplicate
                    // them, and IsLoaded stops the expansion handler from requesting them again.
                    filterMember.ClearFilterMembers();
                    filterMember.AddFilterMembers(this.GenerateFilterMembers(filterMember.Member.Members, filterMember));
                    filterMember.IsLoaded = true;
                    raiseLoadCompleted = true;
                }
            }

            // The event is forwarded with the provider's own arguments, and only when one of the
            // two branches above handled the result.
            if (this.LoadFilterMembersCompleted != null)
            {
                if (raiseLoadCompleted)
                {
                    this.LoadFilterMembersCompleted(this, e);
                }
            }
        }

        #endregion // ProviderLoadMembersCompleted

        #region GenerateFilterMembers
        
        /// <summary>
        /// The parent is null for top-level members; each new member is subscribed to
        /// FilterMemberPropertyChanged so that a later expansion can start a load.
        /// </summary>
        private ObservableCollection<IFilterMember> GenerateFilterMembers(IEnumerable<IMember> members, IFilterMember parent)
        {
            ObservableCollection<IFilterMember> filterMembers = new ObservableCollection<IFilterMember>();
            foreach (IMember member in members)
            {
                FilterMember filterMember = new FilterMember(this, parent, member);
                filterMember.PropertyChanged += new PropertyChangedEventHandler(FilterMemberPropertyChanged);
                filterMembers.Add(filterMember);
            }
            return filterMembers;
        }

        #endregion // GenerateFilterMembers  
      
        #region FilterMemberPropertyChanged

        private void FilterMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            IFilterMember filterMember = sender as IFilterMember;
            // Loads only when the change is to IsExpanded, the member is now expanded, and its
            // children have not been loaded; collapsing a member, or expanding one that is already
            // loaded, does nothing.
            if (filterMember != null && filterMember.IsExpanded && e.PropertyName == IsExpandedPropertyName && !filterMember.IsLoaded)
            {
                this.DataProvider.LoadMembersAsync(this.Cube, filterMember);
            }
        }

        #endregion // FilterMemberPropertyChanged

        #endregion // Event Handler
    }
}
