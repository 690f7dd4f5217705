/*
 * Filters the serializer-driven walk of DataObjectVisitorBase with a delegate that receives this
 * visitor and each object; when it returns false the base step is not run, so that object's
 * properties and collection items are not reached through it.
 */
using System;

namespace Infragistics.Models.Data.Visitors
{
    #region DataObjectVisitor

    public class DataObjectVisitor : DataObjectVisitorBase
    {
        private readonly Func<DataObjectVisitor, DataObject, bool> _visitFunc;

        public DataObjectVisitor(Func<DataObjectVisitor, DataObject, bool> visitFunc
            ) : base()
        {
            _visitFunc = visitFunc;
        }

        public Func<DataObjectVisitor, DataObject, bool> VisitFunc { get { return _visitFunc; } }

        protected override void VisitDataObject(DataProperty property, DataObject obj)
        {
            if (VisitFunc(this, obj))
                base.VisitDataObject(property, obj);
        }
    }
    #endregion // DataObjectVisitor
}
