namespace Infragistics.Windows.DataPresenter.ExcelExporter
{
    /// <summary>
    /// Specifies the behaviour to cater to the exception which is thrown when a document or page limit of a particular file is reached.
    /// </summary>
    public enum FileLimitBehaviour
    {
        /// <summary>
        /// Will propagate the exception to the application to handle.
        /// </summary>
        ThrowException,
        /// <summary>
        /// Will silently ignore the exceptions and simply make sure that the data rows beyond the limit is not exported.
        /// </summary>
        TruncateData
    }

    /// <summary>
    /// Specifies the read-only information about child records collection spacing.
    /// </summary>
    public enum ChildRecordCollectionSpacing
    {
        /// <summary>
        /// No spacing between child record collections (Default).
        /// </summary>
        None,
        /// <summary>
        /// Add single a row at the end of each child record collection.
        /// </summary>
        SingleRow
    }
}
