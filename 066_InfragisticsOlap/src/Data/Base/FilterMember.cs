using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// Represents the implementation of <see cref="IFilterMember"/> interface.
    /// </summary>
    public class FilterMember : IFilterMember, INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterMember"/> class.
        /// </summary>
        /// <param name="filterViewModel">FilterViewModel that represents this member.</param>
        /// <param name="parent">Defines the parent member.</param>
        /// <param name="member">Member that is filtered.</param>
        public FilterMember(IFilterViewModel filterViewModel, IFilterMember parent, IMember member)
        {
            this.FilterViewModel = filterViewModel;
            // A new member copies its parent's state, including null for a partial selection; a
            // root starts selected. IsSelected is set before ParentMember, so the setter finds no
            // parent and never changes the parent from here.
            this.IsSelected = parent != null ? parent.IsSelected : true;

            this.ParentMember = parent;
            this.Member = member;
        }

        #endregion // Constructor

        #region IFilterMember Members

        /// <summary>
        /// Gets the <see cref="IMember"/> instance.
        /// </summary>
        public IMember Member
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the collection of <see cref="IFilterMember"/> instances.
        /// </summary>
        public ReadOnlyObservableCollection<IFilterMember> FilterMembers
        {
            // Null until InternalFilterMembers is first read by AddFilterMembers or
            // ClearFilterMembers, so callers must allow for null.
            get { return _filterMembers; }
        }

        /// <summary>
        /// Gets or sets whether this <see cref="IFilterMember"/> is expanded in the tree.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged(IsExpandedPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this <see cref="IFilterMember"/> is selected in the tree.
        /// </summary>
        public bool? IsSelected
        {
            get { return _isSelected; }
            set
            {
                // bool? comparison: null, true and false are three distinct states. Switching
                // between partial and full selection counts as a change.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // Children are pushed first, then the parent is recomputed. While children are
                    // set one by one, their upward passes can briefly set this member to null and
                    // back. IsSelected may then be raised more than once for one change.
                    UpdateChildrenState(_isSelected);
                    UpdateParentState();

                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the members for the specified <see cref="IFilterMember"/> is loaded.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                if (_isLoaded != value)
                {
                    _isLoaded = value;
                    OnPropertyChanged(IsLoadedPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets whether the filter member has children.
        /// </summary>
        public bool HasChildren
        {
            // && binds tighter than ||. This is true when loaded children exist, or else when
            // Member reports children not yet loaded. Member must not be null when nothing is
            // loaded.
            get { return FilterMembers != null && FilterMembers.Count > 0 || Member.ChildCount > 0; }
        }

        /// <summary>
        /// Returns the parent <see cref="IFilterMember"/>.
        /// </summary>
        public IFilterMember ParentMember
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="IFilterViewModel"/> instance.
        /// </summary>
        public IFilterViewModel FilterViewModel
        {
            get;
            private set;
        }

        #endregion // IFilterMember Members

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private properties

        private ObservableCollection<IFilterMember> InternalFilterMembers
        {
            get
            {
                if (_internalFilterMembers == null)
                {
                    // The read-only view is created together with the list, which is what makes
                    // FilterMembers non-null.
                    _internalFilterMembers = new ObservableCollection<IFilterMember>();
                    _filterMembers = new ReadOnlyObservableCollection<IFilterMember>(_internalFilterMembers);
                }

                return _internalFilterMembers;
            }
        }

        #endregion // Private properties

        #region Public Methods

        /// <summary>
        /// Adds new collection of <see cref="IFilterMember"/> instances.
        /// </summary>
        /// <param name="filterMembers">The collection of <see cref="IFilterMember"/> instances.</param>
        public void AddFilterMembers(ObservableCollection<IFilterMember> filterMembers)
        {
            if (filterMembers == null)
            {
                throw new ArgumentNullException("filterMembers");
            }

            // Appended after any existing children with no duplicate check. Their selection is not
            // aligned with this member's.
            foreach (var filterMember in filterMembers)
            {
                InternalFilterMembers.Add(filterMember);
            }

            // Raised once per call, even when filterMembers is empty.
            OnPropertyChanged(FilterMembersPropertyName);
        }

        /// <summary>
        /// Clears the values in the collection of <see cref="IFilterMember"/> instances.
        /// </summary>
        public void ClearFilterMembers()
        {
            // Reading InternalFilterMembers creates the list, so after this call FilterMembers is
            // empty rather than null. The notification is raised only when something was removed.
            if (InternalFilterMembers != null && InternalFilterMembers.Count > 0)
            {
                InternalFilterMembers.Clear();

                OnPropertyChanged(FilterMembersPropertyName);
            }
        }

        #endregion // Public methods

        #region Private Methods

        private void UpdateChildrenState(bool? isSelected)
        {
            // A partial (null) state is not pushed down, so children keep their mixed values.
            // Every child must be a FilterMember, or the cast in the loop throws
            // InvalidCastException.
            if (FilterMembers != null && isSelected != null)
            {
                foreach (FilterMember filterMember in FilterMembers)
                {
                    filterMember.IsSelected = isSelected;
                }
            }
        }

        private void UpdateParentState()
        {
            if (ParentMember != null)
            {
                if (!IsSelected.HasValue)
                {
                    ParentMember.IsSelected = null;
                    return;
                }

                // The siblings checked include this member once it has been added. For example,
                // children true, true, false make the parent null, and all false makes it false.
                foreach (var filterMember in ParentMember.FilterMembers)
                {
                    if (filterMember.IsSelected != IsSelected)
                    {
                        ParentMember.IsSelected = null;
                        return;
                    }
                }

                ParentMember.IsSelected = IsSelected;
            }
        }

        /// <summary>
        /// Invokes the property changes.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var prop = this.PropertyChanged;

            if (prop != null)
            {
                prop(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // Private Methods

        #region Fields

        private bool _isExpanded;
        private bool _isLoaded;
        private bool? _isSelected;

        private ObservableCollection<IFilterMember> _internalFilterMembers;
        private ReadOnlyObservableCollection<IFilterMember> _filterMembers;

        #endregion // Fields

        #region Map property name with key

        /// <summary>
        /// These must match the property names exactly, because bindings use the name to find the
        /// changed property.
        /// </summary>
        private const string IsExpandedPropertyName = "IsExpanded";
        private const string IsLoadedPropertyName = "IsLoaded";
        private const string FilterMembersPropertyName = "FilterMembers";

        #endregion
    }
}
