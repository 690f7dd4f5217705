/*
 * Edits the value filters of one measure in an OLAP view model as a list of condition view models,
 * and writes them back as filter expressions. The constructor hooks the row and column collections
 * so that the hierarchies offered to conditions are rebuilt whenever either collection changes.
 * FillConditions loads conditions from the existing filter expressions of this measure and resets
 * the tracking of added and removed conditions. It creates those tracking lists, so it has to run
 * before any add, remove, clear or apply. Adding, removing and clearing edit the list and record
 * which conditions are new since the last fill and which pre-existing ones were dropped.
 * ApplyConditions uses that record to build a new expression list, putting the surviving and new
 * expressions in one logical group joined by And or Or.
 */
namespace Infragistics.Olap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infragistics.Olap.Data;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;

    public class FilterableMeasureViewModel : ViewModelBase, IFilterableMeasureViewModel
    {
        #region Private fields

        /// <summary>
        /// Hierarchy of each filter view model on rows and columns, rebuilt by UpdateHierarchies
        /// and handed to every new condition view model.
        /// </summary>
        private IEnumerable<IHierarchy> _hierarchies;
        private IEnumerable<ValueFilterCondition> _supportedValueConditions;
        private IEnumerable<TopValueFilterCondition> _supportedTopValueConditions;

        /// <summary>
        /// One dictionary from level to condition view model, wrapped in a notifier and passed to
        /// every condition this class creates, so they all share it; FillConditions empties it
        /// before loading.
        /// </summary>
        private CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>>
            _topConditionViewModelsNotifier
                = new CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>>(new Dictionary<ILevel, IValueConditionViewModel>());

        /// <summary>
        /// Conditions added since the last FillConditions; a condition removed while still in here
        /// is just forgotten instead of being recorded for removal.
        /// </summary>
        private List<IValueConditionViewModel> _newConditions;
        /// <summary>
        /// Conditions that came from existing filter expressions and were removed since the last
        /// FillConditions; ApplyConditions takes their expressions out of the filter list.
        /// </summary>
        private List<IValueConditionViewModel> _removedConditions;
        private bool _hasHierarchies;
        private bool _hasHierarchiesWithoutTotals;
        private IEnumerable<IHierarchy> _hierarchiesWithoutTotals;
        private bool _hasConditions;
        private bool _hasTwoOrMoreConditions;
        /// <summary>
        /// True joins the conditions with And, false with Or.
        /// </summary>
        private bool _filterByAll = true;
        private IValueConditionViewModel _lastValueConditionViewModel;
        #endregion Private fields

        #region Constructor

        public FilterableMeasureViewModel(IOlapViewModel olapViewModel, IMeasure measure)
        {
            // Without filter support the constructor returns here, leaving OlapViewModel, Measure
            // and the condition collection unset.
            var filterableOlapViewModel = olapViewModel as ISupportFilters;
            if (filterableOlapViewModel == null)
            {
                return;
            }

            _supportedTopValueConditions = filterableOlapViewModel.SupportedTopValueConditions;
            _supportedValueConditions = filterableOlapViewModel.SupportedValueConditions;

            this.OlapViewModel = olapViewModel;
            this.Measure = measure;
            this.ValueConditionViewModels = new ObservableCollection<IValueConditionViewModel>();
            if (OlapViewModel != null)
            {
                if (OlapViewModel.Rows != null)
                {
                    // Any change to rows or columns reruns UpdateHierarchies, so the hierarchies
                    // offered to new conditions follow the current layout.
                    OlapViewModel.Rows.CollectionChanged += this.Rows_CollectionChanged;
                }

                if (OlapViewModel.Columns != null)
                {
                    OlapViewModel.Columns.CollectionChanged += this.Columns_CollectionChanged;
                }

                this.UpdateHierarchies();
            }
        }

        #endregion Constructor

        #region Event Handlers

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateHierarchies();
        }

        private void Rows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateHierarchies();
        }

        #endregion Event Handlers

        #region Private methods

        private void UpdateHierarchies()
        {
            if (OlapViewModel != null)
            {
                List<IFilterViewModel> viewmodels = new List<IFilterViewModel>();
                if (OlapViewModel.Rows != null)
                {
                    viewmodels.AddRange(OlapViewModel.Rows.OfType<IFilterViewModel>());
                }

                if (OlapViewModel.Columns != null)
                {
                    viewmodels.AddRange(OlapViewModel.Columns.OfType<IFilterViewModel>());
                }

                // The Select is lazy over a fresh local list: the set of filter view models is
                // fixed at this call, while each Hierarchy is read whenever the sequence is
                // enumerated.
                _hierarchies = viewmodels.Select(vm => vm.Hierarchy);

                this.HasHierarchies = _hierarchies.Any();
                // A hierarchy counts as without totals when it has no All member and at most one
                // level. The Where yields a new sequence object on each call, so the reference
                // check in the setter raises a change notification every time.
                this.HierarchiesWithoutTotals = _hierarchies.Where(h => h.AllMember == null && h.Levels.Count <= 1);
                this.HasHierarchiesWithoutTotals = _hierarchiesWithoutTotals.Any();
            }
        }

        #endregion Private methods

        #region IFilterableMeasureViewModel members

        public IOlapViewModel OlapViewModel { get; private set; }

        public bool HasHierarchies
        {
            get
            {
                return this._hasHierarchies;
            }
            private set
            {
                if (this._hasHierarchies != value)
                {
                    this._hasHierarchies = value;
                    this.OnPropertyChanged("HasHierarchies");
                }
            }
        }

        public bool HasHierarchiesWithoutTotals
        {
            get
            {
                return this._hasHierarchiesWithoutTotals;
            }
            private set
            {
                if (this._hasHierarchiesWithoutTotals != value)
                {
                    this._hasHierarchiesWithoutTotals = value;
                    this.OnPropertyChanged("HasHierarchiesWithoutTotals");
                }
            }
        }

        public IEnumerable<IHierarchy> HierarchiesWithoutTotals
        {
            get
            {
                return _hierarchiesWithoutTotals;
            }
            private set
            {
                if (_hierarchiesWithoutTotals != value)
                {
                    _hierarchiesWithoutTotals = value;
                    this.OnPropertyChanged("HierarchiesWithoutTotals");
                }
            }
        }

        public IMeasure Measure { get; private set; }

        public bool FilterByAll
        {
            get
            {
                return this._filterByAll;
            }
            set
            {
                if (this._filterByAll != value)
                {
                    this._filterByAll = value;
                    this.OnPropertyChanged("FilterByAll");
                }
            }
        }

        public ObservableCollection<IValueConditionViewModel> ValueConditionViewModels { get; private set; }

        public bool HasConditions
        {
            get
            {
                return this._hasConditions;
            }
            private set
            {
                if (this._hasConditions != value)
                {
                    this._hasConditions = value;
                    this.OnPropertyChanged("HasConditions");
                }
            }
        }

        public bool HasTwoOrMoreConditions
        {
            get
            {
                return this._hasTwoOrMoreConditions;
            }
            private set
            {
                if (this._hasTwoOrMoreConditions != value)
                {
                    this._hasTwoOrMoreConditions = value;
                    this.OnPropertyChanged("HasTwoOrMoreConditions");
                }
            }
        }

        public IValueConditionViewModel LastValueConditionViewModel
        {
            get
            {
                return this._lastValueConditionViewModel;
            }
            private set
            {
                if (this._lastValueConditionViewModel != value)
                {
                    this._lastValueConditionViewModel = value;
                    this.OnPropertyChanged("LastValueConditionViewModel");
                }
            }
        }

        /// <summary>
        /// The first condition is created without a level; each later one gets the last condition's
        /// selected level so it starts on the same level. Both forms share the same hierarchies,
        /// supported conditions and notifier.
        /// </summary>
        public void AddValueCondition()
        {
            ValueConditionViewModel newCondition;

            if (LastValueConditionViewModel == null)
            {
                newCondition = new ValueConditionViewModel(
                               Measure,
                               _hierarchies,
                               _supportedValueConditions,
                               _supportedTopValueConditions,
                               _topConditionViewModelsNotifier);
            }
            else
            {
                newCondition = new ValueConditionViewModel(
                               Measure,
                               null,
                               _hierarchies,
                               LastValueConditionViewModel.SelectedLevel,
                               _supportedValueConditions,
                               _supportedTopValueConditions,
                               _topConditionViewModelsNotifier);
            }

            this.AddValueConditionImpl(newCondition);
        }

        /// <summary>
        /// Needs _newConditions, which FillConditions creates. The condition is recorded as new so
        /// ApplyConditions appends its expression instead of looking for it in the existing list.
        /// </summary>
        private void AddValueConditionImpl(IValueConditionViewModel condition)
        {
            _newConditions.Add(condition);
            this.ValueConditionViewModels.Add(condition);
            this.UpdateConditionsDependentProperties();
        }

        public void RemoveValueCondition(IValueConditionViewModel condition)
        {
            this.RemoveValueConditionImpl(condition);
        }

        /// <summary>
        /// Destroy is called first. A condition added since the last fill has no expression in the
        /// filter list yet, so it is only dropped from the new list; any other condition is
        /// recorded so ApplyConditions removes its expressions.
        /// </summary>
        private void RemoveValueConditionImpl(IValueConditionViewModel condition)
        {
            condition.Destroy();
            if (_newConditions.Contains(condition))
            {
                _newConditions.Remove(condition);
            }
            else
            {
                _removedConditions.Add(condition);
            }

            this.ValueConditionViewModels.Remove(condition);
            this.UpdateConditionsDependentProperties();
        }

        public void ClearValueConditions()
        {
            this.ClearValueConditionsImpl();
        }

        private void ClearValueConditionsImpl()
        {
            // The loop changes only the tracking lists, not ValueConditionViewModels, so
            // enumerating the collection here is allowed; the collection itself is cleared after
            // the loop.
            foreach (var condition in this.ValueConditionViewModels)
            {
                condition.Destroy();
                if (_newConditions.Contains(condition))
                {
                    _newConditions.Remove(condition);
                }
                else
                {
                    _removedConditions.Add(condition);
                }
            }

            this.ValueConditionViewModels.Clear();
            this.UpdateConditionsDependentProperties();
        }

        /// <summary>
        /// With two conditions, HasConditions and HasTwoOrMoreConditions are true and
        /// LastValueConditionViewModel is the second one; with none they are false, false and null.
        /// </summary>
        private void UpdateConditionsDependentProperties()
        {
            this.HasConditions = this.ValueConditionViewModels.Count() > 0;
            this.HasTwoOrMoreConditions = this.ValueConditionViewModels.Count() > 1;
            this.LastValueConditionViewModel = this.ValueConditionViewModels.LastOrDefault();
        }

        public void ApplyConditions()
        {
            // Works on a copy of the current filter expressions and assigns the whole list back at
            // the end, so the view model receives one new list.
            var filterableOlapViewModel = OlapViewModel as ISupportFilters;
            if (filterableOlapViewModel != null)
            {
                // Detaches an expression from its group, if it has one, and clears its Group.
                Action<IFilterExpression> removeFilterFromGroup = e =>
                    {
                        if (e.Group != null)
                        {
                            e.Group.Expressions.Remove(e);
                            e.Group = null;
                        }
                    };

                // Moves an expression into the given group, first taking it out of any group it
                // was in.
                Action<IFilterExpression, IFilterExpressionGroup> addFilterToGroup = (e, g) =>
                    {
                        if (e.Group != null)
                        {
                            e.Group.Expressions.Remove(e);
                        }

                        e.Group = g;
                        g.Expressions.Add(e);
                    };

                List<IFilterExpression> filterExpressions;
                if (filterableOlapViewModel.FilterExpressions != null)
                {
                    filterExpressions = filterableOlapViewModel.FilterExpressions.ToList();
                }
                else
                {
                    filterExpressions = new List<IFilterExpression>();
                }

                List<IValueConditionViewModel> incompleteConditions = new List<IValueConditionViewModel>();
                List<IValueConditionViewModel> completeConditions = new List<IValueConditionViewModel>();

                // Complete conditions refresh their expressions. Incomplete ones are collected and
                // removed after the loop, because RemoveValueConditionImpl changes the collection
                // being enumerated here.
                foreach (var c in ValueConditionViewModels)
                {
                    if (c.IsComplete)
                    {
                        c.UpdateExpression();
                        completeConditions.Add(c);
                    }
                    else
                    {
                        incompleteConditions.Add(c);
                    }
                }

                foreach (var c in incompleteConditions)
                {
                    RemoveValueConditionImpl(c);
                }

                // Both the value and the top value expression of each removed condition are
                // detached and dropped, whichever of the two was in use.
                foreach (var c in _removedConditions)
                {
                    removeFilterFromGroup(c.ValueExpression);
                    filterExpressions.Remove(c.ValueExpression);

                    removeFilterFromGroup(c.TopValueExpression);
                    filterExpressions.Remove(c.TopValueExpression);
                }

                // Conditions that existed before the last fill and are still complete; the Except
                // is lazy and is enumerated both for the group search and for the loop below.
                var conditions = completeConditions.Except(_newConditions);

                // Reuses the first logical group found on any of those conditions' value or top
                // value expressions; a new group is created only when none of them has one.
                var group = conditions
                         .SelectMany(c => new List<IFilterExpressionGroup> 
                             { 
                                 c.ValueExpression.Group, 
                                 c.TopValueExpression.Group 
                             })
                         .Where(g => g != null)
                         .OfType<LogicalFilterExpressionGroup>()
                         .FirstOrDefault();

                if (group == null)
                {
                    group = new LogicalFilterExpressionGroup();
                }

                if (this.FilterByAll)
                {
                    group.Operator = LogicalFilterExpressionGroupOperator.And;
                }
                else
                {
                    group.Operator = LogicalFilterExpressionGroupOperator.Or;
                }

                // A condition with a selected value filter condition uses its value expression,
                // otherwise its top value expression; new expressions are appended to the end of
                // the list.
                foreach (var c in _newConditions)
                {
                    if (c.SelectedValueFilterCondition.Condition != null)
                    {
                        addFilterToGroup(c.ValueExpression, group);
                        filterExpressions.Add(c.ValueExpression);
                    }
                    else
                    {
                        addFilterToGroup(c.TopValueExpression, group);
                        filterExpressions.Add(c.TopValueExpression);
                    }
                }

                // For existing conditions the chosen expression joins the group and the other one
                // leaves it. If the other one was in the list, the chosen one takes its position
                // to keep the order: [A.Top, B.Value] with A switched to a value filter becomes
                // [A.Value, B.Value]. If the other one was not in the list, the list stays as it
                // is.
                foreach (var c in conditions)
                {
                    if (c.SelectedValueFilterCondition.Condition != null)
                    {
                        addFilterToGroup(c.ValueExpression, group);

                        removeFilterFromGroup(c.TopValueExpression);
                        var index = filterExpressions.IndexOf(c.TopValueExpression);
                        if (index >= 0)
                        {
                            filterExpressions.Remove(c.TopValueExpression);
                            filterExpressions.Insert(index, c.ValueExpression);
                        }
                    }
                    else
                    {
                        addFilterToGroup(c.TopValueExpression, group);

                        removeFilterFromGroup(c.ValueExpression);
                        var index = filterExpressions.IndexOf(c.ValueExpression);
                        if (index >= 0)
                        {
                            filterExpressions.Remove(c.ValueExpression);
                            filterExpressions.Insert(index, c.TopValueExpression);
                        }
                    }
                }
                
                // The tracking lists are not reset here; only FillConditions resets them.
                filterableOlapViewModel.FilterExpressions = filterExpressions;
            }
        }

        /// <summary>
        /// Rebuilds the condition list from the view model's value condition expressions for this
        /// measure.
        /// </summary>
        public void FillConditions()
        {
            var filterableOlapViewModel = OlapViewModel as ISupportFilters;
            if (filterableOlapViewModel != null && filterableOlapViewModel.FilterExpressions != null)
            {
                this.ClearValueConditionsImpl();
                // The shared level dictionary is emptied before the view models below are built.
                this._topConditionViewModelsNotifier.State.Clear();

                // Only value condition expressions whose Measure equals this measure are loaded.
                // The query is lazy and is enumerated again by FirstOrDefault below.
                var conditions = filterableOlapViewModel.FilterExpressions.OfType<ValueConditionExpressionBase>().Where(e => e.Measure == Measure);

                foreach (var c in conditions)
                {
                    // Each view model is built from its expression and that expression's level,
                    // with the same hierarchies, supported conditions and notifier as new
                    // conditions.
                    var viewmodel
                        = new ValueConditionViewModel(
                            Measure,
                            c,
                            _hierarchies,
                            c.Level,
                            _supportedValueConditions,
                            _supportedTopValueConditions,
                            _topConditionViewModelsNotifier);

                    ValueConditionViewModels.Add(viewmodel);
                }

                var f = conditions.FirstOrDefault();
                LogicalFilterExpressionGroup g = null;
                if (f != null)
                {
                    g = f.Group as LogicalFilterExpressionGroup;
                }

                // Read from the first loaded expression: true when there is none, when its group
                // is not a logical group, or when that group uses And; false only for an Or group.
                this.FilterByAll = g == null || g.Operator == LogicalFilterExpressionGroupOperator.And;
            }
            else
            {
                // When filters are unsupported or none are set, the list is only cleared.
                ClearValueConditions();
            }

            // Runs after both branches so the count and last-condition properties match the loaded
            // list.
            UpdateConditionsDependentProperties();

            //Clear the new and removed conditions after filling
            this._newConditions = new List<IValueConditionViewModel>();
            // Loaded conditions thus count as existing: removing one later records it for removal,
            // and ApplyConditions looks for its expressions in the filter list.
            this._removedConditions = new List<IValueConditionViewModel>();
        }

        #endregion  IFilterableMeasureViewModel members
    }
}
