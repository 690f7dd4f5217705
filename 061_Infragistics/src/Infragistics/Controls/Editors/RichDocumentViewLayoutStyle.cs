/*
 * Layout styles for a rich document view; WebLayout is the only member.
 */
namespace Infragistics.Controls.Editors
{
    public enum RichDocumentViewLayoutStyle
    {
        WebLayout
    }
}
