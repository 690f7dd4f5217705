/*
 * Visitor combining IVisitor<T> for ten report item types, each with typed VisitEnter and
 * VisitLeave, plus parameterless VisitEnter and VisitLeave.
 */
using Infragistics.Reports;

namespace Infragistics.Reports
{
    internal partial interface IReportItemVisitor :
        IVisitor<Report>,
        IVisitor<SectionBase>,
        IVisitor<SectionScope>,
        IVisitor<Table>,
        IVisitor<TableRowBase>,
        IVisitor<TableScope>,
        IVisitor<Label>,
        IVisitor<HorizontalLine>,
        IVisitor<Chart>,
        IVisitor<Image>
    {
        void VisitEnter();
        void VisitLeave();
    }
}
