using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Infragistics.Models.Data;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Expressions;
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

		// A report twice as wide as the page: 800 px pages with no margins, content 1600 px wide.
		private sealed class WideReport : IReportModelManager
		{
			private readonly DataDocument document = new DataDocument(new Infragistics.Reports.Section());
			public DataDocument ReportDocument { get { return this.document; } }
			public Report ReportDefinition { get { return null; } }
			public Assembly ReportAssembly { get { return null; } }
			public string ReportName { get { return null; } }
			public IEnumerable<DataSource> ReportDataSources { get { return null; } }
			public DataSource GetDataSourceByName(string dataSourceName) { return null; }
			public ParseResult GetEffectiveDataContext(IHierarchy item) { return null; }
			public SectionBase ReportHeader { get { return null; } }
			public SectionBase ReportFooter { get { return null; } }
			public SectionBase ReportBody { get { return null; } }
			public PageSection PageHeader { get { return null; } }
			public PageSection PageFooter { get { return null; } }
			public PageSettings PageSettings { get; set; } = new PageSettingsData { Width = 800, Height = 1000 }.ToPageSettings();
			public Margin Margins { get { return null; } }
			public double TopMargin { get { return 0; } }
			public double BottomMargin { get { return 0; } }
			public double LeftMargin { get { return 0; } }
			public double RightMargin { get { return 0; } }
			public double ReportWidth { get { return 1600; } }
			public double ContentWidth { get { return 1600; } }
			public double ContentHeight { get { return 0; } }
			public Color ContentBackground { get { return default(Color); } }
			public void SaveInStorage() { }
		}

		private static Section TallSection(double height, bool splitted = false)
		{
			return new Section(new Infragistics.Reports.Section()) { HeightInPx = height, SafeHeight = height, Visible = true, SplittedItem = splitted };
		}

		// Paginates the fragments on 1000 px pages of a WideReport; a paging without end stops at 20 pages.
		private static List<Page> Paginate(Func<ReportItem, IControlPaginatorHost, IReportItemPaginator> sectionPaginator, params Section[][] fragments)
		{
			var serviceModel = StorageTests.OpenServiceModel(Guid.NewGuid().ToString(), false);
			serviceModel.RegisterService<IReportModelManager>(new WideReport());
			var fragmentsManager = serviceModel.GetService<IFragmentsManager, ProcessedPagesTests>();
			fragmentsManager.PageHeader = fragmentsManager.PageFooter = null;
			var pages = new List<Page>();
			serviceModel.GetService<IPagesManager, ProcessedPagesTests>().PageCreatedHandler += (sender, e) => { pages.Add(e.Page); if (pages.Count > 20) throw new TimeoutException(); };
			serviceModel.GetService<IControlModelManager, ProcessedPagesTests>().Register(typeof(Section), sectionPaginator);
			var paginator = serviceModel.GetService<IFragmentPaginator, ProcessedPagesTests>();

			paginator.Reset();
			paginator.Validate();
			foreach (var sections in fragments)
			{
				var fragment = new Fragment();
				fragment.Items.AddRange(sections);
				paginator.ProcessFragment(fragment, sections == fragments.Last());
			}
			serviceModel.GetService<IReportStorage, ProcessedPagesTests>().CleanupCurrentSession();
			return pages;
		}

		private static async Task<string[]> PaginatedRows(params Section[][] fragments)
		{
			var pagination = Task.Run(() => Paginate(SectionPaginator.SectionPaginatorFactory, fragments));
			Assert.Same(pagination, await Task.WhenAny(pagination, Task.Delay(TimeSpan.FromSeconds(10))));
			// Each row as the section heights on its first page column.
			return (await pagination).Where(p => p.PageColumn == 1).Select(p => p.PageRow + ":" + string.Join(",", p.Sections.Select(s => s.HeightInPx))).ToArray();
		}

		// FragmentsPaginator lays each row of content out on as many page columns as the content is pages wide.
		[Fact]
		public void PagesSideBySideShareTheirPageRow()
		{
			var pages = Paginate((item, host) => new DefaultControlPaginator(item, host), new[] { TallSection(600), TallSection(600) });

			Assert.Equal(new[] { "1:0,1", "2:0,2", "3:1,1", "4:1,2" }, pages.Select(p => p.PageNumber + ":" + p.PageRow + "," + p.PageColumn));
		}

		// FragmentsPaginator drops a section once SectionPaginator has given its last piece; the second one keeps together.
		[Fact]
		public async Task SectionPaginatorEndsWithTheLastSection()
		{
			Assert.Equal(new[] { "0:600,400", "1:600,400" }, await PaginatedRows(new[] { TallSection(600), TallSection(600) }));
		}

		// A section split across two fragments takes its second part once that arrives, and comes out whole.
		[Fact]
		public async Task SectionSplitAcrossFragmentsComesOutWhole()
		{
			Assert.Equal(new[] { "0:600,400" }, await PaginatedRows(new[] { TallSection(300, true) }, new[] { TallSection(300) }));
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
