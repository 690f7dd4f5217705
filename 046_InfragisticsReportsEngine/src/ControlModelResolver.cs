/*
 * Looks up factory delegates for a control type through an IControlModelDiscoverer, with one
 * Resolve overload each for validators, processors, measurers and paginators. Each overload
 * materializes the discovered entries and takes the Value of the first one if any. It reports
 * success through its return value and sets the out delegate to null otherwise. The class is
 * exported as the IControlModelResolver engine service and, when composed through MEF, gets its
 * discoverer from the service model manager.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    [EngineService(typeof(IControlModelResolver))]
    internal class ControlModelResolver : IControlModelResolver
    {
        #region Constructors

        /// <summary>
        /// Used by MEF composition; it fetches the discoverer from the service model manager and
        /// hands it to the other constructor.
        /// </summary>
        [System.ComponentModel.Composition.ImportingConstructor]
        internal ControlModelResolver(IServiceModelManager serviceModel)
            : this(serviceModel.GetService<IControlModelDiscoverer, IControlModelResolver>())
        { }

        internal ControlModelResolver(IControlModelDiscoverer discoverer)
        {
            // A null discoverer is rejected before it is stored, so Resolve can call it without a
            // check.
            DataContract.NotNull(discoverer, "discoverer");

            ControlModelDiscoverer = discoverer;
        } 

        #endregion  // Constructors

        #region Public methods

        #region Resolve

        public bool Resolve(System.Type controlType, out Func<ReportItem, IControlValidatorHost, IReportItemValidator> validatorFactory)
        {
            // ToList keeps the discovery from running twice (once for Any, once for First); when
            // several factories match, only the first in discovery order is used.
            var factoriesResolved = ControlModelDiscoverer.DiscoverValidator(controlType).ToList();
            if (factoriesResolved.Any())
            {
                validatorFactory = factoriesResolved.First().Value;
                return true;
            }

            validatorFactory = null;
            return false;
        }

        public bool Resolve(System.Type controlType, out Func<ReportItem, IControlProcessorHost, IReportItemProcessor> processorFactory)
        {
            var factoriesResolved = ControlModelDiscoverer.DiscoverProcessor(controlType).ToList();
            if (factoriesResolved.Any())
            {
                processorFactory = factoriesResolved.First().Value;
                return true;
            }

            processorFactory = null;
            return false;
        }

        public bool Resolve(System.Type controlType, out Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer> measurerFactory)
        {
            var factoriesResolved = ControlModelDiscoverer.DiscoverMeasurer(controlType).ToList();
            if (factoriesResolved.Any())
            {
                measurerFactory = factoriesResolved.First().Value;
                return true;
            }

            measurerFactory = null;
            return false;
        }

        public bool Resolve(System.Type controlType, out Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator> paginatorFactory)
        {
            var factoriesResolved = ControlModelDiscoverer.DiscoverPaginator(controlType).ToList();
            if (factoriesResolved.Any())
            {
                paginatorFactory = factoriesResolved.First().Value;
                return true;
            }

            paginatorFactory = null;
            return false;
        }

        #endregion  // Resolve 

        #endregion  // Public methods 

        #region Properties

        /// <summary>
        /// Settable by subclasses, which may replace the discoverer after construction.
        /// </summary>
        protected IControlModelDiscoverer ControlModelDiscoverer { get; set; }
        
        #endregion  // Properties 

    }
}
