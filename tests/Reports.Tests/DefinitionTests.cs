using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;
using Xunit;

namespace Reports.Tests
{
	public class DefinitionTests
	{
		private const string Definition =
			"<Report xmlns='urn:reports' Version='1.6' Name='Orders'>" +
			"<Report.DataSources>" +
			"<ObjectDataSource Name='Orders' InvocationType='Reports.Tests.OrderSource, Reports.Tests' InvocationMethod='List&lt;Order&gt; OrderSource::GetOrders(Int32)'>" +
			"<ObjectDataSource.Parameters><DataSourceParameter Name='count' Type='System.Int32' Value='=Parameters.Count' /></ObjectDataSource.Parameters>" +
			"<ObjectDataSource.Fields><Field Name='Id' Type='System.Int32' /></ObjectDataSource.Fields>" +
			"</ObjectDataSource>" +
			"</Report.DataSources>" +
			"<Report.Parameters><Parameter Name='Count' DataType='System.Int32' DefaultValue='3' AllowBlank='True' /></Report.Parameters>" +
			"<Report.DesignTimeSettings><DesignTimeSettings DesignSurfaceWidth='8in' /></Report.DesignTimeSettings>" +
			"</Report>";

		[Fact]
		public void DefinitionReadFromXmlIsWrittenBackAndReadAgain()
		{
			var report = DataXmlReader.LoadFromString<Report>(Definition, new DataXmlReaderSettings(DataXmlFormat.Default));

			// Written back, the definition keeps its version and passes the migrator unchanged.
			var output = new MemoryStream();
			ReportMigrator.Migrate(new MemoryStream(Encoding.UTF8.GetBytes(DataXmlWriter.SaveToString(report, new DataXmlWriterSettings(false, DataXmlFormat.Default)))), output);
			var again = DataXmlReader.LoadFromString<Report>(Encoding.UTF8.GetString(output.ToArray()).TrimStart('\uFEFF'), new DataXmlReaderSettings(DataXmlFormat.Default));

			foreach (var read in new[] { report, again })
			{
				Assert.Equal("Orders", read.Name);
				var source = (ObjectDataSource)read.DataSources.Single();
				Assert.Equal("List<Order> OrderSource::GetOrders(Int32)", source.InvocationMethod);
				Assert.Equal("=Parameters.Count", source.Parameters.Single().Value);
				Assert.Equal("Id", source.Fields.Single().Name);
				var parameter = read.Parameters.Single();
				Assert.Equal(typeof(int), parameter.DataType);
				Assert.Equal("3", parameter.DefaultValue);
				Assert.True(parameter.AllowBlank);
				Assert.Equal(new Measure(8, Unit.Inches), read.DesignTimeSettings.DesignSurfaceWidth);
			}
		}
	}
}
