/*
 * Describes the TextDecoration enum to the data model. Before Instance is first used, the static
 * constructor adds None as 0 and Underline as 1; the lambda passed to DataEnumType returns
 * TextDecoration.None.
 */
using Infragistics.Models.Data;


namespace Infragistics.Reports
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class TextDecorationDataType
    {
        public static readonly DataEnumType Instance = new DataEnumType("Infragistics.Reports", "TextDecoration", typeof(TextDecoration), t => TextDecoration.None, false);

        static TextDecorationDataType()
        {
            Instance.Values.Capacity = 2;
            Instance.Values.Add(new DataEnumValue("None", 0));
            Instance.Values.Add(new DataEnumValue("Underline", 1));
        }
    }
}
