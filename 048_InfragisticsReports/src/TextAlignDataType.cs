/*
 * Describes the TextAlign enum to the data model. The static constructor runs before Instance is
 * first used and fills its values with Left, Center and Right as 0, 1 and 2; the lambda passed to
 * DataEnumType returns TextAlign.Left.
 */
using Infragistics.Models.Data;


namespace Infragistics.Reports
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class TextAlignDataType
    {
        public static readonly DataEnumType Instance = new DataEnumType("Infragistics.Reports", "TextAlign", typeof(TextAlign), t => TextAlign.Left, false);

        static TextAlignDataType()
        {
            Instance.Values.Capacity = 3;
            Instance.Values.Add(new DataEnumValue("Left", 0));
            Instance.Values.Add(new DataEnumValue("Center", 1));
            Instance.Values.Add(new DataEnumValue("Right", 2));
        }
    }
}
