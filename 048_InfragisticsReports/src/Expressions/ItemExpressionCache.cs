/*
 * Caches parse results on two levels: ParserCache maps an owner object to an ItemExpressionCache,
 * which maps expression text to its ParseResult. A lookup misses when either level lacks the key.
 * Adding creates the owner's inner cache on first use, and clearing an owner drops all of its
 * entries at once.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal class ParserCache : IParserCache
    {
        private readonly IDictionary<object, ItemExpressionCache> _expressionCaches = new Dictionary<object, ItemExpressionCache>();

        public bool TryGetValue(object owner, string expression, out ParseResult parseResult)
        {
            // Setting null first gives callers a defined out value when the owner is missing.
            parseResult = null;

            ItemExpressionCache existingItemCache;
            if (_expressionCaches.TryGetValue(owner, out existingItemCache) == false)
                return false;

            return existingItemCache.TryGetValue(expression, out parseResult);
        }

        public void Add(object owner, string expression, ParseResult parseResult)
        {
            ItemExpressionCache existingItemCache;
            if (_expressionCaches.TryGetValue(owner, out existingItemCache) == false)
            {
                existingItemCache = new ItemExpressionCache();
                _expressionCaches.Add(owner, existingItemCache);
            }

            existingItemCache.AddCachedExpression(expression, parseResult);
        }

        public void Clear(object owner)
        {
            // Removing an owner that is not present does nothing.
            _expressionCaches.Remove(owner);
        }
    }

    internal class ItemExpressionCache
    {
        private readonly IDictionary<string, ParseResult> _cachedAsts = new Dictionary<string, ParseResult>();

        public void AddCachedExpression(string expression, ParseResult parseResult)
        {
            // The indexer overwrites, so adding the same expression text twice keeps the later
            // result instead of throwing; keys compare case-sensitively.
            _cachedAsts[expression] = parseResult;
        }

        public bool TryGetValue(string expression, out ParseResult parseResult)
        {
            return _cachedAsts.TryGetValue(expression, out parseResult);
        }
    }
}
