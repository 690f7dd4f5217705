/*
 * Passes the visit predicate to the base DataObjectVisitor and exposes its inherited Visit as a
 * public VisitItem for visiting one data object.
 */
namespace Infragistics.Reports.Engine
{
    using System;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Visitors;

    internal class ReportingDataObjectVisitor : DataObjectVisitor
    {
        public ReportingDataObjectVisitor(Func<DataObjectVisitor, DataObject, bool> func)
            : base(func)
        {
        }

        public void VisitItem(DataObject item)
        {
            this.Visit(item);
        }
    }
}
