/*
 * Builds a one-row in-memory data set for a pivot grid in which two measures live in a list rather
 * than as properties, and exposes them as dynamic members. The window creates a MyDataSource over
 * one MyViewModel and hands that same instance to both the data selector and the pivot grid.
 * MyDataSource sets up a flat cube with UsualMeasure as its initial measure, registers cube
 * metadata for the view model's full type name, then adds measure metadata for "measure1" and
 * "measure2". MyViewModel resolves those names at run time through TryGetMember by searching its
 * Measures list.
 */
using Infragistics.Olap;
using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Olap.FlatData;
using System.Linq;
using Infragistics.Controls.Grids;

namespace DynamicMeasuresInPivotGrid
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            var measure1 = 1234;
            var measure2 = 2345;
            var usualMeasure = 9876;
            // This must run before the next two lines, because it is what assigns the dataSelector
            // and xamPivotGrid fields from the XAML.
            InitializeComponent();
            var currentDataSelector = dataSelector;
            var currentXamPivotGrid = xamPivotGrid;
            IOlapViewModel viewModelForSource;
            var dataSource = new MyDataSource
            {
                ItemsSource = new[]
                {
                    new MyViewModel
                    {
                        Measures = new List<MeasureViewModel>
                        {
                            new MeasureViewModel
                            {
                                // These strings must match the names registered in
                                // AddCustomMeasureMetadata, since TryGetMember compares the
                                // requested member name against MeasureType.
                                MeasureType = "measure1",
                                Value = measure1
                            },
                            new MeasureViewModel
                            {
                                MeasureType = "measure2",
                                Value = measure2
                            },
                        },
                        UsualMeasure = usualMeasure,
                        SomeDate = DateTime.Today
                    }
                }
            };
            viewModelForSource = dataSource;
            currentDataSelector.DataSource = dataSource;
            currentXamPivotGrid.DataSource = viewModelForSource;
        }
    }

    public class MyDataSource : FlatDataSource
    {
        public MyDataSource()
        {
            var _flatdataConnectionSettings = new FlatDataConnectionSettings();
            ConnectionSettings = _flatdataConnectionSettings;
            DimensionsGenerationMode = DimensionsGenerationMode.Mixed;
            PreserveMembersOrder = false;
            Cube = GenerateInitialCube("MyViewModel");
            Measures = GenerateInitialItems("UsualMeasure");
            var cubeMetaData = new CubeMetadata
            {
                DisplayName = "My model",
                DataTypeFullName = "DynamicMeasuresInPivotGrid.MyViewModel"
            };
            // This has to come before AddCustomMeasureMetadata, which reads CubesSettings[0].
            CubesSettings.Add(cubeMetaData);
            AddCustomMeasureMetadata();
        }

        /// <summary>
        /// Each name in the list becomes one measure dimension with that name as its source
        /// property, so calling this again adds duplicate entries.
        /// </summary>
        public void AddCustomMeasureMetadata()
        {
            IList<string> measures = new List<string>()
            {
                "measure1",
                "measure2",
            };
            foreach (var measure in measures)
            {
                CubesSettings[0].DimensionSettings.Add(new DimensionMetadata
                {
                    DimensionType = DimensionType.Measure,
                    SourcePropertyName = measure
                });
            }
        }
    }

    public class MyViewModel : System.Dynamic.DynamicObject
    {
        public DateTime SomeDate { get; set; }
        public decimal? UsualMeasure { get; set; }

        public IEnumerable<MeasureViewModel> Measures { get; set; }

        public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
        {
            // Takes the first entry whose MeasureType equals the requested name, so "measure2"
            // yields 2345. Because this always returns true, an unknown name reads as null instead
            // of raising a binding error.
            result = Measures.FirstOrDefault(x => x.MeasureType == binder.Name)?.Value;
            return true;
        }
    }

    public class MeasureViewModel
    {
        public decimal? Value { get; set; }
        public string MeasureType { get; set; }
    }
}
