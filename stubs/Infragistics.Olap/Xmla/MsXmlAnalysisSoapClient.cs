// Stands in for the XMLA service reference (the WCF proxy of the XML for Analysis SOAP service) whose
// generated code the first commit holds only in part: client, request and response messages, and
// the HttpGet/HttpPost contracts its unused clients name.
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Infragistics.Olap.Xmla
{
    [ServiceContract(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public interface MsXmlAnalysisHttpGet
    {
    }

    [ServiceContract(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public interface MsXmlAnalysisHttpPost
    {
    }

    [XmlType(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    [XmlRoot(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class Discover
    {
        [XmlElement(Order = 0)]
        public string RequestType { get; set; }

        [XmlElement(Order = 1)]
        public XElement Restrictions { get; set; }

        [XmlElement(Order = 2)]
        public XElement Properties { get; set; }
    }

    [XmlType(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    [XmlRoot(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class Execute
    {
        [XmlElement(Order = 0)]
        public XElement Command { get; set; }

        [XmlElement(Order = 1)]
        public XElement Properties { get; set; }
    }

    [XmlType(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    [XmlRoot(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class DiscoverResponse
    {
        [XmlElement(Order = 0)]
        public XElement @return { get; set; }
    }

    [XmlType(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    [XmlRoot(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class ExecuteResponse
    {
        [XmlElement(Order = 0)]
        public XElement @return { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class DiscoverRequest
    {
        [MessageBodyMember(Namespace = "urn:schemas-microsoft-com:xml-analysis", Order = 0)]
        public Discover Discover;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement Session;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement BeginSession;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement EndSession;

        public DiscoverRequest()
        {
        }

        public DiscoverRequest(Discover Discover, XElement Session, XElement BeginSession, XElement EndSession)
        {
            this.Discover = Discover;
            this.Session = Session;
            this.BeginSession = BeginSession;
            this.EndSession = EndSession;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class DiscoverResponse1
    {
        [MessageBodyMember(Namespace = "urn:schemas-microsoft-com:xml-analysis", Order = 0)]
        public DiscoverResponse DiscoverResponse;

        public DiscoverResponse1()
        {
        }

        public DiscoverResponse1(DiscoverResponse DiscoverResponse)
        {
            this.DiscoverResponse = DiscoverResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class ExecuteRequest
    {
        [MessageBodyMember(Namespace = "urn:schemas-microsoft-com:xml-analysis", Order = 0)]
        public Execute Execute;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement Session;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement BeginSession;

        [MessageHeader(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public XElement EndSession;

        public ExecuteRequest()
        {
        }

        public ExecuteRequest(Execute Execute, XElement Session, XElement BeginSession, XElement EndSession)
        {
            this.Execute = Execute;
            this.Session = Session;
            this.BeginSession = BeginSession;
            this.EndSession = EndSession;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class ExecuteResponse1
    {
        [MessageBodyMember(Namespace = "urn:schemas-microsoft-com:xml-analysis", Order = 0)]
        public ExecuteResponse ExecuteResponse;

        public ExecuteResponse1()
        {
        }

        public ExecuteResponse1(ExecuteResponse ExecuteResponse)
        {
            this.ExecuteResponse = ExecuteResponse;
        }
    }

    public class DiscoverCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public DiscoverCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public DiscoverResponse1 Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return (DiscoverResponse1)this.results[0];
            }
        }
    }

    public class ExecuteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public ExecuteCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ExecuteResponse1 Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return (ExecuteResponse1)this.results[0];
            }
        }
    }

    public class MsXmlAnalysisSoapClient : ClientBase<MsXmlAnalysisSoap>, MsXmlAnalysisSoap
    {
        private BeginOperationDelegate onBeginDiscoverDelegate;
        private EndOperationDelegate onEndDiscoverDelegate;
        private SendOrPostCallback onDiscoverCompletedDelegate;
        private BeginOperationDelegate onBeginExecuteDelegate;
        private EndOperationDelegate onEndExecuteDelegate;
        private SendOrPostCallback onExecuteCompletedDelegate;

        public MsXmlAnalysisSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public event EventHandler<DiscoverCompletedEventArgs> DiscoverCompleted;

        public event EventHandler<ExecuteCompletedEventArgs> ExecuteCompleted;

        public DiscoverResponse1 Discover(DiscoverRequest request)
        {
            return base.Channel.Discover(request);
        }

        public IAsyncResult BeginDiscover(DiscoverRequest request, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDiscover(request, callback, asyncState);
        }

        public DiscoverResponse1 EndDiscover(IAsyncResult result)
        {
            return base.Channel.EndDiscover(result);
        }

        public ExecuteResponse1 Execute(ExecuteRequest request)
        {
            return base.Channel.Execute(request);
        }

        public IAsyncResult BeginExecute(ExecuteRequest request, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginExecute(request, callback, asyncState);
        }

        public ExecuteResponse1 EndExecute(IAsyncResult result)
        {
            return base.Channel.EndExecute(result);
        }

        public void DiscoverAsync(DiscoverRequest request, object userState)
        {
            if (this.onBeginDiscoverDelegate == null)
            {
                this.onBeginDiscoverDelegate = (inValues, callback, asyncState) => this.BeginDiscover((DiscoverRequest)inValues[0], callback, asyncState);
            }
            if (this.onEndDiscoverDelegate == null)
            {
                this.onEndDiscoverDelegate = result => new object[] { this.EndDiscover(result) };
            }
            if (this.onDiscoverCompletedDelegate == null)
            {
                this.onDiscoverCompletedDelegate = state =>
                {
                    var handler = this.DiscoverCompleted;
                    if (handler != null)
                    {
                        var e = (InvokeAsyncCompletedEventArgs)state;
                        handler(this, new DiscoverCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                };
            }
            base.InvokeAsync(this.onBeginDiscoverDelegate, new object[] { request }, this.onEndDiscoverDelegate, this.onDiscoverCompletedDelegate, userState);
        }

        public void ExecuteAsync(ExecuteRequest request, object userState)
        {
            if (this.onBeginExecuteDelegate == null)
            {
                this.onBeginExecuteDelegate = (inValues, callback, asyncState) => this.BeginExecute((ExecuteRequest)inValues[0], callback, asyncState);
            }
            if (this.onEndExecuteDelegate == null)
            {
                this.onEndExecuteDelegate = result => new object[] { this.EndExecute(result) };
            }
            if (this.onExecuteCompletedDelegate == null)
            {
                this.onExecuteCompletedDelegate = state =>
                {
                    var handler = this.ExecuteCompleted;
                    if (handler != null)
                    {
                        var e = (InvokeAsyncCompletedEventArgs)state;
                        handler(this, new ExecuteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                };
            }
            base.InvokeAsync(this.onBeginExecuteDelegate, new object[] { request }, this.onEndExecuteDelegate, this.onExecuteCompletedDelegate, userState);
        }
    }
}
