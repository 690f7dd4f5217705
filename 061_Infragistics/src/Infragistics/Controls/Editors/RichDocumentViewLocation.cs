namespace Infragistics.Controls.Editors
{
    /// <summary>Indicates where to a RichDocumentView will be displayed relative to the rest of the content in the editor.</summary>
    public enum RichDocumentViewLocation
    {
        /// <summary>This view will be displayed in the center of the editor.</summary>
        Center,
        /// <summary>This view will be displayed in the upper area of the editor.</summary>
        Upper,
        /// <summary>This view will be displayed in the lower area of the editor</summary>
        Lower
    }
}
