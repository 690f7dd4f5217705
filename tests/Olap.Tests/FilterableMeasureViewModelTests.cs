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
        /// <summary>
        /// A flat-data source that keeps filter expressions, as a filtering view model needs.
        /// </summary>
        private class FilterableDataSource : FlatDataSource, ISupportFilters
        {
            public IEnumerable<ValueFilterCondition> SupportedValueConditions
            {
                get { return new[] { ValueFilterCondition.GreaterThan, ValueFilterCondition.LessThan }; }
            }

            public IEnumerable<TopValueFilterCondition> SupportedTopValueConditions
            {
                get { return new[] { TopValueFilterCondition.Top }; }
            }

            public IEnumerable<IFilterExpression> FilterExpressions { get; set; }
        }

        [Fact]
        public void AppliedConditionsComeBackWhenTheFiltersAreRead()
        {
            var dataSource = new FilterableDataSource
            {
                ItemsSource = new List<Sale> { new Sale { City = "Sofia", Product = "A", Amount = 1 } },
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[City]"),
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
            condition.Value = 3;
            editor.FilterByAll = false;
            editor.ApplyConditions();

            var expression = (ValueConditionExpression)dataSource.FilterExpressions.Single();
            Assert.Equal(ValueFilterCondition.GreaterThan, expression.Condition);
            Assert.Same(city, expression.Level);
            Assert.Equal(LogicalFilterExpressionGroupOperator.Or, ((LogicalFilterExpressionGroup)expression.Group).Operator);

            var reader = new FilterableMeasureViewModel(dataSource, amount);
            reader.FillConditions();
            Assert.Single(reader.ValueConditionViewModels);
            Assert.False(reader.FilterByAll);
        }
    }
}
