namespace Infragistics.Controls.Editors
{
    /// <summary>Describes a location around a view.</summary>
    public enum RichDocumentViewMarginLocation
    {
        /// <summary>Specifies the left side of a view.</summary>
        Left,
        /// <summary>Specifies the top of a view.</summary>
        Top,
        /// <summary>Specifies the right side of a view.</summary>
        Right,
        /// <summary>Specifies the bottom of the view.</summary>
        Bottom
    }
}
