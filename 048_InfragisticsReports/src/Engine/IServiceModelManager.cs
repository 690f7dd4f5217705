/*
 * Registers services under a generic or explicit Type key and returns them per service and
 * consumer type; it is disposable.
 */
using System;

namespace Infragistics.Reports.Engine
{
    internal interface IServiceModelManager : IEngineService, IDisposable
    {
        void RegisterService(IEngineService engineService, Type serviceType);

        void RegisterService<TService>(TService engineService) where TService : IEngineService;

        TService GetService<TService, TConsumer>() where TService : IEngineService;
    }
}
