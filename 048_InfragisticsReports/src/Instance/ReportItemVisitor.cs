/*
 * Double-dispatch contracts: IVisited has Accept overloads for ReportItem and ten item types plus
 * VisitingEnded, and IVisitor<T> enters and leaves one ReportItem type.
 */
namespace Infragistics.Reports.Instance
{
    internal interface IVisited
    {
        // Decided on this API: not to push DE logic to RE code

        void Accept(ReportItem reportItem);
        /// <summary>
        /// Overloads are chosen by static type, so a Label held in a ReportItem variable goes to
        /// Accept(ReportItem).
        /// </summary>
        void Accept(Fragment fragment);
        void Accept(Page page);
        void Accept(Section section);
        void Accept(Label label);
        void Accept(Table table);
        void Accept(TableRecord tableRecord);
        void Accept(TableRecordField tableRecordField);
        void Accept(Image image);
        void Accept(HorizontalLine horizontalLine);
        void Accept(Chart chart);

        void VisitingEnded();


    }

    internal interface IVisitor<T>
        where T: ReportItem
    {
        void VisitEnter(T reportItem);

        void VisitLeave(T reportItem);
    }
}
