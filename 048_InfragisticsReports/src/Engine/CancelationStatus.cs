/*
 * Tracks whether a report run was canceled. It keeps a local flag and, when processing runs on the
 * server, mirrors the flag as a "CANCELED" switch in report storage, so any status reading that
 * storage sees it.
 */
using System.ComponentModel.Composition;

namespace Infragistics.Reports.Engine
{
    [EngineService(typeof(ICancellationManager))]
    internal class CancelationStatus : ICancellationManager, IEngineService
    {
        private readonly IReportStorage storage;
        private readonly IServiceModelConfiguration configuration;
        private bool canceled;

        /// <summary>
        /// MEF uses this constructor and takes both storage and configuration from the service
        /// model under ICancellationManager.
        /// </summary>
        [ImportingConstructor]
        public CancelationStatus(IServiceModelManager serviceModel)
        {
            storage = serviceModel.GetService<IReportStorage, ICancellationManager>();
            configuration = serviceModel.GetService<IServiceModelConfiguration, ICancellationManager>();
        }

        public CancelationStatus(IReportStorage pStorage)
        {
            storage = pStorage;
        }

        public void Cancel()
        {
            canceled = true;
            if (IsServerProcessing)
                storage.TurnOn("CANCELED");
        }

        public bool IsCanceled
        {
            // The local flag is checked first, so a cancel made here counts even when storage is
            // not consulted.
            get { return canceled || (IsServerProcessing && storage.IsTurnedOn("CANCELED")); }
        }

        // Built on a storage alone, the status shares its flag through that storage.
        private bool IsServerProcessing { get { return configuration == null || configuration.IsServerProcessing; } }
    }
}
