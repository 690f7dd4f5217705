/*
 * Adapts a delegate to the breadth-first walk: the function given to the constructor answers for
 * each dequeued object, and the VisitorAction it returns decides whether the walk continues, skips
 * below that object or ends.
 */
using System;

namespace Infragistics.Models.Data.Visitors
{
    #region ### BreadthFirstVisitor<TArgument>

    public class BreadthFirstVisitor<TArgument> : BreadthFirstVisitorBase<TArgument>
    {
        private readonly Func<DataObject, TArgument, VisitorAction> _func;

        public BreadthFirstVisitor(Func<DataObject, TArgument, VisitorAction> func
            ) : base()
        {
            _func = func;
        }

        protected override VisitorAction OnVisit(DataObject obj, TArgument argument)
        {
            return _func(obj, argument);
        }
    }

    #endregion // ### BreadthFirstVisitor<TArgument>
}
