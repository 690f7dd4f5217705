using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Xunit;

namespace Olap.Tests
{
    public class FilterableMeasureViewModelTests
    {
        [Fact]
        public void AppliedConditionsFilterTheRowsAndComeBackWhenTheFiltersAreRead()
        {
            var dataSource = new FlatDataSource
            {
                ItemsSource = new List<Sale>
                {
                    new Sale { City = "Sofia", Product = "A", Amount = 3 },
                    new Sale { City = "Sofia", Product = "B", Amount = 3 },
                    new Sale { City = "Varna", Product = "A", Amount = 2 },
                },
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount")
            };
            FlatDataPivotTests.Run(dataSource);
            IMeasure amount = dataSource.Cube.Measures["Amount"];
            ILevel city = dataSource.Rows.OfType<IFilterViewModel>().Single().Hierarchy.Levels[0];

            var editor = new FilterableMeasureViewModel(dataSource, amount);
            editor.FillConditions();
            editor.AddValueCondition();
            IValueConditionViewModel condition = editor.ValueConditionViewModels.Single();
            condition.SelectedLevel = city;
            condition.SelectedValueFilterCondition.Condition = ValueFilterCondition.GreaterThan;
            condition.Value = 4;
            editor.FilterByAll = false;
            IResult result = FlatDataPivotTests.Run(dataSource, editor.ApplyConditions);

            // A city's own value decides: Sofia's 6 is above 4 (each of its cells is not), Varna's 2 is not.
            Assert.Equal(new[] { "Sofia" }, FlatDataPivotTests.RowCaptions(result));
            Assert.Equal("3", FlatDataPivotTests.Cell(result, "Sofia", "B"));
            var expression = (ValueConditionExpression)dataSource.FilterExpressions.Single();
            Assert.Same(city, expression.Level);
            Assert.Equal(LogicalFilterExpressionGroupOperator.Or, ((LogicalFilterExpressionGroup)expression.Group).Operator);

            var reader = new FilterableMeasureViewModel(dataSource, amount);
            reader.FillConditions();
            Assert.Single(reader.ValueConditionViewModels);
            Assert.False(reader.FilterByAll);
        }
    }
}
