/*
 * Caches evaluation results per data source and group path. Each data source owns a list of
 * GroupCache nodes, found by comparing group values element by element, and each node maps
 * expressions to results. Lookups scan that list linearly, and Clear drops every data source at
 * once.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal class ExpressionCache : IExpressionCache
    {
        private readonly IDictionary<DataSource, IList<GroupCache>> _dataSourceCache;

        public ExpressionCache()
        {
            _dataSourceCache = new Dictionary<DataSource, IList<GroupCache>>();
        }

        public bool TryGetValue(DataSource targetDataSource, IEnumerable<object> groupPath, Expression expression, out EvaluationResult value)
        {
            IList<GroupCache> list;
            if (!_dataSourceCache.TryGetValue(targetDataSource, out list))
            {
                value = null;
                return false;
            }

            // SequenceEqual compares in order with default equality, so the path [1, "A"] matches
            // only another path holding 1 then "A"; a null groupPath throws.
            var node = list.FirstOrDefault(gv => gv.GroupValue.SequenceEqual(groupPath));
            if (node != null)
                return node.TryGetValue(expression, out value);
            value = null;
            return false;
        }

        public void AddValue(DataSource targetDataSource, IEnumerable<object> groupPath, Expression expression, EvaluationResult value)
        {
            IList<GroupCache> list;
            if (!_dataSourceCache.TryGetValue(targetDataSource, out list))
            {
                list = new List<GroupCache>();
                _dataSourceCache.Add(targetDataSource, list);
            }

            var node = list.FirstOrDefault(gv => gv.GroupValue.SequenceEqual(groupPath));
            if (node == null)
            {
                node = new GroupCache();
                list.Add(node);
                // The path is copied to an array, so later changes to the caller's sequence cannot
                // alter this node's key.
                node.GroupValue = groupPath.ToArray();

            }
            
            // The indexer overwrites an earlier result stored for an equal expression instead of
            // throwing.
            node.ExpressionCache[expression] = value;
        }

        public void Clear()
        {
            _dataSourceCache.Clear();
        }
    }

    internal class GroupCache
    {
        public GroupCache()
        {
            Subgroups = new List<GroupCache>();
            ExpressionCache = new Dictionary<Expression, EvaluationResult>();
        }

        internal IEnumerable<object> GroupValue { get; set; }
        
        internal IDictionary<Expression, EvaluationResult> ExpressionCache { get; private set; }

        internal IList<GroupCache> Subgroups { get; private set; }

        internal bool TryGetValue(Expression expression, out EvaluationResult value)
        {
            return ExpressionCache.TryGetValue(expression, out value);
        }
    }
}
