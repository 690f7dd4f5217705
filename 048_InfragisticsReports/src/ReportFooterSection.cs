using System.CodeDom.Compiler;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class ReportFooterSection : SectionBase
    {
        #region Constructors
        public ReportFooterSection()
        {
        }
        #endregion Constructors

        #region DataElement overrides
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion DataElement overrides

        #region ReportFooterSectionDataType Class
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ReportFooterSection", DataTypeKind.Complex, typeof(ReportFooterSection), typeof(SectionBase), null, (t) => { return new ReportFooterSection(); }, null, null);
        #endregion
    }
}
