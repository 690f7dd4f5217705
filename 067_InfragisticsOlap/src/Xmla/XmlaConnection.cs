/*
 * Holds the settings for an XMLA connection and builds the SOAP client that talks to the server. A
 * static constructor registers a composition listing XmlaCommand and XmlaConnection in the
 * XmlaCommand container, keyed by the XmlaConnection type; each instance only keeps its settings.
 */
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;
using System.ServiceModel.Channels;
using System.ServiceModel;


namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// Handles communication to the server
    /// </summary>
    public class XmlaConnection : IOlapConnection
    {
        private readonly IConnectionSettings _settings;
        static XmlaConnection()
        {
            var c = new OlapComposition();
            c.AddOlapPart<XmlaCommand>(typeof(XmlaConnection));
            c.AddOlapPart<XmlaConnection>();
            OlapContainer<XmlaCommand>.Instance.Register(typeof(XmlaConnection), c);
        }

        /// <summary>
        /// Created new connection
        /// </summary>
        /// <param name="settings">Settigs</param>
        public XmlaConnection(IConnectionSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Gets the connection settings
        /// </summary>
        public IConnectionSettings ConnectionSettings
        {
            get { return _settings; }
        }

        internal MsXmlAnalysisSoapClient CreateMsXmlAnalysisSoapClient()
        {
         // The stored settings must be an XmlaConnectionSettings or this cast throws
         // InvalidCastException; every call builds a new client from the current binding and
         // ServerUri.
         return new MsXmlAnalysisSoapClient(((XmlaConnectionSettings)_settings).HttpBinding, new EndpointAddress(((XmlaConnectionSettings)_settings).ServerUri));
        }

       
    }
}
