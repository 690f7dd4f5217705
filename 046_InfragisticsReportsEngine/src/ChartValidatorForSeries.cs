/*
 * Validates one chart series by checking that it has the data member paths its kind needs. The
 * constructor gives the series the chart's data context when it has none of its own. Validate
 * lists the base errors first, then one error for each series kind whose required paths are
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    internal class ChartValidatorForSeries : DefaultControlValidator
    {
        private Chart Chart { get; set; }

        private Series Serie { get; set; }

        internal ChartValidatorForSeries(Chart chart, Series serie, IControlValidatorHost host)
            : base(chart, host)
        {
            Chart = chart;
            Serie = serie;
            // This changes the series itself: a null or empty DataContext is replaced by the
            // chart's before any validation runs.
            if (String.IsNullOrEmpty(Serie.DataContext))
            {
                Serie.DataContext = Chart.DataContext;
            }
        }

        public override IEnumerable<EngineError> Validate()
        {
            List<EngineError> errors = new List<EngineError>();

            errors.AddRange(base.Validate());

            var financialSerie = Serie as FinancialPriceSeries;
            if (financialSerie != null)
            {
                // The set collapses duplicates, so fewer than four entries means two price roles
                // share one path. For example, Open and Close set to the same column give a count
                // of three, which is an error.
                var memberPaths = new HashSet<string>
                {
                    financialSerie.CloseMemberPath,
                    financialSerie.HighMemberPath,
                    financialSerie.LowMemberPath,
                    financialSerie.OpenMemberPath
                };

                // A missing path may arrive as null or as empty; both are tested
                // here.
                if (memberPaths.Count() < 4 || memberPaths.Contains(String.Empty) || memberPaths.Contains(null))
                {
                    errors.Add(new ChartMemberPathEngineError(Chart, ErrorSeverity.Error));
                }
            }

            // Column, area and line series each need a non-empty value member path.
            var columnSerie = Serie as ColumnSeries;
            if (columnSerie != null && String.IsNullOrEmpty(columnSerie.ValueMemberPath))
            {
                errors.Add(new ChartInvalidValueMemberPathEngineError(Chart, ErrorSeverity.Error));
            }

            var areaSerie = Serie as AreaSeries;
            if (areaSerie != null && String.IsNullOrEmpty(areaSerie.ValueMemberPath))
            {
                errors.Add(new ChartInvalidValueMemberPathEngineError(Chart, ErrorSeverity.Error));
            }

            var lineSerie = Serie as LineSeries;
            if (lineSerie != null && String.IsNullOrEmpty(lineSerie.ValueMemberPath))
            {
                errors.Add(new ChartInvalidValueMemberPathEngineError(Chart, ErrorSeverity.Error));
            }

            return errors;
        }
    }
}
