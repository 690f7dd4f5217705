/*
 * Adapts a delegate to the depth-first walk, passing it the property through which each object was
 * reached (null for the root) and the visit argument; null objects get Continue without calling
 * the delegate.
 */
using System;

namespace Infragistics.Models.Data.Visitors
{
    #region DepthFirstVisitor

    public class DepthFirstVisitor<TArgument> : DepthFirstVisitorBase<TArgument>
    {
        private readonly Func<DataProperty, DataObject, TArgument, VisitorAction> _func;

        public DepthFirstVisitor(Func<DataProperty, DataObject, TArgument, VisitorAction> func
            ) : base()
        {
            _func = func;
        }

        protected override VisitorAction OnVisit(DataProperty property, DataObject obj, TArgument argument)
        {
            if(obj == null)
                return VisitorAction.Continue;

            return _func(property, obj, argument);
        }
    }
    #endregion // DepthFirstVisitor
}
