using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Infragistics.Models.Data.Serialization.Migration;
using Infragistics.Reports;
using Xunit;

namespace Reports.Tests
{
	public class MigrationTests
	{
		private static XDocument Migrate(string xml)
		{
			var output = new MemoryStream();
			ReportMigrator.Migrate(new MemoryStream(Encoding.UTF8.GetBytes(xml)), output);
			return XDocument.Parse(Encoding.UTF8.GetString(output.ToArray()).TrimStart('\uFEFF'));
		}

		[Fact]
		public void ReportIsMigratedToTheCurrentVersion()
		{
			var doc = Migrate("<Report xmlns='urn:report' Version='1.5'><Report.Sections><Section><Label /><Query Timeout='30' /></Section></Report.Sections></Report>");

			Assert.Equal("1.6", (string)doc.Root.Attribute("Version"));
			Assert.Equal("False", (string)doc.Root.Descendants().Single(e => e.Name.LocalName == "Label").Attribute("CanGrow"));
			Assert.Null(doc.Root.Descendants().Single(e => e.Name.LocalName == "Query").Attribute("Timeout"));
		}

		[Fact]
		public void TableWithDataContextAndNoGroupsGetsOneIterator()
		{
			var doc = Migrate("<Report xmlns='urn:report' Version='1.5'><Report.Sections><Section><Table DataContext='Orders'><Table.RowsDefinition><DetailRow /></Table.RowsDefinition></Table></Section></Report.Sections></Report>");

			var iterator = doc.Root.Descendants().Single(e => e.Name.LocalName == "TableIterator");
			Assert.Equal("Orders", (string)iterator.Attribute("DataContext"));
			Assert.Equal("TableRow", iterator.Elements().Single().Name.LocalName);
		}

		[Fact]
		public void AggregateOverAnExpressionSourceKeepsItsFieldsUnwrapped()
		{
			var doc = Migrate("<Report xmlns='urn:report' Version='1.2' DataSourceName='Orders'><Report.Groups><Group Name='Detail' /></Report.Groups><Report.Sections>" +
				"<PageHeaderSection><Label Text='=Sum(Fields.Price, Parameters.Source) + Fields.Qty' /></PageHeaderSection><DetailSection /></Report.Sections></Report>");

			var text = (string)doc.Root.Descendants().Single(e => e.Name.LocalName == "Label").Attribute("Text");
			Assert.Equal("=Sum(Fields.Price, Parameters.Source) + First(Fields.Qty, DataSources.Orders)", text);
		}

		[Fact]
		public void NewerReportIsRefused()
		{
			Assert.Throws<MigrationException>(() => Migrate("<Report xmlns='urn:report' Version='9.0' />"));
		}
	}
}
