using System;
using System.Linq;
using Xunit;

namespace ChartPrograms.Tests
{
    public class StackedChartDataTests
    {
        [Fact]
        public void GenerateDataGivesOneRowPerDayWithTitlesAfterTheFirst()
        {
            var rows = global::XamDataChart.ChartData.GenerateData(20);

            Assert.Equal(20, rows.Count);
            Assert.Null(rows[0].Title);
            for (int i = 1; i < rows.Count; i++)
            {
                Assert.Equal("Title " + i, rows[i].Title);
                Assert.Equal(rows[0].Date.Date.AddDays(i), rows[i].Date.Date);
                Assert.True(rows[i].Value2 > rows[i - 1].Value2);
            }
        }
    }

    public class SessionFlowDataTests
    {
        [Fact]
        public void GenerateDataCoversTheSessionMinuteByMinute()
        {
            var points = global::XamZoomarWidth.ChartData.GenerateData();

            Assert.Equal(390, points.Count);
            Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(30), points.First().TimeStamp);
            Assert.Equal(DateTime.Today.AddHours(15).AddMinutes(59), points.Last().TimeStamp);
            Assert.Equal(10 * 1028266, points[10].Flow);
        }
    }
}
