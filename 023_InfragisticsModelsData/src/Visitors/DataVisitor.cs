/*
 * Static entry points over the depth-first and breadth-first visitors. Shared visitor instances
 * take the caller's callback as the visit argument and simply invoke it, so no visitor is
 * allocated per call except in the breadth-first overload with a caller-typed argument, and search
 * is a breadth-first visit whose callback turns the first match into a result.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Models.Data.Visitors
{
    public static class DataVisitor
    {
        #region ### NoArgumentsDepthFirstVisitor

        private static DepthFirstVisitor<Func<DataProperty, DataObject, VisitorAction>> _NoArgumentsDepthFirstVisitor
            = new DepthFirstVisitor<Func<DataProperty, DataObject, VisitorAction>>((p, o, a) => OnNoArgumentVisitorVisit(p, o, a));

        #endregion // ### NoArgumentsDepthFirstVisitor

        #region ### NoArgumentsBreadthFirstVisitor

        private static BreadthFirstVisitor<Func<DataObject, VisitorAction>> _NoArgumentsBreadthFirstVisitor
            = new BreadthFirstVisitor<Func<DataObject, VisitorAction>>((o, a) => OnNoArgumentVisitorVisit(o, a));

        #endregion // ### NoArgumentsBreadthFirstVisitor

        #region ### SearchVisitor

        private static BreadthFirstVisitor<Func<DataObject, bool>> _SearchVisitor
            = new BreadthFirstVisitor<Func<DataObject, bool>>((o, p) => OnSearchVisitorVisit(o, p));

        #endregion // ### SearchVisitor

        /// <summary>
        /// Each object is handled once: a second arrival answers Skip, which also stops descent
        /// below it, so shared references and cycles are not walked again; selector only decides
        /// whether function runs and never prunes the walk.
        /// </summary>
        public static void Visit(DataObject obj, Func<DataProperty, DataObject, bool> selector, Action<DataObject> function)
        {
            var visited = new HashSet<DataObject>();

            _NoArgumentsDepthFirstVisitor.Visit(obj, delegate(DataProperty property, DataObject item)
            {
                if (!visited.Add(item))
                    return VisitorAction.Skip;

                if (selector(property, item))
                    function(item);

                return VisitorAction.Continue;
            });
        }

        /// <summary>
        /// Same as DepthFirstVisit; returns the result of the first callback that answers
        /// VisitorAction.Return, or null.
        /// </summary>
        public static object Visit(DataObject obj, Func<DataProperty, DataObject, VisitorAction> function)
        {
            return _NoArgumentsDepthFirstVisitor.Visit(obj, function);
        }

        public static object DepthFirstVisit(DataObject obj, Func<DataProperty, DataObject, VisitorAction> function)
        {
            return _NoArgumentsDepthFirstVisitor.Visit(obj, function);
        }

        /// <summary>
        /// Creates a visitor per call because the argument type is a method type parameter; the
        /// walk's result is cast to TResult.
        /// </summary>
        public static TResult BreadthFirstVisit<TArgument, TResult>(DataObject obj, TArgument argument, Func<DataObject, TArgument, VisitorAction> function)
        {
            var visitor = new BreadthFirstVisitor<TArgument>(function);
            return (TResult)visitor.Visit(obj, argument);
        }

        public static TResult BreadthFirstVisit<TResult>(DataObject obj, Func<DataObject, VisitorAction> function)
        {
            return (TResult)_NoArgumentsBreadthFirstVisitor.Visit(obj, function);
        }

        public static void BreadthFirstVisit(DataObject obj, Func<DataObject, VisitorAction> function)
        {
            _NoArgumentsBreadthFirstVisitor.Visit(obj, function);
        }

        private static VisitorAction OnNoArgumentVisitorVisit(DataProperty property, DataObject obj, Func<DataProperty, DataObject, VisitorAction> function)
        {
            return function(property, obj);
        }

        private static VisitorAction OnNoArgumentVisitorVisit(DataObject obj, Func<DataObject, VisitorAction> function)
        {
            return function(obj);
        }

        /// <summary>
        /// Example: with a predicate matching the second object dequeued, the first yields Continue
        /// and the second yields Return(second), which ends the walk.
        /// </summary>
        private static VisitorAction OnSearchVisitorVisit(DataObject obj, Func<DataObject, bool> predicate)
        {
            if (predicate(obj))
                return VisitorAction.Return(obj);

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Returns the first match in breadth-first order, the root included, or null when nothing
        /// matches.
        /// </summary>
        public static TResult BreadthFirstSearch<TResult>(DataObject obj, Func<DataObject, bool> predicate) where TResult : DataObject
        {
            return (TResult)_SearchVisitor.Visit(obj, predicate);
        }
    }
}
