/*
 * Initialize receives the service model manager. Discover<T> returns Lazy<T,
 * IEngineServiceMetadataView> entries, whose metadata can be read without creating the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Infragistics.Reports.Expressions;
using Infragistics.Reports.Logging;
using System.Collections;

namespace Infragistics.Reports.Engine
{
    internal interface IServiceModelDiscoverer : IEngineService
    {
        void Initialize(IServiceModelManager serviceModel);
        IEnumerable<Lazy<T, IEngineServiceMetadataView>> Discover<T>();
    }

}
