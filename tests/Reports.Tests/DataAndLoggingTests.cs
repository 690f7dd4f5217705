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
		public void SqlDataProviderBindsTheReportParametersToTheQuery()
		{
			// Mono registers its SQLite provider in machine.config, so the provider is found by name.
			var file = System.IO.Path.GetTempFileName();
			var connectionString = "Data Source=" + file;
			var factory = System.Data.Common.DbProviderFactories.GetFactory("Mono.Data.Sqlite");
			using (var connection = factory.CreateConnection())
			{
				connection.ConnectionString = connectionString;
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = "CREATE TABLE Orders (Id INTEGER, Customer TEXT); INSERT INTO Orders VALUES (1, 'a'), (2, 'b'), (3, 'c');";
				command.ExecuteNonQuery();
			}
			var source = new SqlDataSource
			{
				Name = "Orders",
				DataProvider = "Mono.Data.Sqlite",
				ConnectionString = connectionString,
				Query = new Query { CommandText = "SELECT Id, Customer FROM Orders WHERE Id >= @first AND Customer <> 'x@y' ORDER BY Id" },
			};
			source.Parameters.Add(new DataSourceParameter { Name = "first", Type = typeof(int).FullName, Value = "=Parameters.First" });

			var rows = ReportDataProviderFactory.CreateReportDataProvider(source, new Dictionary<string, object> { { "First", 2 } }, null).Execute().Cast<object>().ToList();

			Assert.Equal(new object[] { "b", "c" }, rows.Select(r => r.GetType().GetProperty("Customer").GetValue(r)));
			var missing = Assert.Throws<Infragistics.Reports.Engine.InternalEngineException>(() => ReportDataProviderFactory.CreateReportDataProvider(source, new Dictionary<string, object>(), null).Execute());
			Assert.Contains("first", missing.Message);
			System.IO.File.Delete(file);
		}

		[Fact]
		public void SqlRowsKeepTheirFieldTypesOnTheSecondRun()
		{
			var file = System.IO.Path.GetTempFileName();
			var connectionString = "Data Source=" + file;
			using (var connection = System.Data.Common.DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
			{
				connection.ConnectionString = connectionString;
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = "CREATE TABLE People (First TEXT, Last TEXT); INSERT INTO People VALUES ('Ada', 'Lovelace');";
				command.ExecuteNonQuery();
			}
			var source = new SqlDataSource { Name = "People", DataProvider = "Mono.Data.Sqlite", ConnectionString = connectionString, Query = new Query { CommandText = "SELECT First, Last FROM People" } };

			for (int run = 0; run < 2; run++)
			{
				var provider = (SqlReportDataProvider)ReportDataProviderFactory.CreateReportDataProvider(source, new Dictionary<string, object>(), null);
				var row = provider.Execute().Cast<object>().Single();

				Assert.Equal("Lovelace", row.GetType().GetProperty("Last").GetValue(row));
				Assert.Equal(typeof(string), provider.ItemInfo.GetFieldType("Last"));
			}
			System.IO.File.Delete(file);
		}

		[Fact]
		public void SqlServerSystemVariablesAreNotParameters()
		{
			var source = new SqlDataSource { DataProvider = "System.Data.SqlClient", Query = new Query { CommandText = "SELECT @@ROWCOUNT WHERE Id = @id" } };

			Assert.Equal(new[] { "id" }, new SqlReportDataProvider(source, null).ParameterNamesInQuery);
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
