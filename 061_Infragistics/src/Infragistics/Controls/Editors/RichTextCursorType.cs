/*
 * Cursor kinds: arrow, I-beam, three resize shapes, column, cell or row selection, hyperlink.
 */
namespace Infragistics.Controls.Editors
{
    internal enum RichTextCursorType
    {
        Arrow,
        IBeam,
        SizeNS,
        SizeWE,
        SizeNWSE,
        SelectColumn,
        SelectCell,
        SelectRow,
        Hyperlink
    }
}
