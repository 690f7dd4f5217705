namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// States in which the PdfExporter can be.
    /// </summary>
    internal enum ClientExporterState
    {
        /// <summary>
        /// Idle state.
        /// </summary>
        Idle,

        /// <summary>
        /// The exporter is about to download report definition and images.
        /// </summary>
        Started,

        /// <summary>
        /// The exporter is during download of report definition and images.
        /// </summary>
        Downloading,
        
        /// <summary>
        /// The exporter is preparing report definition for export.
        /// </summary>
        Processing,
        
        /// <summary>
        /// The exporter is exporting report definition or report definition and images to Pdf.
        /// </summary>
        Exporting,
        
        /// <summary>
        /// The exporter is in process of canceling of pdf export.
        /// </summary>
        Canceling,

        /// <summary>
        /// The exporter is in process of disposing.
        /// </summary>
        Disposing,
    }
}
