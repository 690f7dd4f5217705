/*
 * Walks a DataObject graph depth-first in pre-order: each object goes to OnVisit, and on Continue
 * the objects held by its properties are visited through a nested property visitor, then its items
 * when it is a collection. Skip stops descent below one object, and the first VisitorAction.Return
 * unwinds the whole recursion and becomes Visit's result.
 */
namespace Infragistics.Models.Data.Visitors
{
    #region ### DepthFirstVisitorBase

    public abstract class DepthFirstVisitorBase<TArgument>
    {
        /// <summary>
        /// Created once per visitor and bound to it, so property values re-enter this visitor's
        /// VisitInternal.
        /// </summary>
        private readonly DepthFirstDataPropertyVisitor<TArgument> _dataPropertyVisitor;

        protected DepthFirstVisitorBase()
        {
            _dataPropertyVisitor = new DepthFirstDataPropertyVisitor<TArgument>(this);
        }

        protected abstract VisitorAction OnVisit(DataProperty property, DataObject obj, TArgument argument);

        #region #### Visit

        public object Visit(DataObject obj, TArgument argument)
        {
            this.OnPrepareVisit(obj, argument);
            VisitorAction action = this.VisitInternal(null, obj, argument);
            // Example: Return(x) gives x, while a walk ending in Continue or Skip gives null.
            return action.IsResult ? action.Result : null;
        }

        #endregion // #### Visit

        #region ### OnPrepareVisit

        protected virtual void OnPrepareVisit(DataObject obj, TArgument argument)
        {
        }

        #endregion // ### OnPrepareVisit

        #region ### VisitInternal

        private VisitorAction VisitInternal(DataProperty property, DataObject obj, TArgument argument)
        {
            var action = this.OnVisit(property, obj, argument);

            // Skip or a result is returned unchanged without descending.
            if (ReferenceEquals(action, VisitorAction.Continue))
            {
                action = _dataPropertyVisitor.Visit(obj, argument);

                // A result found among the property values ends the walk before any collection
                // item is visited.
                if (!action.IsResult)
                {
                    IDataCollection collection = obj as IDataCollection;

                    if (collection != null)
                    {
                        // Count is read once, so items added during the loop are not visited.
                        var count = collection.Count;
                        for (int i = 0; i < count; i++)
                        {
                            var item = collection[i] as DataObject;
                            if (item != null)
                            {
                                // Items inherit the property that held the collection, and the
                                // loop stops at the first result.
                                action = this.VisitInternal(property, item, argument);
                                if (action.IsResult)
                                    break;
                            }
                        }
                    }
                }
            }

            return action;
        }
        #endregion // ### VisitInternal

        #region ### DepthFirstDataPropertyVisitor

        private class DepthFirstDataPropertyVisitor<TVisitorArgument> : DataObjectPropertiesVisitor<TVisitorArgument>
        {
            private readonly DepthFirstVisitorBase<TVisitorArgument> _visitor;

            public DepthFirstDataPropertyVisitor(DepthFirstVisitorBase<TVisitorArgument> visitor)
            {
                _visitor = visitor;
            }

            protected override VisitorAction OnVisit(DataProperty property, DataObject obj, TVisitorArgument argument)
            {
                if (obj == null)
                    return VisitorAction.Continue;

                return _visitor.VisitInternal(property, obj, argument);
            }
        }

        #endregion // ### DepthFirstDataPropertyVisitor
    }

    #endregion // ### DepthFirstVisitorBase
}
