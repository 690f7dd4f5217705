namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Page fit levels available for <see cref="XamReportViewer"/>.
    /// </summary>
    public enum PageFit
    {
        /// <summary>
        /// The zoom is specified manually.
        /// </summary>
        None = 0,
        /// <summary>
        /// The scale factor for page width fits to the actual width of the control.
        /// </summary>
        PageWidth = 1,
        /// <summary>
        /// The scale factor for page height and width fits to the actual width and height of the control.
        /// </summary>
        FullPage = 2

    }

}
