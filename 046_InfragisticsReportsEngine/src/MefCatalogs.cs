using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;

using Infragistics.Reports.Logging;

namespace Infragistics.Reports.Engine
{
#region ImmutableAggregateCatalog

	/// <summary> Immutable  aggregate catalog. </summary>
	/// <seealso cref="System.ComponentModel.Composition.Primitives.ComposablePartCatalog"/>
	internal class ImmutableAggregateCatalog : ComposablePartCatalog
	{
		#region Members
		private readonly IEnumerable<ComposablePartCatalog> _catalogs;
		private readonly IQueryable<ComposablePartDefinition> _partsQuery;
		private Int32 _isDisposed = 0;
		#endregion Members


		#region Constructors
		/// <summary> Constructor. </summary>
		/// <param name="catalogs">  The catalogs. </param>
		public ImmutableAggregateCatalog(params ComposablePartCatalog[] catalogs) : this((IEnumerable<ComposablePartCatalog>)catalogs) { }


		/// <summary> Constructor. </summary>
		/// <param name="catalogs">  The catalogs. </param>
		public ImmutableAggregateCatalog(IEnumerable<ComposablePartCatalog> catalogs)
		{
			_catalogs = catalogs;
			// The query is built once over the same sequence; enumerating Parts re-reads the inner
			// catalogs each time, so parts added to them later still show up.
			_partsQuery = _catalogs.AsQueryable().SelectMany(catalog => catalog.Parts);
		}
		#endregion Constructors


		#region Public members
		/// <summary> Gets the aggregated catalogs. </summary>
		public IEnumerable<ComposablePartCatalog> Catalogs { get { return ThrowIfDisposed(_catalogs); } }
		#endregion Public members


		#region ComposablePartCatalog members
		/// <summary>
		/// Gets the <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePartDefinition"/> 
		/// objects contained in the catalog.
		/// </summary>
		/// <returns>
		/// The <see cref="T:System.Collections.Generic.IEnumerable`1"/> of
		/// <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePartDefinition"/> contained
		/// in the catalog.
		/// </returns>
		public override IQueryable<ComposablePartDefinition> Parts { get { return ThrowIfDisposed(_partsQuery); } }


		/// <summary>
		/// Returns the exports that match the conditions specified in the definition.
		/// </summary>
		/// <param name="definition">The <see cref="T:ImportDefinition"/> that defines the 
		/// conditions of the <see cref="T:ExportDefinition"/> objects to match.</param>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.IEnumerable`1"/> of <see cref="T:System.Tuple`2"/>
		/// containing the <see cref="T:ComposablePartDefinition"/> objects and their corresponding
		/// <see cref="T:ExportDefinition"/> objects for all exports that match the conditions
		/// specified by definition.
		/// </returns>
		public override IEnumerable<Tuple<ComposablePartDefinition, ExportDefinition>> GetExports(ImportDefinition definition)
		{
			// The exports are enumerated lazily, so the disposed check runs when the call is made,
			// not when the result is iterated.
			return ThrowIfDisposed(_catalogs.SelectMany(catalog => catalog.GetExports(definition)));
		}

		/// <summary> Releases unmanaged and - optionally - managed resources. </summary>
		/// <param name="disposing"> <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources. </param>
		protected override void Dispose(Boolean disposing)
		{
			try
			{
				// CompareExchange lets only the first disposing call through; finalizer-path calls
				// and repeat calls skip the inner disposal but still reach base.Dispose.
				if (!disposing || System.Threading.Interlocked.CompareExchange(ref _isDisposed, 1, 0) != 0)
				{
					return;
				}

				// This catalog owns the catalogs it was given and disposes them, so a catalog
				// shared elsewhere must not be passed in here.
				foreach (var catalog in _catalogs)
				{
					catalog.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion ComposablePartCatalog members


		#region Private members
		/// <summary>
		/// Returns its argument unchanged so each accessor can check and return in one expression;
		/// the check reads the flag set by Dispose.
		/// </summary>
		private T ThrowIfDisposed<T>(T value)
		{
			if (_isDisposed == 1)
			{
				throw new ObjectDisposedException("ImmutableAggregateCatalog already disposed");
			}

			return value;
		}
		#endregion Private members
	}
#endregion ImmutableAggregateCatalog


	/// <summary> MEF catalogs for client application. </summary>
	/// <remarks> This class is not thread safe ! </remarks>
	/// <seealso cref="Infragistics.Reports.Engine.IEngineService"/>
	/// <seealso cref="System.IDisposable"/>
	[EngineService(typeof(IMefCatalogs))]
	internal class MefCatalogs : IMefCatalogs, IEngineService, IDisposable
	{
#region Members

		#region System catalog
		/// <summary> Create system catalog. </summary>
		/// <returns> A ComposablePartCatalog. </returns>
		private static ComposablePartCatalog CreateSystemCatalog()
		{
			// Built once per process through a static field, so every MefCatalogs instance shares
			// these assembly catalogs.
			return new ImmutableAggregateCatalog(SystemAssemblies.Select(a => new AssemblyCatalog(a)));
		}

		/// <summary> Gets the system assemblies. </summary>
		private static IEnumerable<Assembly> SystemAssemblies
		{
			get
			{
				return new List<Assembly> 
				{
					// Public API
					typeof(IServiceModelManager).Assembly, // ClientServiceModel.dll

					// Engine
					typeof(ServiceModelManager).Assembly, // ClientReportsEngine.dll
				};
			}
		}
		#endregion System catalog


		#region User catalog
		/// <summary> Create user catalog. </summary>
		/// <returns> A ComposablePartCatalog. </returns>
		private static ComposablePartCatalog CreateUserCatalog()
		{
			return new ImmutableAggregateCatalog(UserAssemblies.Select(a => new AssemblyCatalog(a)));
		}

		/// <summary> Gets the user assemblies. </summary>
		private static IEnumerable<Assembly> UserAssemblies
		{
			get
			{
				// Without a configuration section or runtime assemblies list, the user catalog is
				// empty rather than failing.
				if (ReportsConfigurationSection.Instance == null || ReportsConfigurationSection.Instance.RuntimeAssemblies == null)
				{
					return Enumerable.Empty<Assembly>();
				}

				// ToArray loads and checks every configured assembly once, at catalog creation;
				// failed loads become null and are dropped by CanGetTypes.
				return ReportsConfigurationSection.Instance.RuntimeAssemblies.Select(LoadAssembly).Where(CanGetTypes).ToArray();
			}
		}

		/// <summary> Load assembly. </summary>
		/// <param name="element"> The element. </param>
		/// <returns> The assembly. </returns>
		private static Assembly LoadAssembly(AssemblyElement element)
		{
			try
			{
				// Names are trimmed because configured values may carry surrounding whitespace; a
				// failure is logged and yields null instead of stopping the other assemblies.
				var assembly = Assembly.Load(element.Assembly.Trim());
				Logger.InfoFormatted("[MefCatalogs] Assembly loaded: '{0}'", element.Assembly);
				return assembly;
			}
			catch (Exception ex)
			{
				Logger.ErrorFormatted("[MefCatalogs] Can't load assembly '{0}': {1}", element.Assembly, ex);
				return null;
			}
		}

		/// <summary> Determines if we can get types. </summary>
		/// <param name="assembly"> The assembly. </param>
		/// <returns> True if we can get types, false if not. </returns>
		private static Boolean CanGetTypes(Assembly assembly)
		{
			if (assembly == null)
			{
				return false;
			}

			try
			{
				// An assembly whose types cannot all be loaded is left out entirely, so one bad
				// dependency drops the whole assembly from the catalog.
				assembly.GetTypes();
				return true;
			}
			catch (ReflectionTypeLoadException)
			{
				return false;
			}
		}
		#endregion User catalog

		/// <summary> Add assembly catalog. </summary>
		/// <param name="targetCatalog"> Target catalog. </param>
		/// <param name="assembly">  The assembly. </param>
		private static void AddAssemblyCatalog(AggregateCatalog targetCatalog, Assembly assembly)
		{
			// The same assembly is added only once; the duplicate check happens outside the lock,
			// so two concurrent callers could both pass it.
			if (assembly != null && !targetCatalog.Catalogs.OfType<AssemblyCatalog>().Any(catalog => catalog.Assembly == assembly))
			{
				lock (targetCatalog)
				{
					targetCatalog.Catalogs.Add(new AssemblyCatalog(assembly));
					Logger.InfoFormatted("[MefCatalogs] Assembly [{0}] added to catalog", assembly);
				}
			}
		}

		private static readonly Infragistics.Reports.Logging.ILogger Logger = Infragistics.Reports.Logging.LogManager.GetLogger("Engine");

		private static readonly ComposablePartCatalog SharedSystemCatalog = CreateSystemCatalog();
		private static readonly ComposablePartCatalog SharedUserCatalog = CreateUserCatalog();

		/// <summary>
		/// The report catalog starts with the shared user catalog and then gains the report
		/// assembly, so report parts are composed alongside configured ones.
		/// </summary>
		private readonly AggregateCatalog _reportCatalog = new AggregateCatalog(SharedUserCatalog);
		private Assembly _reportAssembly = null;
#endregion

		/// <summary> 
		/// Initializes a new instance of the <see cref="MefCatalogs"/> class. 
		/// </summary>
		/// <param name="reportAssembly"> The report assembly. </param>
		internal MefCatalogs(Assembly reportAssembly)
		{
			AddAssemblyCatalog(_reportCatalog, reportAssembly);
		}

		#region Properties
		/// <summary> Gets the system catalog. </summary>
		public ComposablePartCatalog SystemCatalog { get { return SharedSystemCatalog; } }

		/// <summary> Gets the user catalog. </summary>
		public ComposablePartCatalog UserCatalog { get { return SharedUserCatalog; } }

		/// <summary> Gets the report catalog. </summary>
		public ComposablePartCatalog ReportCatalog { get { return _reportCatalog; } }

		/// <summary> Gets or sets the report assembly. </summary>
		public Assembly ReportAssembly
		{
			get { return _reportAssembly; }
			// Setting the property also adds the assembly to the report catalog; setting null
			// stores null and adds nothing, and a replaced assembly stays in the catalog.
			set { _reportAssembly = SetReportAssembly(value); }
		}
		#endregion
     
		/// <summary> Sets a report assembly. </summary>
		/// <param name="reportAssembly"> The report assembly. </param>
		/// <returns> The given report assembly. </returns>
		private Assembly SetReportAssembly(Assembly reportAssembly)
		{
			AddAssemblyCatalog(_reportCatalog, reportAssembly);
			return reportAssembly;
		}
           
        
        #region IDisposable

		/// <summary> Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources. </summary>
		public void Dispose()
		{
			// The shared catalogs are removed before disposal so that disposing this aggregate
			// does not dispose catalogs other instances still use.
			_reportCatalog.Catalogs.Remove(SharedSystemCatalog);
			_reportCatalog.Catalogs.Remove(SharedUserCatalog);
			_reportCatalog.Dispose();
		}
		#endregion IDisposable
	}
}
