/*
 * Holds the settings for one engine run: engine mode, server and virtual root addresses, session
 * state, the report source, definition and assembly, connection strings, external data sources,
 * settings, parameters and page settings. Members with a setter can be assigned by callers. The
 * get-only flags and text-measuring values cannot be changed through this interface.
 * PreconfigureService takes an IEngineService with an overwrite flag and returns a value of the
 * same static type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Reports.Engine.Data;
using Infragistics.Reports.Client;

namespace Infragistics.Reports.Engine
{
    internal interface IServiceModelConfiguration : IEngineService
    {
        EngineMode EngineMode { get; set; }

        Uri ServerUri { get; set; }

        Uri VirtualRoot { get; set; }

        string SessionId { get; set; }

        bool SessionRestoreRequired { get; set; }

        bool TypeCheckingEnabled { get; set; }

        ReportSource ReportSource { get; set; }

        Report ReportDefinition { get; set; }
        
        System.Reflection.Assembly ReportAssembly { get; set; }

        IDictionary<string, ConnectionStringData> ConnectionStrings { get; set; }

        IEnumerable<IExternalDataSource> ExternalDataSources { get; set; }
        
        IDictionary<string, string> Settings { get; set; }

        IDictionary<string, string> Parameters { get; set; }

        PageSettingsData PageSettings { get; set; }

        /// <summary>
        /// Keyed by service Type; the property has no setter, so callers can only work with the
        /// dictionary it returns.
        /// </summary>
        IDictionary<Type, IEngineService> PreconfiguredServices { get; }

        bool IsSilverlight { get; }
        
        bool IsDotNet { get;}

        bool IsPreview { get; }

        bool IsServerProcessing { get; }

        bool IsFirstTime { get; }

        bool SkipCustomStorageCreation { get; set; }

        bool UseTplForParallelTextMesuring { get; }

        bool UseRxForParallelProcessesPhases { get; }

        TextMeasuringMode TextMeasuringMode { get; }

        double TextMeasuringCorrection { get; }

        string ClientType { get; set; }

        Type CustomStorageType { get; }

        TimeSpan CleanupTimeSpan { get; }

        TService PreconfigureService<TService>(TService service, bool overwrite) where TService : IEngineService;
        
    }

}
