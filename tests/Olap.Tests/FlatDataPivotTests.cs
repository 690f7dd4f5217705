using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Xunit;

namespace Olap.Tests
{
    public class Sale
    {
        public string City { get; set; }
        public string Product { get; set; }
        public double Amount { get; set; }
    }

    public class FlatDataPivotTests
    {
        private static List<Sale> Sales()
        {
            return new List<Sale>
            {
                new Sale { City = "Sofia", Product = "A", Amount = 1 },
                new Sale { City = "Sofia", Product = "B", Amount = 2 },
                new Sale { City = "Varna", Product = "A", Amount = 5 },
                new Sale { City = "Varna", Product = "A", Amount = 7 },
            };
        }

        internal static IResult Run(FlatDataSource dataSource)
        {
            var done = new ManualResetEventSlim();
            dataSource.ResultChanged += (s, e) => { if (dataSource.Result != null) done.Set(); };
            dataSource.LoadSchemaAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "no result: " + dataSource.Error);
            return dataSource.Result;
        }

        internal static string Cell(IResult result, string row, string column)
        {
            int r = result.RowAxis.Tuples.ToList().FindIndex(t => t.Members[0].Caption == row);
            int c = result.ColumnAxis.Tuples.ToList().FindIndex(t => t.Members[0].Caption == column);
            ICell cell = result.Cells[r, c];
            return cell == null ? null : cell.FormattedValue;
        }

        [Fact]
        public void PivotsAListBySumOfItsNumericProperty()
        {
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales(),
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount")
            };

            IResult result = Run(dataSource);

            Assert.Equal("1", Cell(result, "Sofia", "A"));
            Assert.Equal("2", Cell(result, "Sofia", "B"));
            Assert.Equal("12", Cell(result, "Varna", "A"));
            Assert.Null(Cell(result, "Varna", "B"));
        }

        [Fact]
        public void MembersAreSortedByCaptionUnlessTheirOrderIsPreserved()
        {
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales().AsEnumerable().Reverse().ToList(),
                PreserveMembersOrder = false,
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount")
            };

            IResult result = Run(dataSource);

            Assert.Equal(new[] { "Sofia", "Varna" }, result.RowAxis.Tuples.Select(t => t.Members[0].Caption));
        }
    }
}
