using System.CodeDom.Compiler;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class RowTypeDataType
    {
        public static readonly DataEnumType Instance;
        static RowTypeDataType()
        {
            Instance = new DataEnumType("Infragistics.Reports", "RowType", typeof(RowType), (t) => { return RowType.Header; }, false);
            Instance.Values.Capacity = 5; Instance.Values.Add(new DataEnumValue("Header", (int)RowType.Header)); Instance.Values.Add(new DataEnumValue("Footer", (int)RowType.Footer)); Instance.Values.Add(new DataEnumValue("Detail", (int)RowType.Detail)); Instance.Values.Add(new DataEnumValue("GroupHeader", (int)RowType.GroupHeader)); Instance.Values.Add(new DataEnumValue("GroupFooter", (int)RowType.GroupFooter));
        }
    }
}
