/*
 * Runs a SQL data source's query through QueryHelper and turns the resulting reader into an
 * enumerable of rows, recording the item type info it produced. Execute binds the data source's
 * parameter values and may use a connection supplied by the optional connection provider.
 * Execute(long) builds its own connection, binds no values and passes a row limit to the
 * enumerable. Missing-parameter errors, and in Execute(long) missing-connection errors, are
 * rethrown as engine exceptions that name the data source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Infragistics.Reports;

namespace Infragistics.Reports.Engine.Data
{
    internal class SqlReportDataProvider : IReportDataProvider
    {
        private readonly SqlDataSource _sqlDataSource;
        /// <summary>
        /// Values for the query's parameters keyed by data source parameter name;
        /// CreateReportDataProvider builds this dictionary with a case-insensitive comparer.
        /// </summary>
        private readonly IDictionary<string, object> _parameterValues;
        /// <summary>
        /// The external report parameters, passed on to the connection provider; null when the
        /// two-argument constructor is used.
        /// </summary>
        private readonly IDictionary<string, object> _reportParameterValues;
        private readonly IReportDbConnectionProvider _dbConnectionProvider;

        /// <summary>
        /// No connection provider is set here, so Execute always opens its own connection from the
        /// data source's provider name and connection string.
        /// </summary>
        public SqlReportDataProvider(SqlDataSource sqlDataSource, IDictionary<string, object> parameterValues)
        {
            _sqlDataSource = sqlDataSource;
            _parameterValues = parameterValues;
        }

        public SqlReportDataProvider(SqlDataSource sqlDataSource, IDictionary<string, object> parameterValues,
                                     IDictionary<string, object> reportParameterValues, IReportDbConnectionProvider dbConnectionProvider)
        {
            _sqlDataSource = sqlDataSource;
            _parameterValues = parameterValues;
            _reportParameterValues = reportParameterValues;
            _dbConnectionProvider = dbConnectionProvider;
        }

        /// <summary>
        /// Executes the data provider.
        /// </summary>
        /// <returns></returns>
        public IEnumerable Execute()
        {
            try
            {
                // RunQuery uses CloseConnection and disposes the connection, including one
                // returned by CustomDbConnection; with a custom connection, the parameter syntax
                // is chosen from the namespace of its type instead of DataProvider.
                return QueryHelper.RunQuery(
                     _sqlDataSource.DataProvider, _sqlDataSource.ConnectionString,
                     _sqlDataSource.Query, _parameterValues, BuildEnumerable, CustomDbConnection);
            }
            catch (MissingSqlParameterException ex)
            {
                throw new InternalEngineException(Engine.SR.MissingSqlParameterErrorMsg(ex.ParameterName, _sqlDataSource.Name));
            }
        }

        /// <summary>
        /// Executes the data provider.
        /// </summary>
        /// <returns></returns>
        public IEnumerable Execute(long recordsToFetch)
        {
            try
            {
                // No values dictionary is passed, so every parameter found in the query is bound
                // to DBNull.Value, and the connection is always built from DataProvider and
                // ConnectionString; if either is empty, ConnectionStringNotFoundException is
                // raised and translated below.
                return QueryHelper.RunQuery(_sqlDataSource.DataProvider, _sqlDataSource.ConnectionString,
                                      _sqlDataSource.Query, null,
                                      recordsToFetch, BuildEnumerable, null);
            }
            catch (MissingSqlParameterException ex)
            {
                throw new InternalEngineException(Engine.SR.MissingSqlParameterErrorMsg(ex.ParameterName, _sqlDataSource.Name));
            }
            catch (ConnectionStringNotFoundException)
            {
                throw new InternalEngineException(Engine.SR.ConnectionNotFoundErrorMsg(_sqlDataSource.Name));
            }
        }

        /// <summary>
        /// Gets the parameter names that were specified in the query
        /// </summary>
        public IEnumerable<string> ParameterNamesInQuery
        {
            // Names come back without their leading prefix character and de-duplicated ignoring
            // case, so '@Id' and '@id' yield the single name 'Id'.
            get { return QueryHelper.GetParameterNamesInQuery(_sqlDataSource.DataProvider, _sqlDataSource.Query.CommandText); }
        }

        /// <summary>
        /// Gets or sets information about the Item type.
        /// </summary>
        public DataItemTypeInfo ItemInfo { get; private set; }

        /// <summary>
        /// Returns an enumerable from a DBDataReader
        /// </summary>
        /// <param name="reader">The reader to return an enumerable from</param>
        /// <returns></returns>
        private IEnumerable BuildEnumerable(DbDataReader reader)
        {
            var enumerable = new DbDataReaderToEnumerable(reader);
            // ItemInfo is only set as a side effect of running a query, so it stays null until an
            // Execute call has reached this point.
            ItemInfo = enumerable.ItemInfo;
            return enumerable.GetEnumerable();
        }

        /// <summary>
        /// Returns an enumerable from a DBDataReader
        /// </summary>
        /// <param name="reader">The reader to return an enumerable from</param>
        /// <param name="recordsToFetch"> </param>
        /// <returns></returns>
        private IEnumerable BuildEnumerable(DbDataReader reader, long recordsToFetch)
        {
            var enumerable = new DbDataReaderToEnumerable(reader);
            ItemInfo = enumerable.ItemInfo;
            return enumerable.GetEnumerable(recordsToFetch);
        }

#region Private Properties

        private DbConnection CustomDbConnection
        {
            get
            {
                if (_dbConnectionProvider != null)
                {
                    // Evaluated on each read, so every Execute call asks the provider for a
                    // connection, passing the report parameters rebuilt as ParameterValue objects.
                    return _dbConnectionProvider.GetConnection(_sqlDataSource.Name, ReportParametersDictionary);
                }
                else
                {
                    return null;
                }
            }
        }

        private IDictionary<string, ParameterValue> ReportParametersDictionary
        {
            get
            {
                var dict = new Dictionary<string, ParameterValue>();

                // Without report parameters, an empty dictionary is handed to the provider rather
                // than null.
                if (_reportParameterValues != null)
                {
                    foreach (var reportParameterValue in _reportParameterValues)
                    {
                        var pv = new ParameterValue { Name = reportParameterValue.Key, Value = reportParameterValue.Value };

                        dict.Add(reportParameterValue.Key, pv);
                    }
                }

                return dict;
            }
        }

#endregion Private Properties
    }
}
