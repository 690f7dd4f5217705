// Stands in for the OLAP library's value-condition view model (a later release than the first
// commit's core), one condition row of the value-filter view model of part 045.
using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public interface IValueConditionViewModel
    {
        ILevel SelectedLevel { get; set; }
        SelectedFilterCondition SelectedValueFilterCondition { get; }
        double? Value { get; set; }
        bool IsComplete { get; }
        ValueConditionExpression ValueExpression { get; }
        TopValueConditionExpression TopValueExpression { get; }
        void UpdateExpression();
        void Destroy();
    }

    public interface IFilterableMeasureViewModel
    {
        IOlapViewModel OlapViewModel { get; }
        IMeasure Measure { get; }
        bool FilterByAll { get; set; }
        System.Collections.ObjectModel.ObservableCollection<IValueConditionViewModel> ValueConditionViewModels { get; }
        void AddValueCondition();
        void RemoveValueCondition(IValueConditionViewModel condition);
        void ClearValueConditions();
        void ApplyConditions();
        void FillConditions();
    }

    /// <summary>
    /// One value or top-value condition on a measure at a level. The shared notifier maps each level
    /// to the condition that holds a top-value condition on it, since a level takes one such condition.
    /// </summary>
    public class ValueConditionViewModel : ViewModelBase, IValueConditionViewModel
    {
        private readonly CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> _topConditions;
        private ILevel _selectedLevel;
        private double? _value;

        public ValueConditionViewModel(IMeasure measure, IEnumerable<IHierarchy> hierarchies, IEnumerable<ValueFilterCondition> supportedValueConditions, IEnumerable<TopValueFilterCondition> supportedTopValueConditions, CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> topConditions)
            : this(measure, null, hierarchies, null, supportedValueConditions, supportedTopValueConditions, topConditions)
        {
        }

        public ValueConditionViewModel(IMeasure measure, ValueConditionExpressionBase expression, IEnumerable<IHierarchy> hierarchies, ILevel level, IEnumerable<ValueFilterCondition> supportedValueConditions, IEnumerable<TopValueFilterCondition> supportedTopValueConditions, CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> topConditions)
        {
            _topConditions = topConditions;
            this.Measure = measure;
            this.Levels = hierarchies == null ? new List<ILevel>() : hierarchies.SelectMany(h => h.Levels).ToList();
            this.SupportedValueConditions = supportedValueConditions;
            this.SupportedTopValueConditions = supportedTopValueConditions;
            this.SelectedValueFilterCondition = new SelectedFilterCondition();
            this.ValueExpression = expression as ValueConditionExpression ?? new ValueConditionExpression { Measure = measure };
            this.TopValueExpression = expression as TopValueConditionExpression ?? new TopValueConditionExpression { Measure = measure };
            if (expression is ValueConditionExpression)
            {
                this.SelectedValueFilterCondition.Condition = ((ValueConditionExpression)expression).Condition;
            }
            else if (expression is TopValueConditionExpression)
            {
                this.SelectedValueFilterCondition.TopCondition = ((TopValueConditionExpression)expression).Condition;
            }
            if (expression != null)
            {
                _value = expression.Value;
            }
            this.SelectedLevel = level;
        }

        public IMeasure Measure { get; private set; }
        public IList<ILevel> Levels { get; private set; }
        public IEnumerable<ValueFilterCondition> SupportedValueConditions { get; private set; }
        public IEnumerable<TopValueFilterCondition> SupportedTopValueConditions { get; private set; }
        public SelectedFilterCondition SelectedValueFilterCondition { get; private set; }
        public ValueConditionExpression ValueExpression { get; private set; }
        public TopValueConditionExpression TopValueExpression { get; private set; }

        public ILevel SelectedLevel
        {
            get { return _selectedLevel; }
            set
            {
                if (_selectedLevel != value)
                {
                    this.Release();
                    _selectedLevel = value;
                    if (_selectedLevel != null && this.SelectedValueFilterCondition.TopCondition != null && _topConditions != null)
                    {
                        _topConditions.State[_selectedLevel] = this;
                    }
                    this.OnPropertyChanged("SelectedLevel");
                }
            }
        }

        public double? Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }

        public bool IsComplete
        {
            get
            {
                return this.SelectedLevel != null && this.Value != null
                    && (this.SelectedValueFilterCondition.Condition != null || this.SelectedValueFilterCondition.TopCondition != null);
            }
        }

        public void UpdateExpression()
        {
            this.ValueExpression.Level = this.SelectedLevel;
            this.ValueExpression.Value = this.Value;
            this.TopValueExpression.Level = this.SelectedLevel;
            this.TopValueExpression.Value = this.Value;
            if (this.SelectedValueFilterCondition.Condition != null)
            {
                this.ValueExpression.Condition = this.SelectedValueFilterCondition.Condition.Value;
            }
            if (this.SelectedValueFilterCondition.TopCondition != null)
            {
                this.TopValueExpression.Condition = this.SelectedValueFilterCondition.TopCondition.Value;
            }
        }

        public void Destroy()
        {
            this.Release();
        }

        private void Release()
        {
            IValueConditionViewModel holder;
            if (_selectedLevel != null && _topConditions != null
                && _topConditions.State.TryGetValue(_selectedLevel, out holder) && object.ReferenceEquals(holder, this))
            {
                _topConditions.State.Remove(_selectedLevel);
            }
        }
    }
}
