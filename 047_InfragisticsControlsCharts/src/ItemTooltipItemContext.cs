namespace Infragistics.Controls.Charts {
	using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;


    /// <summary>
    /// This class provides wrapper context instances for tooltips spawned by the ItemTooltipLayer.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ItemTooltipItemContext {
        /// <summary>
        /// The UIElement that may be provide by custom content from a Series or the SeriesViewer via ToolTip.
        /// </summary>
        public UIElement SubContent { get; set; }

        /// <summary>
        /// The data item being targeted, as a DataContext instance which should have an accessible Series and Item property.
        /// </summary>
        public object ItemContext { get; set; }
    }
}
