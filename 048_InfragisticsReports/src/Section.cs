using System.CodeDom.Compiler;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Section : SectionBase
    {
        #region Constructors
        public Section()
        {
        }
        #endregion Constructors

        #region DataElement overrides
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion DataElement overrides

        #region SectionDataType Class
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Section", DataTypeKind.Complex, typeof(Section), typeof(SectionBase), null, (t) => { return new Section(); }, null, null);
        #endregion
    }
}
