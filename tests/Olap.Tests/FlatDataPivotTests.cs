using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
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

        /// <summary>
        /// Loads the schema (or makes the given change) and waits for the result it builds.
        /// </summary>
        internal static IResult Run(FlatDataSource dataSource, Action change = null)
        {
            var done = new ManualResetEventSlim();
            EventHandler<ResultChangedEventArgs> built = (s, e) => { if (dataSource.Result != null) done.Set(); };
            dataSource.ResultChanged += built;
            (change ?? dataSource.LoadSchemaAsync)();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "no result: " + dataSource.Error);
            dataSource.ResultChanged -= built;
            return dataSource.Result;
        }

        internal static string[] RowCaptions(IResult result)
        {
            return result.RowAxis.Tuples.Select(t => t.Members[0].Caption).ToArray();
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
            // Rows, columns and measure named as 071 names them: "[Row]", "[Column]", "[Row]".
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales(),
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("[Amount]")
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

            Assert.Equal(new[] { "Sofia", "Varna" }, RowCaptions(result));
        }

        [Fact]
        public void AveragesAndCountsDistinctValuesWhenAMeasureIsSetToDoSo()
        {
            var dataSource = new FlatDataSource
            {
                ItemsSource = Sales().Concat(new[] { new Sale { City = "Varna", Product = "B", Amount = 5 } }).ToList(),
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount")
            };
            Run(dataSource);
            var amount = (IMeasureViewModel)dataSource.Measures[0];

            IResult average = Run(dataSource, () => { dataSource.SetMeasureAggregator(amount, MeasureAggregator.Average); dataSource.RefreshGrid(); });
            Assert.Equal(new object[] { 1.5, 17 / 3.0 }, new[] { average.Cells[0, 0].Value, average.Cells[1, 0].Value });

            IResult distinct = Run(dataSource, () => { dataSource.SetMeasureAggregator(amount, MeasureAggregator.DistinctCount); dataSource.RefreshGrid(); });
            Assert.Equal(new object[] { 2, 2 }, new[] { distinct.Cells[0, 0].Value, distinct.Cells[1, 0].Value });
        }

        [Fact]
        public void LevelExpressionReadsCapturedLocalsAndStaticMembers()
        {
            string suffix = "-BG";
            var level = new HierarchyLevelDescriptor { LevelExpression = (Expression<Func<Sale, string>>)(s => string.Concat(s.City, suffix, string.Empty)) };

            Assert.Equal("Sofia-BG", level.GetDataFromInstance(new Sale { City = "Sofia" }));
        }

        public class Ride
        {
            public string RowData { get; set; }
            public string VehicleType { get; set; }
            public string VehicleName { get; set; }
            public int UnitPrice { get; set; }
        }

        /// <summary>
        /// 074's data-source lines on records of its kind: the cube settings are given before the
        /// items, and the initial rows and columns are named "[Dimension].[Hierarchy]".
        /// </summary>
        [Fact]
        public void CubeSettingsGivenBeforeTheItemsShapeTheCubeAndItsInitialLayout()
        {
            var list = new List<Ride>
            {
                new Ride { RowData = "Los Angeles", VehicleType = "Honda", VehicleName = "CBR 1000R", UnitPrice = 11670 },
                new Ride { RowData = "Los Angeles", VehicleType = "Honda", VehicleName = "CBR 650F", UnitPrice = 12499 },
                new Ride { RowData = "Oakland", VehicleType = "Yamaha", VehicleName = "R1", UnitPrice = 15000 },
            };
            FlatDataSource flatDataSource = new FlatDataSource { DimensionsGenerationMode = DimensionsGenerationMode.All };
            CubeMetadata cube = new CubeMetadata();
            cube.DisplayName = "My Data";
            cube.DataTypeFullName = typeof(Ride).FullName;
            DimensionMetadata columnDimension = new DimensionMetadata { SourcePropertyName = "VehicleType", DisplayName = "Vehicle Type" };
            HierarchyDescriptor columnHierarchy = new HierarchyDescriptor { SourcePropertyName = "VehicleType", HierarchyName = "VehicleType", HierarchyDisplayName = "Vehicle Type" };
            columnHierarchy.LevelDescriptors.Add(new HierarchyLevelDescriptor { LevelName = "Vehicle Type", LevelExpressionPath = "VehicleType" });
            columnHierarchy.LevelDescriptors.Add(new HierarchyLevelDescriptor { LevelName = "Vehicle Name", LevelExpressionPath = "VehicleName" });
            columnDimension.HierarchyDescriptors.Add(columnHierarchy);
            cube.DimensionSettings.Add(columnDimension);
            flatDataSource.CubesSettings.Add(cube);
            flatDataSource.ItemsSource = list;
            flatDataSource.Cube = DataSourceBase.GenerateInitialCube("Ride");
            flatDataSource.Columns = DataSourceBase.GenerateInitialItems("[VehicleType].[VehicleType]");
            flatDataSource.Rows = DataSourceBase.GenerateInitialItems("[RowData].[RowData]");
            flatDataSource.Measures = DataSourceBase.GenerateInitialItems("UnitPrice");

            IResult result = Run(flatDataSource);

            Assert.Equal("My Data", flatDataSource.Cube.Caption);
            Assert.Equal(2, ((IFilterViewModel)flatDataSource.Columns.Single()).Hierarchy.Levels.Count);
            Assert.Equal(new[] { "Los Angeles", "Oakland" }, RowCaptions(result));
            Assert.Equal("24169", Cell(result, "Los Angeles", "Honda"));
        }
    }
}
