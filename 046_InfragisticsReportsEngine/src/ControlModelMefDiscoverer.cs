/*
 * Finds control factories through MEF by composing itself against the system catalog in a private
 * container, which fills four lazy import lists of validator, processor, measurer and paginator
 * factories. Each Discover method filters one list by exact equality of the metadata ControlType,
 * and reading Metadata does not create the factory itself. Disposing releases the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Security.Permissions;
namespace Infragistics.Reports.Engine
{
    [EngineService(typeof(IControlModelDiscoverer))]
    internal class ControlModelMefDiscoverer : IControlModelDiscoverer, IDisposable
    {
        #region Imports

        [ImportMany]
        internal IEnumerable<Lazy<Func<ReportItem, IControlValidatorHost, IReportItemValidator>, IControlFactoryMetadataView>> ValidatorFactories { get; set; }

        [ImportMany]
        internal IEnumerable<Lazy<Func<ReportItem, IControlProcessorHost, IReportItemProcessor>, IControlFactoryMetadataView>> ProcessorFactories { get; set; }

        [ImportMany]
        internal IEnumerable<Lazy<Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer>, IControlFactoryMetadataView>> MeasurerFactories { get; set; }

        [ImportMany]
        internal IEnumerable<Lazy<Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator>, IControlFactoryMetadataView>> PaginatorFactories { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Gets the catalogs from the service model and chains to the catalog constructor.
        /// </summary>
        [ImportingConstructor]
        internal ControlModelMefDiscoverer(IServiceModelManager serviceModel)
            : this(serviceModel.GetService<IMefCatalogs, IControlModelDiscoverer>())
        {
        }

        internal ControlModelMefDiscoverer(IMefCatalogs mefCatalogs)
        {
            // ComposeParts fills the ImportMany properties immediately, so the Discover methods
            // work as soon as construction finishes.
            this.Container = new CompositionContainer(mefCatalogs.SystemCatalog);
            this.Container.ComposeParts(this);
        }

        #endregion

        /// <summary>
        /// The filter is deferred and runs each time the result is enumerated; a derived control
        /// type does not match its base type's factories.
        /// </summary>
        public IEnumerable<Lazy<Func<ReportItem, IControlValidatorHost, IReportItemValidator>, IControlFactoryMetadataView>> DiscoverValidator(Type controlType)
        {
            return this.ValidatorFactories.Where(factory => factory.Metadata.ControlType == controlType);
        }

        public IEnumerable<Lazy<Func<ReportItem, IControlProcessorHost, IReportItemProcessor>, IControlFactoryMetadataView>> DiscoverProcessor(Type controlType)
        {
            return this.ProcessorFactories.Where(factory => factory.Metadata.ControlType == controlType);
        }

        public IEnumerable<Lazy<Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer>, IControlFactoryMetadataView>> DiscoverMeasurer(Type controlType)
        {
            return this.MeasurerFactories.Where(factory => factory.Metadata.ControlType == controlType);
        }

        public IEnumerable<Lazy<Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator>, IControlFactoryMetadataView>> DiscoverPaginator(Type controlType)
        {
            return this.PaginatorFactories.Where(factory => factory.Metadata.ControlType == controlType);
        }

        protected CompositionContainer Container { get; set; }

        #region IDisposable Members

        /// <summary>
        /// Disposing the container also releases the parts it created, so the lazy factory values
        /// should not be used afterward.
        /// </summary>
        public void Dispose()
        {
            this.Container.Dispose();
        }

        #endregion
    }
}
