using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Infragistics.Reports.Client;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Configuration Service that provides engine information about server permissions and modes, application paths, platform
	/// </summary>
	[EngineService(typeof (IServiceModelConfiguration))]
	internal class ServiceModelConfiguration : IServiceModelConfiguration
	{
		/// <summary>
		/// Keyed by the service interface type, so each interface holds at most one preconfigured
		/// instance.
		/// </summary>
		private readonly IDictionary<Type, IEngineService> _preconfiguredServices = new Dictionary<Type, IEngineService>();

		/// <summary>
		/// Gets or sets the mode to be used to build the report.
		/// </summary>
		/// <value>The mode of the engine to be used.</value>
		public EngineMode EngineMode { get; set; }

		/// <summary>
		/// Gets or sets the server URI.
		/// </summary>
		/// <value>The server URI.</value>
		public Uri ServerUri { get; set; }

		/// <summary>
		/// Gets or sets the virtual root of the server.
		/// </summary>
		/// <value>The virtual root.</value>
		public Uri VirtualRoot { get; set; }

        /// <summary>
        /// Unique report id to be used for caching
        /// </summary>
        public String SessionId { get; set; }

        /// <summary>
        /// Restorage pages and sessions are required.
        /// </summary>
        public Boolean SessionRestoreRequired { get; set; }

		/// <summary>
		/// Enables type checking in the process of report generation
		/// </summary>
		public Boolean TypeCheckingEnabled { get; set; }

		/// <summary>
		/// Report source to look for the report.
		/// </summary>
		/// <value>The report source.</value>
		public ReportSource ReportSource { get; set; }

		/// <summary>
		/// Report to generate, provided by user.
		/// </summary>
		/// <value>The report to generate.</value>
		public Report ReportDefinition { get; set; }

		/// <summary>
		/// Report Model assembly to get the report, provided by user. It is used to extract Datasource Models.
		/// </summary>
		/// <value>The report Model assembly to get the report  from.</value>
		public Assembly ReportAssembly { get; set; }

        /// <summary>
        /// Connection strings for datasource queries, provided by user.
        /// </summary>
        /// <value>The connection strings.</value>
        public IDictionary<String, ConnectionStringData> ConnectionStrings { get; set; }

		/// <summary>
		/// External data sources for any querying
		/// </summary>
		/// <value>The external data sources.</value>
		public IEnumerable<IExternalDataSource> ExternalDataSources { get; set; }
        /// <summary>
        /// Provided user settings
        /// </summary>
        public IDictionary<String, String> Settings { get; set; }

		/// <summary>
		/// Provided user report parameters
		/// </summary>
		/// <value>The parameters.</value>
		public IDictionary<String, String> Parameters { get; set; }

		/// <summary>
		/// Provided user page settings
		/// </summary>
		/// <value>The page settings.</value>
		public PageSettingsData PageSettings { get; set; }
	
		/// <summary>
		/// Gets the preconfigured services.
		/// </summary>
		/// <value>The preconfigured services.</value>
		public IDictionary<Type, IEngineService> PreconfiguredServices
		{
			// Returns the live dictionary rather than a copy, so callers can add or replace
			// entries directly.
			get
			{
				return _preconfiguredServices;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is silverlight.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if this instance is silverlight; otherwise, <c>False</c>.
		/// </value>
		public Boolean IsSilverlight
		{
			get
			{
				
				// Fixed at false in this build, so resolver entries marked for Silverlight mode
				// never match here.
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is .NET.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if this instance is .NET; otherwise, <c>False</c>.
		/// </value>
		public Boolean IsDotNet
		{
			get
			{
				
				// Fixed at true in this build, so resolver entries marked for the DotNet mode
				// always match.
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is preview.
		/// </summary>
		/// <value><c>True</c> if this instance is preview; otherwise, <c>False</c>.</value>
		public Boolean IsPreview
		{
			get
			{
				
				return EngineMode == EngineMode.Preview;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is report server.
		/// </summary>
		/// <value><c>True</c> if this instance is report server; otherwise, <c>False</c>.</value>
		public Boolean IsServerProcessing
		{
			get
			{
				
				return EngineMode == EngineMode.ReportServer;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is first time report processing.
		/// </summary>
		/// <value>
		/// 	<c>True</c> if this instance is first time; otherwise, false; </value>
		public Boolean IsFirstTime
		{
			get
			{
				
				// A run counts as first time exactly when no session restore was requested.
				return !SessionRestoreRequired;
			}
		}

		/// <summary>
		/// Client should skip any CustomStorage creation procedure.
		/// </summary>
		public Boolean SkipCustomStorageCreation { get; set; }

		/// <summary>
		/// Gets whether to use TPL threading control
		/// </summary>
		public Boolean UseTplForParallelTextMesuring
		{
			get
			{
				// A value set in the engine settings section wins; without one, TPL is used on
				// .NET except in report-server mode.
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					EngineSettingsElement engineSettings = section.EngineSettings;
					if (engineSettings != null && engineSettings.UseTplForParallelTextMeasuring != null)
					{
						return engineSettings.UseTplForParallelTextMeasuring.Value;
					}
				}
				// Server processing falls back to sequential measuring unless the configuration
				// explicitly turns TPL on.
				return this.IsDotNet && !this.IsServerProcessing;
			}
		}


		/// <summary>
		/// Gets whether to use Rx paralell process phases (layout generation)
		/// </summary>
		public Boolean UseRxForParallelProcessesPhases
		{
			get
			{
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					EngineSettingsElement engineSettings = section.EngineSettings;
					if (engineSettings != null && engineSettings.UseRxForParallelProcessPhases != null)
					{
						return engineSettings.UseRxForParallelProcessPhases.Value;
					}
				}
				// With no configured value, Rx phases are on for every mode except the report
				// server.
				return !this.IsServerProcessing;
			}
		}

		/// <summary>
		/// Gets the type of the custom storage.
		/// </summary>
		/// <value>The type of the custom storage.</value>
		public Type CustomStorageType
		{
			get
			{
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					SessionStorageElement ssElement = section.SessionStorageService;
					if (ssElement != null)
					{
						String storageType = ssElement.Implementation;
						if(!String.IsNullOrEmpty(storageType))
						{
							// Type.GetType returns null for a name it cannot find, so a misspelled
							// implementation name behaves like no custom storage.
							return Type.GetType(storageType);
						}
					}
				}
				return null;
			}
		}


		/// <summary>
		/// Gets the cleanup time span for the file server.
		/// </summary>
		public TimeSpan CleanupTimeSpan
		{
			get
			{
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					ReportServerElement serverElement = section.ReportServer;
					if (serverElement != null)
					{
						// The setting's name says minutes, but ValuesToSeconds switches the unit
						// to seconds: 5 gives five minutes, or five seconds with the flag on.
						Int32 cleanupInterval = serverElement.CleanupIntervalInMinutes;
						Boolean isValueSeconds = serverElement.ValuesToSeconds;
						// Zero or a negative interval is ignored and the ten minute default
						// applies.
						if (cleanupInterval > 0)
						{
							return isValueSeconds ? new TimeSpan(0, 0, cleanupInterval) : new TimeSpan(0, cleanupInterval, 0);
						}
					}
				}
				return new TimeSpan(0, 10, 0);
			}
		}

		/// <summary>
		/// Gets the text measuring mode.
		/// </summary>
		/// <value>The text measuring mode.</value>
		public TextMeasuringMode TextMeasuringMode
		{
			get
			{
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					EngineSettingsElement engineSettings = section.EngineSettings;
					if (engineSettings != null)
					{
						var strTextMeasuringThreshold = engineSettings.TextMeasuringThreshold;
						// The threshold setting doubles as a mode switch: "truncate" in any letter
						// case selects Truncate, any number selects Correction, and anything else
						// selects Default.
						if (strTextMeasuringThreshold.ToUpperInvariant() == "TRUNCATE")
						{
							return TextMeasuringMode.Truncate;
						}
						Double textMeasuringThreshold;
						// Parsing uses the invariant culture, so "1.05" works and "1,05" does not,
						// whatever the machine locale is.
						if (Double.TryParse(strTextMeasuringThreshold, NumberStyles.Any, CultureInfo.InvariantCulture, out textMeasuringThreshold))
						{
							return TextMeasuringMode.Correction;
						}
					}
				}
				return TextMeasuringMode.Default;
			}
		}

		/// <summary>
		/// Gets the text measuring correction.
		/// </summary>
		/// <value>The text measuring correction.</value>
		public Double TextMeasuringCorrection
		{
			get
			{
				ReportsConfigurationSection section = ReportsConfigurationSection.Instance;
				if (section != null)
				{
					EngineSettingsElement engineSettings = section.EngineSettings;
					Double textMeasuringThreshold;
					// This must parse the same way as TextMeasuringMode, so that Correction mode
					// always comes with a usable number; for "1.05" this returns 1.05, and
					// otherwise 0.
					if (engineSettings != null && Double.TryParse(engineSettings.TextMeasuringThreshold, NumberStyles.Any, CultureInfo.InvariantCulture, out textMeasuringThreshold))
					{
						return textMeasuringThreshold;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets the type of the client.
		/// </summary>
		/// <value>The type of the client.</value>
		public String ClientType { get; set; }

		/// <summary>
		/// Preconfiguration of a service module within the model
		/// </summary>
		/// <typeparam name="TService">Type of service module.</typeparam>
		/// <param name="service">Service expression.</param>
		/// <param name="overwrite">if set to <c>True</c> the registered service will be overwritten.</param>
		/// <returns>Configured service.</returns>
		public TService PreconfigureService<TService>(TService service, Boolean overwrite) where TService : IEngineService
		{
			// Without overwrite, an existing entry is kept and returned, and the passed service is
			// dropped.
			if (PreconfiguredServices.ContainsKey(typeof(TService)) && !overwrite)
			{
				return (TService)PreconfiguredServices[typeof(TService)];
			}
			PreconfiguredServices[typeof(TService)] = service;
			return service;
		}
	}
}
