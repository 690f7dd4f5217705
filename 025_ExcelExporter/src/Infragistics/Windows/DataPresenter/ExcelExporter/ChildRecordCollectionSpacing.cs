namespace Infragistics.Windows.DataPresenter.ExcelExporter
{
    /// <summary>
    /// Specifies the behavior for spacing the rows of data for child <see cref="RecordCollectionBase"/> objects within a worksheet generated for a parent <see cref="RecordCollectionBase"/>.
    /// </summary>
    public enum ChildRecordCollectionSpacing
    {
        /// <summary>
        /// No space should be added between the headers for the parent and child <see cref="RecordCollectionBase"/> or between any child <see cref="RecordCollectionBase"/> vertically on the worksheet.
        /// </summary>
        None = 0,

        /// <summary>
        /// A single blank row should be included between the rows of data for any <see cref="RecordCollectionBase"/>.
        /// </summary>
        SingleRow = 1
    }


}
