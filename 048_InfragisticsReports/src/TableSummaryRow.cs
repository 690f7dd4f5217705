using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    /// <summary>
    /// Common type for header and footer summary rows, used to tell summary rows apart from detail
    /// rows.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class TableSummaryRow : TableRowBase
    {
        #region Methods

        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }

        #endregion // Methods

        #region Type

        /// <summary>
        /// Gets the <see cref="DataType"/> which stores data specific to instances of the <see cref="TableSummaryRow"/> type.
        /// </summary>

        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableSummaryRow", DataTypeKind.Class, typeof(TableSummaryRow), typeof(TableRowBase), null, t => new TableSummaryRow());
        #endregion // Type
    }
}
