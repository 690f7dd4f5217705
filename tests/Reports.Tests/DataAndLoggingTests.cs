using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports;
using Infragistics.Reports.Engine.Data;
using Infragistics.Reports.Logging;
using Xunit;

namespace Reports.Tests
{
	public class OrderSource
	{
		public static List<Order> GetOrders(int count)
		{
			return Enumerable.Range(1, count).Select(i => new Order { Id = i }).ToList();
		}
	}

	public class Order
	{
		public int Id { get; set; }
	}

	public class DataAndLoggingTests
	{
		[Fact]
		public void ObjectDataProviderCallsTheMethodWithTheReportParameter()
		{
			var source = new ObjectDataSource
			{
				InvocationType = typeof(OrderSource).AssemblyQualifiedName,
				InvocationMethod = "List<Order> OrderSource::GetOrders(Int32)",
			};
			source.Parameters.Add(new DataSourceParameter { Name = "count", Type = typeof(int).FullName, Value = "=Parameters.Count" });

			var rows = new ObjectDataProvider(source, new Dictionary<string, object> { { "count", 3 } }).Execute().Cast<Order>().ToList();

			Assert.Equal(new[] { 1, 2, 3 }, rows.Select(o => o.Id));
		}

		[Fact]
		public void LogLevelFiltersLessSevereEvents()
		{
			var saved = LogManager.LogLevel;
			try
			{
				LogManager.LogLevel = LogLevel.Warning;

				Assert.True(LogManager.ShouldLogLevel(LogLevel.Error));
				Assert.False(LogManager.ShouldLogLevel(LogLevel.Info));
			}
			finally
			{
				LogManager.LogLevel = saved;
			}
		}
	}
}
