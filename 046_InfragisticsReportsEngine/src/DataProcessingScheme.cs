/*
 * Bundles the data context, filters, sort order and grouping for one data request as plain
 * settable properties, with no checks of its own.
 */
using System.Collections.Generic;


namespace Infragistics.Reports.Engine
{
    internal class DataProcessingScheme : IDataProcessingScheme
    {
        #region Implementation of IDataProcessingScheme

        public string DataContext { get; set; }
        public IEnumerable<Filter> Where { get; set; }
        public IEnumerable<SortExpression> OrderBy { get; set; }
        public IEnumerable<GroupExpression> GroupBy { get; set; }

        #endregion
    }
}
