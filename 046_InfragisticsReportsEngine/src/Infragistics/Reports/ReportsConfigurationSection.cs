/*
 * Reads the "infragistics.reports" configuration section once, when the class is first used, and
 * exposes it through the static Instance. Nested elements group engine tuning, session storage,
 * bitmap rendering, report server options and the runtime assembly list. Instance is null when the
 * section is absent, declared with another type, or fails to load. Load errors are logged rather
 * than thrown.
 */
using System.Configuration;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports
{
    using Infragistics.Reports.Logging;

    public class ReportsConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Must match the section name registered under configSections in the application
        /// configuration file.
        /// </summary>
        private const string ReportsConfigurationSectionName = "infragistics.reports";
        
        /// <summary>
        /// Must stay above Settings: static initializers run in textual order, so Logger is set
        /// when Create's catch block uses it, and swapping the two lines would leave it null there.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(new[] { "Engine" });
        /// <summary>
        /// The section is read once and cached in this static field, so configuration edits made
        /// after first access are not seen through Instance.
        /// </summary>
        private static readonly ReportsConfigurationSection Settings = Create();

        public static ReportsConfigurationSection Instance
        {
            get { return Settings; }
        }

        [ConfigurationProperty("engineSettings")]
        public EngineSettingsElement EngineSettings
        {
            get { return (EngineSettingsElement)this["engineSettings"]; }
            set { this["engineSettings"] = value; }
        }

        [ConfigurationProperty("sessionStorageService")]
        public SessionStorageElement SessionStorageService
        {
            get { return (SessionStorageElement)this["sessionStorageService"]; }
            set { this["sessionStorageService"] = value; }
        }

        [ConfigurationProperty("bitmapRenderingService")]
        public BitmapRenderingServiceElement BitmapRenderingService
        {
            get { return (BitmapRenderingServiceElement)this["bitmapRenderingService"]; }
            set { this["bitmapRenderingService"] = value; }
        }

        [ConfigurationProperty("reportServer")]
        public ReportServerElement ReportServer
        {
            get { return (ReportServerElement)this["reportServer"]; }
            set { this["reportServer"] = value; }
        }

        [ConfigurationProperty("runtimeAssemblies")]
        public AssembliesElementsCollection RuntimeAssemblies
        {
            // Has no setter; entries come only from the configuration file.
            get { return (AssembliesElementsCollection)this["runtimeAssemblies"]; }
        }
        
        private static ReportsConfigurationSection Create()
        {
            try
            {
                // GetSection returns null when the section is not declared, and the as cast yields
                // null if it is declared with a different type.
                return ConfigurationManager.GetSection(ReportsConfigurationSectionName) as ReportsConfigurationSection;
            }
            catch (ConfigurationErrorsException cex)
            {
                // The error is logged and swallowed, so a malformed section leaves Instance null
                // instead of failing type initialization.
                Logger.Error(cex.ToString());
            }

            return null;
        }
    }

    public class EngineSettingsElement : ConfigurationElement
    {
        /// <summary>
        /// Nullable with no default, so an omitted attribute reads as null, letting callers tell
        /// "not configured" from an explicit false.
        /// </summary>
        [ConfigurationProperty("useParallelMeasuring", IsRequired = false)]
        public bool? UseTplForParallelTextMeasuring
        {
            get { return (bool?)this["useParallelMeasuring"]; }
            set { this["useParallelMeasuring"] = value; }
        }

        [ConfigurationProperty("useParallelProcessing", IsRequired = false)]
        public bool? UseRxForParallelProcessPhases
        {
            get { return (bool?)this["useParallelProcessing"]; }
            set { this["useParallelProcessing"] = value; }
        }

        /// <summary>
        /// Held as raw text; no parsing or range check happens in this class.
        /// </summary>
        [ConfigurationProperty("textMeasuringThreshold", IsRequired = false)]
        public string TextMeasuringThreshold
        {
            get { return (string)this["textMeasuringThreshold"]; }
            set { this["textMeasuringThreshold"] = value; }
        }
    }

    public class SessionStorageElement : ConfigurationElement
    {
        [ConfigurationProperty("implementation")]
        public string Implementation
        {
            get { return (string)this["implementation"]; }
            set { this["implementation"] = value; }
        }

        [ConfigurationProperty("temporaryFolder")]
        public string StorageFolder
        {
            get { return (string)this["temporaryFolder"]; }
            set { this["temporaryFolder"] = value; }
        }
    }

    public class BitmapRenderingServiceElement : ConfigurationElement
    {
        /// <summary>
        /// Defaults to 1 when the attribute is omitted.
        /// </summary>
        [ConfigurationProperty("threadPoolSize", DefaultValue = 1, IsRequired = false)]
        public int ThreadPoolSize
        {
            get { return (int)this["threadPoolSize"]; }
            set { this["threadPoolSize"] = value; }
        }
    }

    public class ReportServerElement : ConfigurationElement
    {
        /// <summary>
        /// All report server settings are optional and fall back to the DefaultValue given on each
        /// attribute.
        /// </summary>
        [ConfigurationProperty("includeExceptionDetail", DefaultValue = false, IsRequired = false)]
        public bool IncludeExceptionDetail
        {
            get { return (bool)this["includeExceptionDetail"]; }
            set { this["includeExceptionDetail"] = value; }
        }

        /// <summary>
        /// No validator is attached, so zero or negative intervals are accepted as written.
        /// </summary>
        [ConfigurationProperty("cleanupIntervalInMinutes", DefaultValue = 10, IsRequired = false)]
        public int CleanupIntervalInMinutes
        {
            get { return (int)this["cleanupIntervalInMinutes"]; }
            set { this["cleanupIntervalInMinutes"] = value; }
        }

        [ConfigurationProperty("timeoutInMinutes", DefaultValue = 30, IsRequired = false)]
        public int TimeoutInMinutes
        {
            get { return (int)this["timeoutInMinutes"]; }
            set { this["timeoutInMinutes"] = value; }
        }

        [ConfigurationProperty("valuesToSeconds", DefaultValue = "false", IsRequired = false)]
        public bool ValuesToSeconds
        {
            get { return (bool)this["valuesToSeconds"]; }
            set { this["valuesToSeconds"] = value; }
        }

        [ConfigurationProperty("httpCompressionEnabled", DefaultValue = false, IsRequired = false)]
        public bool HttpCompressionEnabled
        {
            get { return (bool)this["httpCompressionEnabled"]; }
            set { this["httpCompressionEnabled"] = value; }
        }

        [ConfigurationProperty("reportLoaderSyncTimeout", DefaultValue = 1, IsRequired = false)]
        public int ReportLoaderSyncTimeout
        {
            get { return (int)this["reportLoaderSyncTimeout"]; }
            set { this["reportLoaderSyncTimeout"] = value; }
        }
    }
}
