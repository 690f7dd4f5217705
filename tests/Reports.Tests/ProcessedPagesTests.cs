using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Instance;
using Xunit;
using Label = Infragistics.Reports.Instance.Label;
using Page = Infragistics.Reports.Instance.Page;
using ReportItem = Infragistics.Reports.Instance.ReportItem;
using Section = Infragistics.Reports.Instance.Section;
using Table = Infragistics.Reports.Instance.Table;

namespace Reports.Tests
{
	// Processing itself needs WPF; these follow the pieces a data-bound report passes through.
	public class ProcessedPagesTests
	{
		private sealed class RecordingPostProcessor : IPostProcessor
		{
			public readonly List<ReportItem> Visited = new List<ReportItem>();
			public void PostProcessReportItem(ReportItem reportItem) { this.Visited.Add(reportItem); }
			public IDictionary<Guid, byte[]> SerializedDataSources { get { return null; } }
			public bool PostProcessingRequired { get { return false; } }
		}

		private static Page PageWithOneLabel(SectionBase relatedSection)
		{
			var section = new Section(relatedSection);
			section.Items.Add(new Label { Text = "Page 2 of 3" });
			var page = new Page { PageNumber = 2 };
			page.Sections.Add(section);
			return page;
		}

		// DataScopeProcessor reads the attached flag from every section of a section iterator.
		[Fact]
		public void SectionsCarryTheAttachedRepeatFlag()
		{
			var header = new Infragistics.Reports.Section { RepeatOnEveryPage = true };

			Assert.True(header.RepeatOnEveryPage);
			Assert.False(SectionScope.GetKeepWithDetail(new Infragistics.Reports.Section()));
		}

		// The engine's page check: oriented width less both side margins (816 px with 96 px each side leaves 624).
		[Fact]
		public void PageSettingsFromTheViewerKeepTheirMargins()
		{
			var settings = new PageSettingsData { Width = 816, Height = 1056, LeftMargin = 96, RightMargin = 96, TopMargin = 48, BottomMargin = 48, IsMirrored = true }.ToPageSettings();

			Assert.Equal(624, settings.OrientedWidth.InPixels - settings.Margin.Left.InPixels - settings.Margin.Right.InPixels);
			Assert.Equal(960, settings.OrientedHeight.InPixels - settings.Margin.Top.InPixels - settings.Margin.Bottom.InPixels);
			Assert.True(settings.Margin.Mirrored);
		}

		// PagesManager.SavePage and GetPage store through the page serializer of the report document.
		[Fact]
		public void StoredPageComesBackWithItsSectionsAndNumber()
		{
			// The definition stands alone: under Mono a report cannot adopt a section (its colours need WPF).
			var definition = new Infragistics.Reports.Section();
			var document = new DataDocument(definition);
			var serviceModel = StorageTests.OpenServiceModel(Guid.NewGuid().ToString(), false);
			var storage = serviceModel.GetService<IReportStorage, ProcessedPagesTests>();
			var serializer = new PageSerializer(serviceModel.GetService<IDragonBinarySerializer, ProcessedPagesTests>(), document);

			storage.Save("PAGES", "PAGE", 2, PageWithOneLabel(definition), serializer);
			var restored = storage.Restore<Page>("PAGES", "PAGE", 2, serializer);
			storage.CleanupCurrentSession();

			Assert.Equal(2, restored.PageNumber);
			var section = restored.Sections.Single();
			Assert.Same(definition, section.RelatedSection);
			Assert.Equal("Page 2 of 3", ((Label)section.Items.Single()).Text);
		}

		// The paginators put a section that reports IsHeader with the headers and one that reports IsFooter with the footers.
		[Fact]
		public void PageHeaderAndFooterSectionsAreToldApart()
		{
			var header = new Section(new PageHeaderSection());
			var footer = new Section(new PageFooterSection());

			Assert.True(header.IsHeader);
			Assert.False(footer.IsHeader);
			Assert.True(footer.IsFooter);
		}

		// FragmentsPaginator projects every section onto a page column through the document's clone.
		[Fact]
		public void ClonedSectionKeepsItsItemsAndDefinition()
		{
			var definition = new Infragistics.Reports.Section();
			var section = PageWithOneLabel(definition).Sections.Single();

			var clone = new DataDocument(definition).Clone(section);

			Assert.Same(definition, clone.RelatedSection);
			var label = (Label)clone.Items.Single();
			Assert.Equal("Page 2 of 3", label.Text);
			Assert.NotSame(section.Items.Single(), label);
		}

		// ReportProcessor.PostProcess hands a page to the post-processor, which must reach the page-number labels.
		[Fact]
		public void PostProcessingVisitsThePageItsSectionsAndTheirItems()
		{
			var page = PageWithOneLabel(new Infragistics.Reports.Section());
			var table = new Table();
			var record = new TableRecord();
			record.Fields.Add(new TableRecordField { Item = new Label { Text = "cell" } });
			table.Records.Add(record);
			page.Sections.Single().Items.Add(table);
			var visitor = new RecordingPostProcessor();

			page.Process(visitor);

			Assert.Equal(new[] { "Page", "Section", "Label", "Table", "TableRecord", "Label" }, visitor.Visited.Select(i => i.GetType().Name));
		}
	}
}
