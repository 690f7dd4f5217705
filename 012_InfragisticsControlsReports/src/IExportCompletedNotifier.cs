using Infragistics.Reports;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring the methods needed for handling the end of export.
    /// </summary>
    internal interface IExportCompletedNotifier
    {
        /// <summary>
        /// Method executed at the end of process of exporting of the report.
        /// </summary>
        /// <param name="exportCompletedEventArgs">Object conveying information about the end of export.</param>
        void NotifyExportCompleted(ExportCompletedEventArgs exportCompletedEventArgs);
    }
}
