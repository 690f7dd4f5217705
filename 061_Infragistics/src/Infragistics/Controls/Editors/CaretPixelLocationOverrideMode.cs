/*
 * Three caret location choices: no override, or forced to line start or end.
 */
namespace Infragistics.Controls.Editors
{
    internal enum CaretPixelLocationOverrideMode
    {
        None = 0,
        ForceLocationToStartOfLine = 1,
        ForceLocationToEndOfLine = 2
    }
}
