using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Infragistics.Reports;

namespace Infragistics.Reports.Engine.Data
{
    /// <summary>
    /// Helper object to assist with running Queries.
    /// </summary>
    internal static class QueryHelper
    {
        #region Constants

        private const string SqlServerDataProvider = "System.Data.SqlClient";
        private const string MySqlDataProvider = "MySql.Data.MySqlClient";
        private const string OracleDataProvider = "Oracle.DataAccess.Client";
        private const string OracleManagedDataProvider = "Oracle.ManagedDataAccess.Client";
        private const string NetOracleDataProvider = "System.Data.OracleClient";

        private const string Db2DataProvider = "IBM.Data.DB2";

        /// <summary>
        /// Captures '@' plus word characters; '@@' system variables are not matched.
        /// </summary>
        private const string SqlServerParameterRegExPattern = @"(?<Parameter>(?<!@)@\w+)";
        private const string OracleServerParameterRegExPattern = @"(?<Parameter>:\w*)";
        private const string MySqlParameterRegExPattern = @"(?<Parameter>(?<!@)@\w+)";
        /// <summary>
        /// Matches single-quoted literals with '' as an escaped quote, so parameter-like text
        /// inside strings is not taken as a parameter.
        /// </summary>
        private const string StringRegExPattern = @"(?<String>'([^'\]]|'')*')";

        #endregion

        /// <summary>
        /// Returns a query that returns at most the specified number of records
        /// </summary>
        /// <param name="dataProvider">The name of the data provider</param>
        /// <param name="query">The query to select records from</param>
        /// <param name="records">The number of records to be returned</param>
        /// <returns>The wrapped query</returns>
        public static string GetTopNQuery(string dataProvider, string query, long records)
        {
            // Invariant culture keeps the row count free of group separators. Provider names are
            // compared by exact, case-sensitive text, and unknown providers get the query
            // unchanged with no limit.
            switch (dataProvider)
            {
                case SqlServerDataProvider:
                    // The inner query is wrapped as a derived table, so it must be usable as a
                    // subquery; records 10 gives "SELECT TOP 10 * FROM (q) SUB".
                    return string.Format(CultureInfo.InvariantCulture, "SELECT TOP {0} * FROM ({1}) SUB", records, query);
                case MySqlDataProvider:
                    // The clause is appended, so a query that already ends in LIMIT or a trailing
                    // semicolon yields invalid SQL.
                    return string.Format(CultureInfo.InvariantCulture, "{0} LIMIT {1}", query, records);
                case OracleDataProvider:
                case OracleManagedDataProvider:
                case NetOracleDataProvider:
                    // ROWNUM is applied outside the subquery, so any ORDER BY inside the query
                    // runs before the limit.
                    return string.Format(CultureInfo.InvariantCulture, "SELECT * FROM ({0}) WHERE ROWNUM <= {1}", query, records);
                case Db2DataProvider:
                    // The same count is used for both the fetch limit and the optimizer hint.
                    return string.Format(CultureInfo.InvariantCulture, "{0} FETCH FIRST {1} ROWS ONLY OPTIMIZE FOR {1} ROWS", query, records);
                default:
                    return query;
            }
        }

        /// <summary>
        /// Opens a connection from the named provider factory, runs the action on it and disposes
        /// the connection; a null action still opens the connection and returns default(T).
        /// </summary>
        public static T Run<T>(string dataProvider, string connectionString, Func<DbConnection, T> action)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(dataProvider);

            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();

                return action == null ? default(T) : action(connection);
            }
        }

        /// <summary>
        /// Opens a new connection, executes a command against it, and then closes the connection
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned by the function</typeparam>
        /// <param name="dataProvider">The name of the data provider</param>
        /// <param name="connectionString">The connection string to use</param>
        /// <param name="query">The query to run</param>        
        /// <param name="action">The function to run</param>
        /// <param name="parameterValues">The dictionary of parameters</param>
        /// <param name="parameter">The parameters to pass in the action</param>
        /// <param name="customConnection">Custom connection that should be used instead of connectionString.</param>
        /// <returns>
        /// A value returned by the function
        /// </returns>
        /// <exception cref="ConnectionStringNotFoundException">If neither a connectionString nor a customConnection is supplied.</exception>
        /// <exception cref="MissingSqlParameterException">If the specified parameter names are not supplied.</exception>
        public static T RunQuery<T, TParameter>(string dataProvider, string connectionString, Query query, IDictionary<string, object> parameterValues, TParameter parameter, Func<DbDataReader, TParameter, T> action, [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Disposing of inside function.")] DbConnection customConnection)
        {
            // The parameter is bound through a closure so the shared private RunQuery can stay
            // single-argument.
            return RunQuery(dataProvider, connectionString, query, parameterValues,
                reader => action == null ? default(T) : action(reader, parameter),
                customConnection);
        }

        /// <summary>
        /// Opens a new connection, executes a command against it, and then closes the connection
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned by the function</typeparam>
        /// <param name="dataProvider">The name of the data provider</param>
        /// <param name="connectionString">The connection string to use</param>
        /// <param name="query">The query to run</param>        
        /// <param name="action">The value to pass to the function.</param>
        /// <param name="parameterValues">The dictionary of parameters</param>
        /// <param name="customDbConnection">Custom connection that should be used instead of dataprovider and connectionString.</param>
        /// <returns>
        /// A value returned by the function
        /// </returns>
        /// <exception cref="ConnectionStringNotFoundException">If neither a connectionString nor a customConnection is supplied.</exception>
        /// <exception cref="MissingSqlParameterException">If the specified parameter names are not supplied.</exception>
        public static T RunQuery<T>(string dataProvider, string connectionString, Query query, IDictionary<string, object> parameterValues, Func<DbDataReader, T> action, DbConnection customDbConnection)
        {
            // CloseConnection closes the connection when the reader is disposed, on top of the
            // connection's own using block.
            return RunQuery(dataProvider, connectionString, query, parameterValues, action, CommandBehavior.CloseConnection, customDbConnection);
        }

        /// <summary>
        /// Opens a new connection, executes a command against it, and then closes the connection.
        /// This will only return the schema of the query - no data will be returned.
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned by the function</typeparam>
        /// <param name="dataProvider"></param>
        /// <param name="connectionString">The connection string to use</param>
        /// <param name="query">The query to run</param>        
        /// <param name="action">Function to be executed</param>
        /// <returns>
        /// A value returned by the function
        /// </returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Query is entered by user")]
        public static T RunQuerySchemaOnly<T>(string dataProvider, string connectionString, string query, Func<DbDataReader, T> action)
        {
            Query q = new Query {CommandText = query};
            // SchemaOnly returns column metadata without rows; with no parameter values, each
            // detected parameter is sent as DBNull.
            return RunQuery(dataProvider, connectionString, q, null, action, CommandBehavior.SchemaOnly | CommandBehavior.CloseConnection, null);
        }

        /// <summary>
        /// Gets the name of the parameters in a query
        /// </summary>
        /// <param name="dataProvider">The data provider for the query</param>
        /// <param name="query">The query</param>
        /// <returns></returns>
        public static IEnumerable<string> GetParameterNamesInQuery(string dataProvider, string query)
        {
            // remove strings, otherwise if there is a an email address in the string,
            // the query will require parameters to populate for each one - even though they arent used as actual parameters
            Regex stringRegEx = new Regex(StringRegExPattern);
            string testableQuery = stringRegEx.Replace(query, "''");

            string parameterRegExPattern;
            // Providers other than the Oracle and MySQL ones, DB2 included, are scanned for '@'
            // parameters.
            switch (dataProvider)
            {
                case SqlServerDataProvider:
                    parameterRegExPattern = SqlServerParameterRegExPattern;
                    break;
                case OracleDataProvider:
                case OracleManagedDataProvider:
                case NetOracleDataProvider:
                    parameterRegExPattern = OracleServerParameterRegExPattern;
                    break;
                case MySqlDataProvider:
                    parameterRegExPattern = MySqlParameterRegExPattern;
                    break;
                default:
                    // default to SQL Server parameter type
                    parameterRegExPattern = SqlServerParameterRegExPattern;
                    break;
            }

            Regex parameterRegEx = new Regex(parameterRegExPattern);

            MatchCollection matches = parameterRegEx.Matches(testableQuery);

            // The prefix character is removed and duplicates are dropped ignoring case, so "@Id"
            // and "@ID" bind once as "Id".
            return matches.Cast<Match>().Select(x => x.Value.Substring(1)).Distinct(StringComparer.OrdinalIgnoreCase);
        }
        #region Private Members

        /// <summary>
        /// Opens a new connection, executes a command against it, and then closes the connection
        /// </summary>
        /// <typeparam name="T">The type of the value to be returned by the function</typeparam>
        /// <param name="dataProvider">The name of the data provider</param>
        /// <param name="connectionString">The connection string to use</param>
        /// <param name="query">The query to run</param>        
        /// <param name="action">The function to run</param>
        /// <param name="parameterValues">The dictionary of parameters</param>
        /// <param name="behavior"></param>
        /// <param name="customDbConnection">Custom connection that should be used instead of dataprovider and connectionString.</param>
        /// <returns>
        /// A value returned by the function
        /// </returns>
        /// <exception cref="ConnectionStringNotFoundException">If neither a connectionString nor a customConnection is supplied.</exception>
        /// <exception cref="MissingSqlParameterException">If the specified parameter names are not supplied.</exception>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Query is entered by user")]
        private static T RunQuery<T>(string dataProvider, string connectionString, Query query, IDictionary<string, object> parameterValues, Func<DbDataReader, T> action, CommandBehavior behavior, [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposing of the objects will be done in the function that calls this.")]DbConnection customDbConnection)
        {
            string usedDataProvider;
            DbConnection dbConnection;
            // A supplied connection takes precedence, and its provider is taken from the
            // connection type's namespace, which sets how parameters are detected.
            if (customDbConnection != null)
            {
                usedDataProvider = DiscoverProvider(customDbConnection);
                dbConnection = customDbConnection;
            }
            else
            {
                // Without a custom connection, both provider and connection string are required.
                if (String.IsNullOrEmpty(dataProvider) || String.IsNullOrEmpty(connectionString))
                {
                    throw new ConnectionStringNotFoundException();
                }
                DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(dataProvider);
                usedDataProvider = dataProvider;
                dbConnection = dbProviderFactory.CreateConnection();
                dbConnection.ConnectionString = connectionString;
            }

            // Both supplied and newly made connections are disposed here, so a custom connection
            // must not be reused after the call.
            using (dbConnection)
            {
                using (DbCommand command = dbConnection.CreateCommand())
                {
                    // Parameters are detected from the command text and must be added before
                    // execution; a name missing from a non-null dictionary throws
                    // MissingSqlParameterException.
                    PrepareParameters(usedDataProvider, query.CommandText, parameterValues, command);
                    command.CommandText = query.CommandText;
                    command.Connection = dbConnection;
                    command.CommandType = CommandType.Text;

                    // Some providers reject certain timeout values; keep their default then.
                    if (query.Timeout >= 0)
                    {
                        try
                        {
                            command.CommandTimeout = query.Timeout;
                        }
                        catch (ArgumentException)
                        {
                            // ignored
                        }
                    }

                    // open the connection unless it is already open, as a custom connection may be.
                    if (dbConnection.State != ConnectionState.Open)
                    {
                        // Runs after the command is fully set up.
                        dbConnection.Open();
                    }

                    using (DbDataReader reader = command.ExecuteReader(behavior))
                    {
                        // The reader is disposed on return, so the action must read everything it
                        // needs before returning instead of yielding lazily from the reader.
                        return action == null ? default(T) : action(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Discovers the provider of a database connection.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>A namespace like "System.Data.SqlClient"</returns>
        private static String DiscoverProvider(DbConnection connection)
        {
            // Relies on the provider's connection type living in its invariant-name namespace,
            // such as System.Data.SqlClient.
            return connection.GetType().Namespace;
        }

        /// <summary>
        /// Prepares the parameters.
        /// </summary>
        /// <param name="dataProvider">The data provider.</param>
        /// <param name="query">The query.</param>
        /// <param name="parameterValues">The parameter values.</param>
        /// <param name="command">The command.</param>
        private static void PrepareParameters(String dataProvider, String query, IDictionary<string, object> parameterValues, DbCommand command)
        {
            // get the parameters that are in the query
            IEnumerable<string> parameters = GetParameterNamesInQuery(dataProvider, query);

            foreach (var parameter in parameters)
            {
                // create a parameter from the command and add it into the collection
                DbParameter commandParameter = command.CreateParameter();

                commandParameter.ParameterName = parameter;
                commandParameter.Value = GetParameterValue(parameter, parameterValues);

                command.Parameters.Add(commandParameter);
            }
        }

        /// <summary>
        /// Returns the value for a paramater with the specified name
        /// </summary>
        /// <param name="parameterName">The name of the parameter to look for</param>
        /// <param name="parameterValues">The dictionary of parameters</param>
        /// <returns>The value of the parameter</returns>
        /// <exception cref="MissingSqlParameterException">If the specified parameter names are not supplied.</exception>
        private static object GetParameterValue(string parameterName, IDictionary<string, object> parameterValues)
        {
            // With no dictionary at all, every parameter is bound to DBNull instead of being
            // reported missing.
            if (parameterValues == null)
            {
                return DBNull.Value;
            }

            object value;
            if (parameterValues.TryGetValue(parameterName, out value))
            {
                // A present key with a null value is sent as DBNull, since ADO.NET parameters do
                // not accept null.
                return value ?? DBNull.Value;
            }

            throw new MissingSqlParameterException { ParameterName = parameterName };
        }

        #endregion
    }
}
