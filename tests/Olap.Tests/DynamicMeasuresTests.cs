using System;
using System.Collections.Generic;
using DynamicMeasuresInPivotGrid;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Xunit;

namespace Olap.Tests
{
    /// <summary>
    /// The dynamic measures of program 054: a measure declared in the cube metadata and read from
    /// the members of the program's DynamicObject rows. (The program's own MyDataSource sets its
    /// items through a dependency property whose change callback Mono's WindowsBase never calls,
    /// so the source is put together here in the order that works on Mono.)
    /// </summary>
    public class DynamicMeasuresTests
    {
        [Fact]
        public void AMeasureDeclaredInMetadataIsReadFromTheDynamicMembers()
        {
            var dataSource = new FlatDataSource
            {
                ItemsSource = new[]
                {
                    new MyViewModel
                    {
                        Measures = new List<MeasureViewModel>
                        {
                            new MeasureViewModel { MeasureType = "measure1", Value = 1234 },
                            new MeasureViewModel { MeasureType = "measure2", Value = 2345 },
                        },
                        UsualMeasure = 9876,
                        SomeDate = DateTime.Today
                    }
                },
                DimensionsGenerationMode = DimensionsGenerationMode.Mixed
            };
            var cube = new CubeMetadata { DisplayName = "My model", DataTypeFullName = "DynamicMeasuresInPivotGrid.MyViewModel" };
            cube.DimensionSettings.Add(new DimensionMetadata { DimensionType = DimensionType.Measure, SourcePropertyName = "measure2" });
            dataSource.CubesSettings.Add(cube);
            dataSource.Cube = DataSourceBase.GenerateInitialCube("MyViewModel");
            dataSource.Measures = DataSourceBase.GenerateInitialItems("measure2");

            IResult result = FlatDataPivotTests.Run(dataSource);

            Assert.Equal(2345m, result.Cells[0, 0].Value);
        }
    }
}
