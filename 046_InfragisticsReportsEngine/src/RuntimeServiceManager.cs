/*
 * Discovers runtime provider plug-ins with MEF and hands them out lazily by interface type: URI
 * resolvers, connection providers, font loaders and data source providers. A composition container
 * built over a catalog fills the ImportMany properties of the nested RuntimeCollector with the
 * exports and their metadata. ResolveAll then returns the collection that matches the requested
 * interface. Dispose releases the providers first, then disposes the container and the catalogs.
 */
namespace Infragistics.Reports.Engine
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Runtime.CompilerServices;

    [EngineServiceAttribute(typeof(IRuntimeServices))]
    internal class RuntimeServiceManager : IRuntimeServices, IDisposable
    {
        readonly IMefCatalogs _mefCatalogs;
        readonly CompositionContainer _container;
        readonly RuntimeCollector _collector;

        /// <summary>
        /// Gets the catalogs from the service model and composes over the report catalog.
        /// Composition runs here, so composition errors surface from this constructor.
        /// </summary>
        [ImportingConstructor]
        internal RuntimeServiceManager(IServiceModelManager serviceModel)
        {
            _mefCatalogs = serviceModel.GetService<IMefCatalogs, IRuntimeServices>();
            _container = new CompositionContainer(_mefCatalogs.ReportCatalog);

            _collector = new RuntimeCollector();
            _container.ComposeParts(_collector);
        }

        /// <summary>
        /// Builds its own catalogs and composes over the user catalog instead of the report
        /// catalog.
        /// </summary>
        internal RuntimeServiceManager()
        {
            _mefCatalogs = new MefCatalogs(null);
            _container = new CompositionContainer(_mefCatalogs.UserCatalog);

            _collector = new RuntimeCollector();
            _container.ComposeParts(_collector);
        }

        #region IRuntimeServices Members

        /// <summary>
        /// Dispatches on T only. OfType then keeps items whose runtime type is exactly compatible
        /// with Lazy&lt;T, TM&gt;, so TM must match the declared metadata type. Example:
        /// ResolveAll&lt;IFontLoader, IDictionary&lt;string, object&gt;&gt;() returns nothing,
        /// because the collected items are Lazy&lt;IFontLoader, IFontLoaderCapabilities&gt;. Any
        /// other T yields an empty sequence.
        /// </summary>
        public IEnumerable<System.Lazy<T, TM>> ResolveAll<T, TM>()
        {
            if (typeof(T) == typeof(IReportUriResolver))
            {
                return _collector.ReportLoaderProviders.OfType<System.Lazy<T, TM>>();
            }

            if (typeof(T) == typeof(IReportDbConnectionProvider))
            {
                return _collector.ConnectionStringProviders.OfType<System.Lazy<T, TM>>();
            }

            if (typeof(T) == typeof(IFontLoader))
            {
                return _collector.EmbeddedFontsProvider.OfType<System.Lazy<T, TM>>();
            }

            // Data source collector
            if (typeof(T) == typeof(IReportDataSourceProvider))
            {
                return _collector.DataSourceProviders.OfType<System.Lazy<T, TM>>();
            }

            return Enumerable.Empty<System.Lazy<T, TM>>();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Providers are released while the container that created them still exists; the
            // container and catalogs are disposed afterwards.
            _collector.ReleaseProviders();

            _container.Dispose();
            ((IDisposable)_mefCatalogs).Dispose();
        }
        #endregion

        #region RuntimeCollector

        /// <summary>
        /// Receives every matching export from the container through its ImportMany properties.
        /// </summary>
        internal class RuntimeCollector
        {
            [ImportMany]
            internal IEnumerable<Lazy<IReportUriResolver, IDictionary<string, object>>> ReportLoaderProviders { get; set; }

            [ImportMany]
            internal IEnumerable<Lazy<IReportDbConnectionProvider, IReportDbConnectionProviderCapabilities>> ConnectionStringProviders { get; set; }

            [ImportMany]
            internal IEnumerable<Lazy<IFontLoader, IFontLoaderCapabilities>> EmbeddedFontsProvider { get; set; }

            [ImportMany]
            internal IEnumerable<Lazy<IReportDataSourceProvider, IReportDataSourceProviderCapabilities>> DataSourceProviders { get; set; }

            /// <summary>
            /// Disposes only providers whose lazy values were created, so unused plug-ins are never
            /// instantiated just to be disposed; providers that do not implement IDisposable are
            /// skipped.
            /// </summary>
            public void ReleaseProviders()
            {
                foreach (var dispossable in ReportLoaderProviders.Where(provider => provider.IsValueCreated).Select(provider => provider.Value).OfType<IDisposable>())
                {
                    dispossable.Dispose();
                }

                foreach (var dispossable in ConnectionStringProviders.Where(provider => provider.IsValueCreated).Select(provider => provider.Value).OfType<IDisposable>())
                {
                    dispossable.Dispose();
                }

                foreach (var dispossable in EmbeddedFontsProvider.Where(provider => provider.IsValueCreated).Select(provider => provider.Value).OfType<IDisposable>())
                {
                    dispossable.Dispose();
                }

                foreach (var dispossable in DataSourceProviders.Where(provider => provider.IsValueCreated).Select(provider => provider.Value).OfType<IDisposable>())
                {
                    dispossable.Dispose();
                }
            }
        }

        #endregion
    }
}
