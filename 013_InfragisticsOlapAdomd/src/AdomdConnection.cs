using System.Linq;
using Infragistics.Olap.Xmla;


namespace Infragistics.Olap.Adomd
{
    /// <summary>
    /// An AdomdConnection extends XmlaConnection and executes its commands through an AdomdCommand.
    /// </summary>
    public class AdomdConnection : XmlaConnection
    {
        /// <summary>
        /// The static constructor registers the command part under this connection type, with an
        /// XmlaConnection constructor argument, so the command container can build an AdomdCommand
        /// for it.
        /// </summary>
        static AdomdConnection()
        {
            OlapComposition adomdInspectorComposition = new OlapComposition();
            adomdInspectorComposition.AddOlapPart<AdomdCommand>(typeof(XmlaConnection));
            adomdInspectorComposition.AddOlapPart<AdomdConnection>();
            OlapContainer<XmlaCommand>.Instance.Register(typeof(AdomdConnection), adomdInspectorComposition);
            
        }
        /// <summary>
        /// Creates an instance of the AdomdConnection from an AdomdConnectionSettings.
        /// </summary>
        /// <param name="settings"></param>
        public AdomdConnection(IConnectionSettings settings)
            : base(settings)
        {
        }
    }
}
