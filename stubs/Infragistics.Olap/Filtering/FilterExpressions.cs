// Stands in for the OLAP library's filter-expression types (a later release than the first commit's
// core) that the value-filter view model of part 045 builds and groups.
using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public interface IFilterExpression
    {
        IFilterExpressionGroup Group { get; set; }
    }

    public interface IFilterExpressionGroup
    {
        IList<IFilterExpression> Expressions { get; }
    }

    public enum LogicalFilterExpressionGroupOperator
    {
        And,
        Or
    }

    /// <summary>
    /// Expressions joined by one logical operator.
    /// </summary>
    public class LogicalFilterExpressionGroup : IFilterExpressionGroup
    {
        private readonly List<IFilterExpression> _expressions = new List<IFilterExpression>();

        public LogicalFilterExpressionGroupOperator Operator { get; set; }

        public IList<IFilterExpression> Expressions
        {
            get { return _expressions; }
        }
    }

    public enum ValueFilterCondition
    {
        Equals,
        NotEquals,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual
    }

    public enum TopValueFilterCondition
    {
        Top,
        Bottom,
        TopPercent,
        BottomPercent
    }

    /// <summary>
    /// The condition chosen in a condition view model: a value condition, or else a top-value one.
    /// </summary>
    public class SelectedFilterCondition
    {
        public ValueFilterCondition? Condition { get; set; }
        public TopValueFilterCondition? TopCondition { get; set; }
    }

    /// <summary>
    /// A condition on the values of a measure at one level.
    /// </summary>
    public abstract class ValueConditionExpressionBase : IFilterExpression
    {
        public IMeasure Measure { get; set; }
        public ILevel Level { get; set; }
        public IFilterExpressionGroup Group { get; set; }
        public double? Value { get; set; }
    }

    public class ValueConditionExpression : ValueConditionExpressionBase
    {
        public ValueFilterCondition Condition { get; set; }
    }

    public class TopValueConditionExpression : ValueConditionExpressionBase
    {
        public TopValueFilterCondition Condition { get; set; }
    }

    /// <summary>
    /// The filter side of a pivot view model.
    /// </summary>
    public interface ISupportFilters
    {
        IEnumerable<ValueFilterCondition> SupportedValueConditions { get; }
        IEnumerable<TopValueFilterCondition> SupportedTopValueConditions { get; }
        IEnumerable<IFilterExpression> FilterExpressions { get; set; }
    }

    /// <summary>
    /// A state object shared by several view models.
    /// </summary>
    public class CommonStateNotifier<T>
    {
        public CommonStateNotifier(T state)
        {
            this.State = state;
        }

        public T State { get; private set; }
    }
}
