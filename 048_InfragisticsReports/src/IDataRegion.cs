/*
 * Data region contract: a settable data context string plus read-only filter, sort and group
 * expression sequences, the same members IDataProcessingScheme declares with setters.
 */
using System.Collections.Generic;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    /// <summary>
    /// Interface definition for RTE datatregions.
    /// </summary>
    internal interface IDataRegion
    {
        string DataContext { get; set; }

        IEnumerable<Filter> Where { get; }

        IEnumerable<SortExpression> OrderBy { get; }

        IEnumerable<GroupExpression> GroupBy { get; }
    }
}
