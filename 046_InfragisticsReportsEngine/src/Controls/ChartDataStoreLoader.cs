/*
 * Hands each loaded data set to the chart series it was requested for, reading the requirement key
 * as that series' index; items that are not chart instances are ignored.
 */
using System.Collections.Generic;
using System.Globalization;
using IR = Infragistics.Reports;
using IRI = Infragistics.Reports.Instance;
using Infragistics.Models.Data;

namespace Infragistics.Reports.Engine.Controls
{
    internal class ChartDataStoreLoader : IDataStoreLoader
    {
        public void LoadDataRequirements(IRI.ReportItem reportItem, IDictionary<string, System.Collections.IEnumerable> dataPerRequirement)
        {
            var chart = reportItem as IRI.Chart;
            if (chart == null)
                return;

            foreach (var keyValuePair in dataPerRequirement)
            {
                // Keys are the index strings written by ChartDataStoreRequirements, e.g. "2"
                // selects the third series; a non-numeric key throws FormatException.
                int seriesIdx = int.Parse(keyValuePair.Key, CultureInfo.InvariantCulture);
                IRI.ChartSeries series = chart.ChartSeries[seriesIdx];

                series.DataSource = keyValuePair.Value;
            }
        }  
    }
}
