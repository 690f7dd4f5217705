/*
 * Runs the validation shared by report items. For data regions it checks the data context, filter,
 * sort and group expressions through the host, and for every item it adds the host's binding
 * checks. Errors from all checks go into one list in that order, and subclasses such as
 * ChartValidator call this Validate and add their own checks.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports;
using IR = Infragistics.Reports;

namespace Infragistics.Reports.Engine
{
    internal class DefaultControlValidator : IReportItemValidator
    {
        internal DefaultControlValidator(Infragistics.Reports.ReportItem item, IControlValidatorHost host)
        {
            Item = item;
            Host = host;
        }

        public virtual IEnumerable<EngineError> Validate()
        {
            List<EngineError> engineErrors = new List<EngineError>();

            var dataRegion = Item as IDataRegion;
            if (dataRegion != null)
            {
                engineErrors.AddRange(ValidateDataContext(dataRegion));
                engineErrors.AddRange(ValidateWhere(dataRegion));
                engineErrors.AddRange(ValidateOrderBy(dataRegion));
                engineErrors.AddRange(ValidateGroupBy(dataRegion));
            }
            
            engineErrors.AddRange(Host.ValidateBindings(Item));
            
            return engineErrors;
        } 

        protected IR.ReportItem Item { get; set; }

        protected IControlValidatorHost Host { get; set; }

        protected IEnumerable<EngineError> ValidateDataContext(IDataRegion dataRegion)
        {
            // The data context is validated with the flag set to true, whereas filter, sort and
            // group expressions pass false.
            return Host.ValidateExpression(Item, dataRegion.DataContext, true);
        }

        protected IEnumerable<EngineError> ValidateWhere(IDataRegion dataRegion)
        {
            // Null filter entries are skipped, and each remaining filter expression is validated
            // separately.
            return dataRegion.Where.SelectMany(@where => @where != null ? Host.ValidateExpression(Item, @where.FilterExpression, false) : Enumerable.Empty<EngineError>());
        }

        protected IEnumerable<EngineError> ValidateOrderBy(IDataRegion dataRegion)
        {
            return dataRegion.OrderBy.SelectMany(orderby => orderby != null ? Host.ValidateExpression(Item, orderby.Expression, false) : Enumerable.Empty<EngineError>());
        }

        /// <summary>
        /// An iterator method, so it runs only when the caller enumerates it, here inside AddRange.
        /// </summary>
        protected IEnumerable<EngineError> ValidateGroupBy(IDataRegion dataRegion)
        {
            // Section and table group iterators must have at least one group expression; without
            // any, a single InvalidGroupWithoutGroupExpressions error is returned and no
            // expression checks run.
            if (dataRegion is SectionGroupIterator || dataRegion is TableGroupIterator)
            {
                if (!dataRegion.GroupBy.Any())
                {
                    yield return new InvalidGroupWithoutGroupExpressions(dataRegion.DataContext, (Infragistics.Reports.ReportItem)dataRegion);
                    yield break;
                }
            }

            // Other data regions with an empty GroupBy produce no errors; null group entries are
            // skipped.
            foreach (EngineError engineError in dataRegion.GroupBy.SelectMany(groupby => groupby != null ? Host.ValidateExpression(Item, groupby.Expression, false) : Enumerable.Empty<EngineError>()))
                yield return engineError;
        }
    }
}
