using System.CodeDom.Compiler;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class ReportHeaderSection : SectionBase
    {
        #region Constructors
        public ReportHeaderSection()
        {
        }
        #endregion Constructors

        #region DataElement overrides
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion DataElement overrides

        #region ReportHeaderSectionDataType Class
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ReportHeaderSection", DataTypeKind.Complex, typeof(ReportHeaderSection), typeof(SectionBase), null, (t) => { return new ReportHeaderSection(); }, null, null);
        #endregion
    }
}
