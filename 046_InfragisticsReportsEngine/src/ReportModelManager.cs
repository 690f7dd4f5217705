using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Text;
using System.Linq;

using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Visitors;

using Infragistics.Reports.Expressions;
using Infragistics.Reports.Logging;
using System.Windows.Media;

namespace Infragistics.Reports.Engine
{
	[EngineService(typeof(IReportModelManager))]
	internal class ReportModelManager : ServiceModelFacade<IReportModelManager>, IReportModelManager
	{
		#region Constants
		private const String ModuleName = "REPORT";
		private const String ReportDefinitionEntry = "DEFINITION";
		private const String ReportAssemblyEntry = "ASSEMBLY";
		#endregion Constants


		#region Members
		private PageSettings _pageSettings;

		private class ReportSerializer : ISerializer<Report>
		{
			public void Serialize(Stream serializationStream, Report value)
			{
				// CustomWriter flushes but leaves the storage stream open, because the storage
				// owns that stream.
				using (var writer = new CustomWriter(serializationStream, Encoding.UTF8))
				{
					// The report is written as one length-prefixed UTF-8 string of
					// attribute-format XML, which Deserialize reads back with ReadString.
					writer.Write(DataXmlWriter.SaveToString(value, new DataXmlWriterSettings(false, DataXmlFormat.Attribute)));
				}
			}


			public Report Deserialize(Stream serializationStream)
			{
				using (var reader = new CustomReader(serializationStream, Encoding.UTF8))
				{
					return DataXmlReader.LoadFromString<Report>(reader.ReadString(), new DataXmlReaderSettings(DataXmlFormat.Attribute));
				}
			}
		}

		private class AssemblySerializer : ISerializer<Assembly>
		{
			public void Serialize(Stream serializationStream, Assembly value)
			{
				using (var writer = new CustomWriter(serializationStream, Encoding.UTF8))
				{
					// A null assembly is stored as an empty string, and Deserialize turns an empty
					// string back into null.
					writer.Write((value != null) ? value.FullName : String.Empty);
				}
			}


			public Assembly Deserialize(Stream serializationStream)
			{
				using (var reader = new CustomReader(serializationStream, Encoding.UTF8))
				{
					var assemblyName = reader.ReadString();
					// The assembly is loaded again by full name, so restoring throws if that
					// assembly can no longer be resolved.
					return String.IsNullOrEmpty(assemblyName) ? null : Assembly.Load(assemblyName);
				}
			}
		}

		private static readonly ReportSerializer SharedReportSerializer = new ReportSerializer();
		private static readonly AssemblySerializer SharedAssemblySerializer = new AssemblySerializer();
		#endregion Members


		#region Constructors
		/// <summary> 
		/// Initializes a new instance of the <see cref="ReportModelManager"/> class. 
		/// </summary>
		/// <param name="serviceModel"> The service model. </param>
		[ImportingConstructor]
		internal ReportModelManager(IServiceModelManager serviceModel) : base(serviceModel)
		{
			ReportDocument = new DataDocument(ReportDefinition);
			// The page content background is alpha-blended over opaque white to get a solid
			// colour.
			ContentBackground = ReportDefinition.PageContentBackground.PerformAlphaBlending(new Color(System.Windows.Media.Color.FromArgb(255, 255, 255, 255).ToString()));
		}
		#endregion Constructors


		#region IReportModelManager members
		/// <summary> Gets the report document. </summary>
		public DataDocument ReportDocument { get; internal set; }


		/// <summary> Gets the report definition. </summary>
		public Report ReportDefinition { get { return GetOrRestoreReportDefinition(); } }


		/// <summary> Gets the report assembly. </summary>
		public Assembly ReportAssembly { get { return GetOrRestoreReportAssembly(); } }


		/// <summary> Gets the name of the report. </summary>
		public String ReportName { get { return (ReportDefinition == null) ? String.Empty : ReportDefinition.Name; } }


		/// <summary> Gets the report data sources. </summary>
		public IEnumerable<DataSource> ReportDataSources { get { return (ReportDefinition == null) ? Enumerable.Empty<DataSource>() : ReportDefinition.DataSources; } }


		#region GetDataSourceByName
		/// <summary> Gets a data source by name. </summary>
		/// <param name="dataSourceName"> Name of the data source. </param>
		/// <returns> The data source by name. </returns>
		public DataSource GetDataSourceByName(String dataSourceName)
		{
			// The match ignores case; data sources with a null or empty name are never matched,
			// and the first match wins.
			return ReportDataSources.FirstOrDefault(ds => !String.IsNullOrEmpty(ds.Name) && ds.Name.Equals(dataSourceName, StringComparison.OrdinalIgnoreCase));
		}
		#endregion GetDataSourceByName

		#region GetEffectiveDataContext
		/// <summary> 
		/// Gets the effective data context of an item.
		/// <para> A scoped data context that refers to the current member's "CurrentDataContext" is resolved 
		/// from the hierarchy parent. </para>
		/// </summary>
		public ParseResult GetEffectiveDataContext(IHierarchy item)
		{
			var scope = item as IDataScope;
			if (scope != null)
			{
				// A scope whose data context is the current member's "CurrentDataContext" defers
				// to its hierarchy parent, recursing until a scope with its own context is found.
				var dc = Parser.ParseExpression(scope.DataContext, item);
				var ma = dc.Expression as MemberAccessExpression;
				var ce = (ma != null) ? ma.InnerExpression as ContextExpression : null;
				var il = (ma != null) ? ma.Members.FirstOrDefault() as IdentifierLiteral : null;
				if (ma != null && ce != null && il != null && ce.Scope == ContextScope.CurrentMember && il.Value.Equals("CurrentDataContext", StringComparison.OrdinalIgnoreCase))
				{
					// member context "CurrentDataContext" refer to the data context of current member
					return GetEffectiveDataContext(scope.HierarchyParent);
				}

				return dc;
			}

			// Items that are not data scopes pass the question to their parent; a null item ends
			// the walk with null.
			return (item == null) ? null : GetEffectiveDataContext(item.HierarchyParent);
		}
		#endregion GetEffectiveDataContext


		#region Sections members
		/// <summary> Gets the report header section. </summary>
		public SectionBase ReportHeader { get { return ReportDefinition.Sections.OfType<ReportHeaderSection>().FirstOrDefault(); } }


		/// <summary> Gets the report footer section. </summary>
		public SectionBase ReportFooter { get { return ReportDefinition.Sections.OfType<ReportFooterSection>().FirstOrDefault(); } }


		/// <summary> Gets the report body. </summary>
		public SectionBase ReportBody { get { return ReportDefinition.Sections.OfType<Section>().FirstOrDefault(); } }


		/// <summary> Gets the page header section. </summary>
		public PageSection PageHeader { get { return ReportDefinition.Sections.OfType<PageHeaderSection>().FirstOrDefault(); } }


		/// <summary> Gets the page footer section. </summary>
		public PageSection PageFooter { get { return ReportDefinition.Sections.OfType<PageFooterSection>().FirstOrDefault(); } }
		#endregion


		#region Page settings and layout
		// Report page settings
		/// <summary> Gets the effective page settings. </summary>
		public PageSettings PageSettings { get { return _pageSettings ?? ReportDefinition.PageSettings; } set { _pageSettings = value; } }

		/// <summary> Gets the margins. </summary>
		/// <value> The margins. </value>
		public Margin Margins
		{
			get
			{
				var margin = this.PageSettings.Margin;
				return margin;
			}
		}

		/// <summary>
		/// Returns TOP Margin in pixels
		/// </summary>
		public Double TopMargin
		{
			get
			{
				var margin = this.PageSettings.Margin;
				// Negative margins are clamped to zero and a missing margin counts as zero, so
				// content size never grows beyond the page size.
				return (margin == null) ? 0.0 : Math.Max(0, margin.Top.InPixels);
			}
		}

		/// <summary>
		/// Returns Bottom Margin in pixels
		/// </summary>
		public Double BottomMargin
		{
			get
			{
				var margin = this.PageSettings.Margin;
				return (margin == null) ? 0.0 : Math.Max(0, margin.Bottom.InPixels);
			}
		}

		/// <summary>
		/// Returns Left Margin in pixels
		/// </summary>
		public Double LeftMargin
		{
			get
			{
				var margin = this.PageSettings.Margin;
				return (margin == null) ? 0.0 : Math.Max(0, margin.Left.InPixels);
			}
		}

		/// <summary>
		/// Returns Right Margin in pixels
		/// </summary>
		public Double RightMargin
		{
			get
			{
				var margin = this.PageSettings.Margin;
				return (margin == null) ? 0.0 : Math.Max(0, margin.Right.InPixels);
			}
		}

		/// <summary>
		/// Returns Report Width in pixels
		/// </summary>
		public Double ReportWidth
		{
			get
			{
				// If we are running in the Web Designer, then return the value we use for the 
				// design canvas rather than the value of the page settings.We need this as our 
				// layout algorithm depends on the width of the canvas, and scaling the canvas 
				// does not affect the elements that scale with default width (like footer richtext
				// field that supports text wrapping.
				var settings = ReportDefinition.DesignTimeSettings;
				// When design-time settings exist, the design surface width replaces the page
				// width, so ContentWidth also follows the design surface.
				if (settings != null)
				{
					var designCanvasWidth = settings.DesignSurfaceWidth;
					return designCanvasWidth.InPixels;
				}
				return this.PageSettings.OrientedWidth.InPixels;
			}
		}

		/// <summary>
		/// Returns Report Height in pixels
		/// </summary>
		public Double ReportHeight { get { return this.PageSettings.OrientedHeight.InPixels; } }

		/// <summary>
		/// Content Width
		/// </summary>
		public Double ContentWidth { get { return ReportWidth - LeftMargin - RightMargin; } }

		/// <summary>
		/// Content Height
		/// </summary>
		public Double ContentHeight { get { return ReportHeight - TopMargin - BottomMargin; } }

		/// <summary> Gets or sets the color of the content background. </summary>
		/// <value> The color of the content background. </value>
		public Color ContentBackground { get; private set; }
		#endregion


		/// <summary> Saves the report to storage. </summary>
		public void SaveInStorage()
		{
			// Every child and then the report itself get identifiers before saving, so a restored
			// report keeps stable identities.
			new ReportingDataObjectVisitor((v, children) =>
			{
				DataId.GenerateUuid(children);
				return true;
			}).VisitItem(ReportDefinition);
			DataId.GenerateUuid(ReportDefinition);

			ReportStorage.Save<Report>(ModuleName, ReportDefinitionEntry, ReportDefinition, SharedReportSerializer);
			ReportStorage.Save<Assembly>(ModuleName, ReportAssemblyEntry, ReportAssembly, SharedAssemblySerializer);
		}


		/// <summary> Gets or restore report definition. </summary>
		/// <returns> The or restore report definition. </returns>
		private Report GetOrRestoreReportDefinition()
		{
			// Restore happens only once per session restore: after a definition is set, later
			// reads return it without touching storage.
			if (Configuration.SessionRestoreRequired && Configuration.ReportDefinition == null)
			{
				Configuration.ReportDefinition = ReportStorage.Restore<Report>(ModuleName, ReportDefinitionEntry, SharedReportSerializer);
			}

			return Configuration.ReportDefinition;
		}

		/// <summary> Gets or restore report assembly. </summary>
		/// <returns> The or restore report assembly. </returns>
		private Assembly GetOrRestoreReportAssembly()
		{
			// Same lazy restore as the definition; a stored empty name restores as null, so
			// restore is attempted again on later reads.
			if (Configuration.SessionRestoreRequired && Configuration.ReportAssembly == null)
			{
				Configuration.ReportAssembly = ReportStorage.Restore<Assembly>(ModuleName, ReportAssemblyEntry, SharedAssemblySerializer);
			}

			return Configuration.ReportAssembly;
		}
		#endregion IReportModelManager members
	}

	#region ServiceModelBuilder
	/// <summary> Service model builder. </summary>
	internal static class ServiceModelBuilder
	{
		private static readonly Infragistics.Reports.Logging.ILogger Logger = Infragistics.Reports.Logging.LogManager.GetLogger("Engine");
		/// <summary> Sets up a service model. </summary>
		/// <param name="configuration"> The configuration. </param>
		/// <returns> The new up service model. </returns>
		public static IServiceModelManager Setup(IServiceModelConfiguration configuration)
		{
			// initialize device dpi
			DpiProvider.Instance.SystemDpi = GetClientDpi(configuration);
			// The DPI and client type are fixed first because services created below may read
			// them.
			configuration.ClientType = GetClientType(configuration);

			// build service model with MEF discoverer
			var catalogs = configuration.PreconfigureService<IMefCatalogs>(new MefCatalogs(configuration.ReportAssembly), false);
			var discoverer = configuration.PreconfigureService<IServiceModelDiscoverer>(new ServiceModelMefDiscoverer(catalogs), false);
			var resolver = configuration.PreconfigureService<IServiceModelResolver>(new ServiceModelResolver(configuration, discoverer), false);
			var manager = configuration.PreconfigureService<IServiceModelManager>(new ServiceModelManager(resolver), false); // create the service model
			manager.RegisterService<IServiceModelConfiguration>(configuration); // service model has access to configuration

			// The discoverer is initialized only after the manager and configuration are
			// registered, so discovered services can resolve them.
			discoverer.Initialize(manager);

			// create custom storage
			if (!configuration.SkipCustomStorageCreation && configuration.CustomStorageType != null)
			{
				// initialize storage
				IReportStorage storage = null;
				var constructors = configuration.CustomStorageType.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
				// Constructors are tried in this order: one taking the manager, then the
				// three-argument form, then the two-argument form.
				if (constructors.Any(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType == typeof(IServiceModelManager)))
				{
					storage = (IReportStorage)Activator.CreateInstance(configuration.CustomStorageType, manager);
				}
				else if (constructors.Any(c => c.GetParameters().Length == 3 && c.GetParameters()[0].ParameterType == typeof(String) && c.GetParameters()[1].ParameterType == typeof(Boolean) && c.GetParameters()[2].ParameterType == typeof(Boolean)))
				{
					storage = (IReportStorage)Activator.CreateInstance(configuration.CustomStorageType, configuration.SessionId, configuration.IsServerProcessing, configuration.IsFirstTime);
				}
				else if (constructors.Any(c => c.GetParameters().Length == 2 && c.GetParameters()[0].ParameterType == typeof(String) && c.GetParameters()[1].ParameterType == typeof(Boolean)))
				{
					storage = (IReportStorage)Activator.CreateInstance(configuration.CustomStorageType, configuration.SessionId, configuration.IsServerProcessing);
				}

				if (storage != null)
				{
					configuration.PreconfigureService<IReportStorage>(storage, false);
				}
				else
				{
					// Without a matching constructor no custom storage is registered and the setup
					// continues.
					Logger.ErrorFormatted("Missing {0}.ctor(string sessionId, bool isFirstTime)", configuration.CustomStorageType.FullName);
				}
			}


			// Preconfigured services, including a custom storage, are registered after discovery
			// setup so they are present in the manager.
			foreach (var serviceType in configuration.PreconfiguredServices.Keys)
			{
				manager.RegisterService(configuration.PreconfiguredServices[serviceType], serviceType);
			}

			if (configuration.IsFirstTime)
			{
				// initialize engine with the default values
				manager.GetService<IPagesManager, IServiceModelManager>().TotalPages = 0;
			}

			return manager;
		}


		/// <summary> Gets the client DPI. </summary>
		/// <param name="configuration"> The configuration. </param>
		/// <returns> The client DPI. </returns>
		private static Double GetClientDpi(IServiceModelConfiguration configuration)
		{
			// clients can provide device DPI on 'systemDpi' key
			Double dpi;
			// The systemDpi setting is parsed with the current culture; a missing or unparsable
			// value falls back to 96.
			return (configuration.Settings != null && configuration.Settings.ContainsKey("systemDpi") && Double.TryParse(configuration.Settings["systemDpi"], out dpi)) ? dpi : 96.0;
		}


		/// <summary> Gets the type of the client. </summary>
		/// <param name="configuration"> The configuration. </param>
		/// <returns> The client type. </returns>
		private static String GetClientType(IServiceModelConfiguration configuration)
		{
			// A missing CLIENTTYPE setting yields "?"; present values are upper-cased so
			// comparisons can ignore case.
			return (configuration.Settings != null && configuration.Settings.ContainsKey("CLIENTTYPE")) ? configuration.Settings["CLIENTTYPE"].ToUpperInvariant() : "?";
		}
	}
	#endregion ServiceModelBuilder
}
