/*
 * Double-dispatch target with one Accept overload per report item kind. Overloads are chosen from
 * the argument's static type, so the ReportItem overload takes any item with no closer match.
 */
using Infragistics.Reports;

namespace Infragistics.Reports
{
    internal partial interface IVisited
    {
        void Accept(ReportItem reportItem);
        void Accept(SectionBase section);
        void Accept(SectionScope scope);
        void Accept(Label label);
        void Accept(TableRowBase row);
        void Accept(TableScope scope);
        void Accept(Table table);
        void Accept(Image image);
        void Accept(HorizontalLine horizontalLine);
        void Accept(Chart chart);
    }
}
