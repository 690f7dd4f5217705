/*
 * Turns an untyped sequence into report rows by applying a data processing scheme's filters, sort
 * keys and group keys as LINQ queries. Compute parses each scheme entry into an expression and
 * builds a generic DataContext for the sequence's element type through reflection. It then hands
 * the parsed arrays to Applly through the non-generic UntypedDataContext base. Applly filters
 * first, then sorts the filtered items, then groups the sorted items. The expression evaluator
 * from the service model turns each parsed expression into a typed lambda.
 */
namespace Infragistics.Reports.Engine.Data.Linq
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Infragistics.Reports.Expressions;

	internal class LinqDataManager: ServiceModelFacade<LinqDataManager>
    {
        public LinqDataManager(IServiceModelManager serviceModel) : 
            base(serviceModel)
        {
        }

        /// <summary>
        /// Returns null only when the created context is not an UntypedDataContext; otherwise it
        /// returns the list built by Applly.
        /// </summary>
        public IEnumerable Compute(IEnumerable sourceData, IDataProcessingScheme dataPlan)
        {
            // Casting to object makes any IEnumerable queryable. As a result, ElementType below is
            // object, and the context is created as DataContext<object>.
            var typedData = sourceData.Cast<object>().AsQueryable();

            Type elementType = typedData.ElementType;
            var dataProcessorContext = typeof(DataContext<>).MakeGenericType(elementType);
            // Reflection is needed because T is only known at run time, so the constructor is
            // called with the queryable and the evaluator in that order.
            UntypedDataContext context = Activator.CreateInstance(
                dataProcessorContext,
                new object[] { typedData, ServiceModel.GetService<IExpressionEvaluator, LinqDataManager>() }) as UntypedDataContext;
            
            if (context != null)
            {
                return context.Applly(
                    dataPlan.Where.Select(this.Parse).ToArray(),
                    dataPlan.OrderBy.Select(this.Parse).ToArray(),
                    dataPlan.GroupBy.Select(this.Parse).ToArray());
            }

            return null;
        }

        /// <summary>
        /// A null filter becomes a null expression, which Applly skips.
        /// </summary>
        private Expression Parse(Infragistics.Reports.Filter where)
        {
            if(where == null)
            {
                return null;
            }

            return Parser.ParseExpression(where.FilterExpression).Expression;
        }

        /// <summary>
        /// A null sort entry becomes a default struct whose Expression is null, so Applly skips it
        /// like a null filter.
        /// </summary>
        private OrderByExpression Parse(Infragistics.Reports.SortExpression orderby)
        {
            if(orderby == null)
            {
                return default(OrderByExpression);
            }

            return new OrderByExpression
            {
                Expression = Parser.ParseExpression(orderby.Expression).Expression,
                IsDescending = orderby.IsDescending
            };
        }

        private Expression Parse(GroupExpression groupby)
        {
            if(groupby == null)
            {
                return null;
            }

            return Parser.ParseExpression(groupby.Expression).Expression;
        }

        internal struct OrderByExpression
        {
            public bool IsDescending;
            public Expression Expression;
            /// <summary>
            /// Shows the direction and the expression, for example "DSC:Price" for a descending
            /// sort.
            /// </summary>
            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", IsDescending ? "DSC" : "ASC", Expression);
            }
        }
    
        internal abstract class UntypedDataContext
        {
            public abstract IEnumerable Applly(
                Expression[] wheres,
                OrderByExpression[] orderbys,
                Expression[] groupbys);
        }

        internal class DataContext<T>: UntypedDataContext
        {
            public DataContext(IQueryable<T> typedData, IExpressionEvaluator evaluator)
            {
                this.TypedData = typedData;
                this.Evaluator = evaluator;
            }

            private IQueryable<T> TypedData { get; set; }
            private IExpressionEvaluator Evaluator { get; set; }
            
            /// <summary>
            /// Null entries in any of the three arrays are ignored, so an empty or all-null scheme
            /// returns the items unchanged as a list.
            /// </summary>
            public override IEnumerable Applly(
                Expression[] wheres, 
                OrderByExpression[] orderbys, 
                Expression[] groupbys)
            {
                // Each filter is appended as another Where, so an item must pass every filter. For
                // two filters A and B the query is TypedData.Where(A).Where(B).
                var filteredItems = wheres
                    .Where(w => w != null)
                    .Select(this.BuildLinq<bool>)
                    .ToArray()
                    .Aggregate(
                        this.TypedData as IQueryable<T>,
                        (current, linqWhere) => current.Where(linqWhere));

                IOrderedQueryable<T> orderedItems = null;
                // The first remaining sort key starts the ordering and each later one refines it.
                // For example, [A asc, null, B desc] becomes OrderBy(A).ThenByDescending(B).
                foreach (OrderByExpression s in orderbys.Where(s => s.Expression != null))
                {
                    var item = this.BuildLinq<object>(s.Expression);
                    orderedItems = orderedItems == null ? 
                        s.IsDescending ? 
                            filteredItems.OrderByDescending(item) : 
                            filteredItems.OrderBy(item) : 
                        s.IsDescending ? 
                            orderedItems.ThenByDescending(item) : 
                            orderedItems.ThenBy(item);
                }

                // With no sort keys, the filtered items keep their source order.
                var items = orderedItems ?? filteredItems;

                // Group keys are compiled to delegates so that each grouping key below can call
                // them directly on an item.
                var groupByDelegates = groupbys
                    .Where(g => g != null)
                    .Select(gb => this.BuildLinq<object>(gb).Compile())
                    .ToArray();

                // Two to five keys are combined into a Tuple, which compares its parts by value.
                // Six or more keys go into an object array that is compared with ArrayComparer.
                switch (groupByDelegates.Length)
                {
                    case 0: return items.ToList();
                    case 1: return items.GroupBy(groupByDelegates[0]).ToList<IGrouping<object, T>>();
                    case 2:
                        return items.GroupBy(item => Tuple.Create(groupByDelegates[0](item), groupByDelegates[1](item))).ToList();
                    case 3:
                        return items.GroupBy(item => Tuple.Create(groupByDelegates[0](item), groupByDelegates[1](item), groupByDelegates[2](item))).ToList();
                    case 4:
                        return items.GroupBy(item => Tuple.Create(groupByDelegates[0](item), groupByDelegates[1](item), groupByDelegates[2](item), groupByDelegates[3](item))).ToList();
                    case 5:
                        return items.GroupBy(item => Tuple.Create(groupByDelegates[0](item), groupByDelegates[1](item), groupByDelegates[2](item), groupByDelegates[3](item), groupByDelegates[4](item))).ToList();
                    default:
                        return items.GroupBy(item => groupByDelegates.Select(cgb => cgb(item)).ToArray(), new ArrayComparer()).ToList();
                }
            }

            /// <summary>
            /// The evaluator's lambda takes one parameter of type T. Its body is converted to TR,
            /// which boxes value keys to object or makes a filter return bool.
            /// </summary>
            private System.Linq.Expressions.Expression<Func<T, TR>> BuildLinq<TR>(Expression e)
            {
                System.Linq.Expressions.LambdaExpression expr = this.Evaluator.GenerateLinqExpression(e, typeof(T));
                var res = System.Linq.Expressions.Expression.Lambda<Func<T, TR>>(
                    System.Linq.Expressions.Expression.Convert(
                        expr.Body,
                        typeof(TR)),
                    expr.Parameters);
                return res;
            }

            private class ArrayComparer: IEqualityComparer<object[]>
            {
                /// <summary>
                /// Arrays are equal when both are null, or when they have the same length and each
                /// position matches under object.Equals. For example, [1, "a"] equals [1, "a"].
                /// </summary>
                public bool Equals(object[] x, object[] y)
                {
                    return (x == null && y == null || 
                            x != null && y != null && 
                            x.Length == y.Length && !x.Select((_, i)=> !object.Equals(y[i], x[i])).Any(b => b));
                }
                
                /// <summary>
                /// Element hashes are combined with a bitwise AND, with null elements counted as 0.
                /// A null array hashes to 0.
                /// </summary>
                public int GetHashCode(object[] obj)
                {
                    if(obj != null)
                    {
                        return obj.Select(i => i == null ? 0 : i.GetHashCode()).Aggregate((a, b) => a & b);
                    }

                    return 0;
                }
            }
        }            
    }
}
