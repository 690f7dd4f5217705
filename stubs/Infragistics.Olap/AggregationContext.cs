// Stands in for the OLAP core's aggregation engine used by the flat-data provider.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Infragistics.Olap
{
    /// <summary>
    /// Folds one value into a running cell value: Evaluate(op, { value, previous }).
    /// A null previous value starts the fold. Average and DistinctCount need more than the previous
    /// value (a sum and a count, the values seen): that state is kept beside the boxed value this
    /// context returned, and found again when that value comes back as the previous one.
    /// </summary>
    public class AggregationContext
    {
        private readonly ConditionalWeakTable<object, object> _states = new ConditionalWeakTable<object, object>();

        public virtual object Evaluate(MeasureAggregator aggregator, object[] values)
        {
            object value = values[0];
            object previous = values.Length > 1 ? values[1] : null;
            switch (aggregator)
            {
                case MeasureAggregator.Sum:
                    if (value == null) return previous;
                    if (previous == null) return value;
                    return Add(value, previous);
                case MeasureAggregator.Count:
                    if (value == null) return previous;
                    return previous == null ? 1 : Convert.ToInt32(previous, CultureInfo.InvariantCulture) + 1;
                case MeasureAggregator.Minimum:
                    if (value == null) return previous;
                    if (previous == null) return value;
                    return Compare(value, previous) < 0 ? value : previous;
                case MeasureAggregator.Maximum:
                    if (value == null) return previous;
                    if (previous == null) return value;
                    return Compare(value, previous) > 0 ? value : previous;
                case MeasureAggregator.Average:
                {
                    if (value == null) return previous;
                    double[] sumAndCount = (double[])State(previous, () => new double[2]);
                    sumAndCount[0] += Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    sumAndCount[1]++;
                    return Keep(sumAndCount[0] / sumAndCount[1], sumAndCount);
                }
                case MeasureAggregator.DistinctCount:
                {
                    if (value == null) return previous;
                    HashSet<object> seen = (HashSet<object>)State(previous, () => new HashSet<object>());
                    seen.Add(value);
                    return Keep(seen.Count, seen);
                }
                default:
                    throw new NotSupportedException(aggregator.ToString());
            }
        }

        private object State(object previous, Func<object> start)
        {
            object state;
            return previous != null && _states.TryGetValue(previous, out state) ? state : start();
        }

        private object Keep(object result, object state)
        {
            _states.Add(result, state);
            return result;
        }

        private static object Add(object a, object b)
        {
            if (a is decimal || b is decimal)
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture) + Convert.ToDecimal(b, CultureInfo.InvariantCulture);
            if (a is double || b is double || a is float || b is float)
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
            if (a is long || b is long)
                return Convert.ToInt64(a, CultureInfo.InvariantCulture) + Convert.ToInt64(b, CultureInfo.InvariantCulture);
            return Convert.ToInt32(a, CultureInfo.InvariantCulture) + Convert.ToInt32(b, CultureInfo.InvariantCulture);
        }

        private static int Compare(object a, object b)
        {
            return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
        }
    }
}
