/*
 * Marks a class as a MEF export of IEngineService and attaches metadata that names the provided
 * service type and an engine mode.
 */
using System;
using System.ComponentModel.Composition;

namespace Infragistics.Reports.Engine
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal sealed class EngineServiceAttribute : ExportAttribute
    {
        public EngineServiceAttribute(Type serviceType) : base(typeof(IEngineService))
        {
            ServiceType = serviceType;
            // Without a mode argument, the metadata carries zero.
            EngineMode = 0;
        }

        public EngineServiceAttribute(Type serviceType, EngineMode engineMode) : base(typeof(IEngineService))
        {
            ServiceType = serviceType;
            // The enum is cast, so metadata readers see EngineMode as an int.
            EngineMode = (int)engineMode;
        }

        public Type ServiceType { get; set; }

        public int EngineMode { get; set; }
    }
}
