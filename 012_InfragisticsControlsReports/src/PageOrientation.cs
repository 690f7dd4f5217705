namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Possible page orientations
    /// </summary>
    public enum PageOrientation
    {
        /// <summary>
        /// Portrait orientation
        /// <image url="portrait.png" />
        /// </summary>
        Portrait,

        /// <summary>
        /// Landscape orientation
        /// <image url="landscape.png" />
        /// </summary>
        Landscape
    }
}
