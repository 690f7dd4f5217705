/*
 * Three visibility states; Visible comes first, so it is the default.
 */
namespace Infragistics.Olap
{
    public enum ExtendedVisibility
    {
        Visible,

        Collapsed,

        Hidden
    }
}
