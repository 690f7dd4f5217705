/*
 * Builds one data requirement per series of a chart instance, so the data store fetches each
 * series' data separately. Each requirement names the series' data source and uses the series'
 * position as its key. It lists the member paths the series definition reads plus the label of the
 * chart's first axis. ChartDataStoreLoader later maps the data back to series through these
 * position keys.
 */
using System.Collections.Generic;
using System.Globalization;
using IR = Infragistics.Reports;
using IRI = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine.Controls
{
    internal class ChartDataStoreRequirements : IDataStoreRequirements
    {
        private readonly IRI.Chart _chart;

        public ChartDataStoreRequirements(IRI.ReportItem chart)
        {
            // The as cast gives null for a non-chart item, so this type expects a chart instance.
            _chart = chart as IRI.Chart;
        }

        public DataStoreRequirement[] GetDataRequirements()
        {
            List<DataStoreRequirement> dataRequirements = new List<DataStoreRequirement>();
            int cnt = 0;
            foreach (IRI.ChartSeries chartSeries in _chart.ChartSeries)
            {
                // The key is the series index as an invariant-culture string, e.g. "0" for the
                // first series; the HashSet drops repeated field names.
                DataStoreRequirement reqs = new DataStoreRequirement()
                {
                    ReportDataSourceId = chartSeries.ReportDataSourceId,
                    Expression = cnt.ToString(CultureInfo.InvariantCulture),
                    RequiredFields = new HashSet<string>()
                };
                var requiredFields = reqs.RequiredFields;
                if (chartSeries.RelatedSeries is IR.ColumnSeries)
                {
                    requiredFields.Add(((IR.ColumnSeries)chartSeries.RelatedSeries).ValueMemberPath);
                }
                if (chartSeries.RelatedSeries is IR.AreaSeries)
                {
                    requiredFields.Add(((IR.AreaSeries)chartSeries.RelatedSeries).ValueMemberPath);
                }
                if (chartSeries.RelatedSeries is IR.LineSeries)
                {
                    requiredFields.Add(((IR.LineSeries)chartSeries.RelatedSeries).ValueMemberPath);
                }
                // A financial price series needs four paths (open, close, high, low), while the
                // other series types need one value path each.
                if (chartSeries.RelatedSeries is IR.FinancialPriceSeries)
                {
                    requiredFields.Add(((IR.FinancialPriceSeries)chartSeries.RelatedSeries).OpenMemberPath);
                    requiredFields.Add(((IR.FinancialPriceSeries)chartSeries.RelatedSeries).CloseMemberPath);
                    requiredFields.Add(((IR.FinancialPriceSeries)chartSeries.RelatedSeries).HighMemberPath);
                    requiredFields.Add(((IR.FinancialPriceSeries)chartSeries.RelatedSeries).LowMemberPath);
                }

                // Axis
                if (_chart.RelatedChart.Axes.Count > 0)
                {
                    // Only the first axis of the chart definition is used, and its label is added
                    // to every series' requirement.
                    IR.Axis axis = _chart.RelatedChart.Axes[0];
                    requiredFields.Add(axis.Label);
                }

                dataRequirements.Add(reqs);
                
                cnt++;
            }
            return dataRequirements.ToArray();
        }
    }
}
