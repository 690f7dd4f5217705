using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using DynamicMeasuresInPivotGrid;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Xunit;

namespace Olap.Tests
{
    /// <summary>
    /// The dynamic measures of program 054, through its own MyDataSource: a measure declared in the
    /// cube metadata and read from the members of the program's DynamicObject rows.
    /// </summary>
    public class DynamicMeasuresTests
    {
        [Fact]
        public void AMeasureDeclaredInMetadataIsReadFromTheDynamicMembers()
        {
            var dataSource = new MyDataSource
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
                }
            };
            // Mono's WindowsBase stores a dependency property's value without calling its change
            // callback; this makes the call WPF makes.
            var settings = (FlatDataConnectionSettings)dataSource.ConnectionSettings;
            typeof(DependencyObject).GetMethod("OnPropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings,
                new object[] { new DependencyPropertyChangedEventArgs(FlatDataConnectionSettings.ItemsSourceProperty, null, settings.ItemsSource) });

            Assert.Equal(9876m, FlatDataPivotTests.Run(dataSource).Cells[0, 0].Value);
            IResult result = FlatDataPivotTests.Run(dataSource,
                () => dataSource.Measures[0] = dataSource.CreateMeasureViewModel(dataSource.Cube.Measures["measure2"]));

            Assert.Equal(2345m, result.Cells[0, 0].Value);
        }
    }
}
