using System.Collections.Generic;
using System.ComponentModel.Composition;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine.Data
{

    /// <summary>
    /// Reads the connection strings from the configuration settings file, keyed on name.
    /// </summary>
    [EngineService(typeof(IConnectionStringProvider), EngineMode.Preview)]
    internal class PreviewConnectionStringProvider : IConnectionStringProvider
    {

#region Members

        private readonly IDictionary<string, ConnectionStringData> _connectionStrings;

#endregion Members
#region Constructors
        /// <summary>
        /// Initializes a new connection string provider based on the
        /// config file.
        /// </summary>
        /// <param name="serviceModel"></param>
        [ImportingConstructor]
        public PreviewConnectionStringProvider(IServiceModelManager serviceModel)
        {
            // The provider holds the configuration's dictionary itself, so lookups see its key
            // comparer and contents.
            _connectionStrings = serviceModel.GetService<IServiceModelConfiguration, IConnectionStringProvider>().ConnectionStrings;
        }
        /// <summary>
        /// Initializes a new connection string provider with the specified connectionstrings
        /// </summary>
        /// <param name="connectionStrings"></param>
        public PreviewConnectionStringProvider(IDictionary<string, ConnectionStringData> connectionStrings)
        {
            _connectionStrings = connectionStrings;
        }

#endregion Constructors




        /// <summary>
        /// Returns the conneciton string for a given connection name
        /// </summary>
        /// <param name="connectionName">The name of the connection string. Case-insensitive</param>
        /// <param name="location"></param>
        /// <returns>null if the connection string was not found</returns>
        public ConnectionStringData GetConnectionString(string connectionName, ConnectionLocation location)
        {
            // The exact key is tried first, using whatever comparer the dictionary was built with,
            // and the stored instance is returned, not a copy.
            if(_connectionStrings.ContainsKey(connectionName))
            {
                return _connectionStrings[connectionName];
            }

            // match a name qualified with "Settings." first, then the
            // actual connection name, both ignoring case
            foreach (var values in _connectionStrings.Values)
            {
                // Suffix matches win over plain case-insensitive matches, and the first hit in
                // dictionary enumeration order is taken; for "Main",
                // "App.Properties.Settings.Main" matches here.
                if(values.Name.EndsWith("Settings."+connectionName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Fallback matches return a new copy, so changes made by callers do not reach
                    // the stored entry.
                    return new ConnectionStringData
                           {
                               Name = values.Name,
                               ConnectionString = values.ConnectionString,
                               ProviderName = values.ProviderName,
                           };
                }
            }

            foreach (var values in _connectionStrings.Values)
            {
                if (values.Name.Equals(connectionName, System.StringComparison.OrdinalIgnoreCase))
                {
                    return new ConnectionStringData
                    {
                        Name = values.Name,
                        ConnectionString = values.ConnectionString,
                        ProviderName = values.ProviderName,
                    };
                }
            }
            // No exact key, no "Settings." suffix and no case-insensitive name match.
            return null;
        }
    }
}
