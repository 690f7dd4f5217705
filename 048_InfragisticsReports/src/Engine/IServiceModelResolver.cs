/*
 * Try-style lookup: the bool result reports success, and the service comes back through the out
 * parameter.
 */
using System.Xml.XPath;
using Infragistics.Reports.Logging;
using Infragistics.Reports.Engine.Data;
using Infragistics.Reports.Expressions;
using Infragistics.Reports.Client;

namespace Infragistics.Reports.Engine
{
    internal interface IServiceModelResolver : IEngineService
    {
        bool Resolve<TService>(out TService service);
    }

}
