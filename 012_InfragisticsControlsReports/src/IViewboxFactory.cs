using System.Windows.Controls;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring methods and properties for creating instances of viewbox for single report page
    /// </summary>
    internal interface IViewboxFactory
    {
        /// <summary>
        /// Sets the root viewbox.
        /// </summary>
        Viewbox RootViewbox { set; }

        /// <summary>
        /// Gets or sets the value indicating whether components for viewer are immediately required.
        /// </summary>
        bool IsVisualReady { get; set; }

        /// <summary>
        /// Gets the child viewbox instance for one page.
        /// </summary>
        /// <returns>Child viewbox instance for one page.</returns>
        Viewbox GetChildViewbox();

        /// <summary>
        /// Releases the reference to provided viewbox and clears its content.
        /// </summary>
        /// <param name="viewbox">The viewbox to release instance from.</param>
        void ReleaseViewbox(Viewbox viewbox);
    }
}
