using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Infragistics.Controls.Reports.ReportProcessorService
{
    /// <summary>
    /// Gives the report service endpoint one-hour send and receive timeouts, because processing and
    /// exporting a large report can take longer than the default minute.
    /// </summary>
    internal sealed class ReportProcessorServiceBehavior : IEndpointBehavior
    {
        private static readonly TimeSpan LongOperationTimeout = new TimeSpan(1, 0, 0);

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            endpoint.Binding.SendTimeout = LongOperationTimeout;
            endpoint.Binding.ReceiveTimeout = LongOperationTimeout;
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
