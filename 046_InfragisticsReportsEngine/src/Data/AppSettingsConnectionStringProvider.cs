using System;
using System.ComponentModel.Composition;
using System.Configuration;

namespace Infragistics.Reports.Engine.Data 
{
	#region AppSettingsConnectionStringProvider

	/// <summary>
	/// Provides locally available connection strings in the application .configs.
	/// </summary>
	[EngineService(typeof(IConnectionStringProvider), EngineMode.Sync)]
	internal sealed class AppSettingsConnectionStringProvider : IConnectionStringProvider, IEngineService
	{
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="AppSettingsConnectionStringProvider"/> instance.
		/// </summary>
		[ImportingConstructor]
		public AppSettingsConnectionStringProvider()
		{
		}
		#endregion  // Constructor

		#region Methods
		#region Public

		#region GetConnectionString

		/// <summary>
		/// Returns a <see cref="ConnectionStringData"/> instance with name and value for the connection string with name <paramref name="connectionName"/> from the current application settings.
		/// </summary>
		/// <param name="connectionName">The name of the connection string.</param>
		/// <param name="location">The location of the connection string, i.e. where it is stored and is required in order to return the connection.</param>
		/// <returns>A <see cref="ConnectionStringData"/> instance with name and value for the connection string with name <paramref name="connectionName"/> from the current application settings.</returns>
		public ConnectionStringData GetConnectionString(string connectionName, ConnectionLocation location)
		{
			// Lookup order is suffix match on "Settings." + name, then exact name, then
			// appSettings; the first hit wins, so the same name in more than one form resolves to
			// the earliest of these.
			if (ConfigurationManager.ConnectionStrings != null)
			{
				foreach (ConnectionStringSettings connSettings in ConfigurationManager.ConnectionStrings)
				{
					// Matches keys such as "MyApp.Properties.Settings.MyConn" for connectionName
					// "MyConn". The comparison ignores case, and if several entries share the
					// suffix the first one in the collection is returned.
					if (connSettings.Name.EndsWith("Settings." + connectionName, StringComparison.OrdinalIgnoreCase))
						return new ConnectionStringData {
							Name = connSettings.Name, 
							ConnectionString = connSettings.ConnectionString, 
							ProviderName = connSettings.ProviderName,
						};

				}

				
				//The VB designer actually uses <add name="MyConn" ... instead of  <add name="Settings.MyConn" ...
				//So let's try to locate that now.
				foreach (ConnectionStringSettings connSettings in ConfigurationManager.ConnectionStrings)
				{
					if (connSettings.Name.Equals(connectionName, StringComparison.OrdinalIgnoreCase))
						return new ConnectionStringData 
						{ 
							Name = connSettings.Name, 
							ConnectionString = connSettings.ConnectionString, 
							ProviderName = connSettings.ProviderName 
						};

				}

			}
			// A plain appSettings value carries no provider, so ProviderName is left empty and
			// callers must pick a provider some other way. The location argument is not used
			// anywhere in this lookup.
			if (ConfigurationManager.AppSettings[connectionName] != null)
				return new ConnectionStringData 
				{
					Name = connectionName,
					ConnectionString = ConfigurationManager.AppSettings[connectionName],
					ProviderName = string.Empty,
				};
						

			// Null means nothing matched in any of the three places; callers must check for it.
			return null;
		}
		#endregion  // GetConnectionString
		#endregion  // Public
		#endregion  // Methods
	}
	#endregion  // AppSettingsConnectionStringProvider
}
