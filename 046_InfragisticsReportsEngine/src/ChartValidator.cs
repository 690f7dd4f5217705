/*
 * Validates a chart definition by combining its own data-context check, the shared checks of the
 * base validator and the results of one validator per axis and one per series. The axis and series
 * validators are deferred LINQ queries built in the constructor, so they are created again each
 * time Validate enumerates them and follow the chart's collections as they are at that moment.
 */
using System.Collections.Generic;
using Infragistics.Reports;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    internal class ChartValidator : DefaultControlValidator
    {
        internal ChartValidator(Chart chart, IControlValidatorHost host)
            : base(chart, host)
        {
            Chart = chart;
            AxisValidators = Chart.Axes.Select(axis => new ChartValidatorForAxes(Chart, axis, host));
            SeriesValidators = Chart.ChartSeries.Select(serie => new ChartValidatorForSeries(Chart, serie, host));
        }

        public override IEnumerable<EngineError> Validate()
        {
            List<EngineError> engineErrors = new List<EngineError>();
            // A null or empty DataContext yields an EmptyDataSourceEngineError with the default
            // severity instead of an expression check; otherwise the context is checked as an
            // expression.
            if (string.IsNullOrEmpty(Chart.DataContext))
            {
                engineErrors.Add(new EmptyDataSourceEngineError(Chart, default(ErrorSeverity)));
            }
            else
            {
                engineErrors.AddRange(Host.ValidateExpression(Chart, Chart.DataContext, true));
            }

            engineErrors.AddRange(base.Validate());
            engineErrors.AddRange(AxisValidators.SelectMany(validator => validator.Validate()));
            engineErrors.AddRange(SeriesValidators.SelectMany(validator => validator.Validate()));
            return engineErrors;
        }

        /// <summary>
        /// Registered through the attribute as the validator factory for Chart items; a non-chart
        /// item makes the cast throw.
        /// </summary>
        [ControlValidatorFactory(typeof(Chart))]
        internal static IReportItemValidator ChartValidatorFactory(Infragistics.Reports.ReportItem item, IControlValidatorHost host)
        {
            return new ChartValidator((Chart) item, host);
        }

        private Chart Chart { get; set; }
        private IEnumerable<IReportItemValidator> AxisValidators { get; set; }
        private IEnumerable<IReportItemValidator> SeriesValidators { get; set; }
    }
}
