using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Used by the engine to find customizations.
    /// <para>The @class whic act as host and provide access for hotspots.</para>
    /// </summary>
    internal interface IRuntimeServices : IEngineService, IDisposable
    {
        /// <summary>
        /// Used by the engine to find extensions.
        /// </summary>
        IEnumerable<Lazy<T, TM>> ResolveAll<T, TM>();
    }
}
