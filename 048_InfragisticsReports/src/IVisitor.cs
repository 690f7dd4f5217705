namespace Infragistics.Reports
{
    /// <summary>
    /// Represents a visitor in a levelled hierarchical structure.
    /// </summary>
    internal interface IVisitor<T> where T : ReportItem
    {
        void VisitEnter(T reportItem);
        void VisitLeave(T reportItem);
    }
}
