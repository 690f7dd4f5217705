namespace Infragistics.Controls.Editors
{
    /// <summary>Specifies how to update changes to a text character when the user types in text.</summary>
    public enum RichDocumentViewTextUpdateMode
    {
        /// <summary>Specifies that new text should be inserted and existing text after the insertion point shift to accommodate the new text.</summary>
        Insert,
        /// <summary>Specifies that new text should be overwrite text after the insertion point.</summary>
        Overwrite
    }
}
