/*
 * Resolves a report's data sources into in-memory queryable data and caches each result per
 * DataSource. A request by DataSource tries, in order, configured external data whose name
 * matches, then runtime providers whose report-name pattern matches, then a data provider built by
 * a factory from the data source, the report-scope parameters and a connection provider. The first
 * non-null result is stored until RemoveReportDataSources clears the cache. Data-plan requests
 * instead parse and evaluate the plan's data context expression, turn any errors into one
 * InternalEngineException, and apply LINQ grouping, ordering and filtering only when the plan asks
 * for them.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Infragistics.Reports.Engine.Data.Linq;
using Infragistics.Reports.Expressions;
using Infragistics.Reports.Logging;

namespace Infragistics.Reports.Engine.Data
{
    [EngineServiceAttribute(typeof(IReportDataSourceManager))]
    internal class ReportDataSourceManager : ServiceModelFacade<IReportDataSourceManager>, IReportDataSourceManager
    {
        private static readonly ILogger Logger = LogManager.GetLogger("Engine");
        /// <summary>
        /// Keyed by DataSource using that type's equality; both GetReportDataSource overloads fill
        /// it lazily, and only RemoveReportDataSources empties it.
        /// </summary>
        readonly IDictionary<DataSource, IReportDataSource> reportDataSourcesCache = new Dictionary<DataSource, IReportDataSource>();
        /// <summary>
        /// Used only by GetData(IDataProcessingScheme), and only when the plan has grouping,
        /// ordering or filtering.
        /// </summary>
        readonly LinqDataManager linqDataManager;

        [ImportingConstructor]
        public ReportDataSourceManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
            this.linqDataManager = new LinqDataManager(serviceModel);
        }

        public IReportDataSource GetDataSource(IDataProcessingScheme dataPlan)
        {
            // Not cached, unlike GetReportDataSource, so each call parses and evaluates the plan
            // again.
            return new MemoryReportDataSource(this.GetData(dataPlan));
        }

        public IEnumerable GetData(DataSource dataSource)
        {
            IReportDataProvider provider = GetDataProvider(dataSource);
            IEnumerable result = provider.Execute();
            return result ?? Enumerable.Empty<object>();
        }

        public IEnumerable GetData(IDataProcessingScheme dataPlan)
        {
            DataContract.NotNull(dataPlan, "dataPlan");

            Infragistics.Reports.Expressions.ParseResult parseResult = Parser.ParseExpression(dataPlan.DataContext);
            // A null expression with no errors also fails, giving a parent error with no child
            // errors.
            if (parseResult.Errors.Any() || parseResult.Expression == null)
            {
                // wrap parse result into one single exception
                var parseExpressionException = parseResult.Errors.Select(e => e.InnerException).FirstOrDefault();
                // The cause is the first error's inner exception, which can be null even when a
                // later error has one; every error, the first included, also becomes a child.
                var parent = parseExpressionException != null ? new DataEngineError(dataPlan.DataContext, parseExpressionException, ErrorSeverity.ReportGenerationFailed) : new DataEngineError(dataPlan.DataContext, ErrorSeverity.ReportGenerationFailed);
                parent.AddChildErrors(parseResult.Errors.Select(e => e.InnerException != null ? new ParseExpressionEngineError(dataPlan.DataContext, e.Message, e.InnerException, ReportModel.ReportDefinition, ErrorSeverity.ReportGenerationFailed) : new ParseExpressionEngineError(dataPlan.DataContext, e.Message, ReportModel.ReportDefinition, ErrorSeverity.ReportGenerationFailed)).Cast<EngineError>().ToList());

                throw new InternalEngineException(parent);
            }

            EvaluationResult evaluationResult = ExpressionEvaluator.Evaluate(parseResult.Expression);

            if (evaluationResult.Errors.Any())
            {
                // wrap evaluation result into one single exception
                var parseExpressionException = evaluationResult.Errors.Select(e => e.InnerException).FirstOrDefault();
                // Same wrapping as for parse failures, but the children are BindingEngineError and
                // do not take each evaluation error's message.
                var parent = parseExpressionException != null ? new DataEngineError(dataPlan.DataContext, parseExpressionException, ErrorSeverity.ReportGenerationFailed) : new DataEngineError(dataPlan.DataContext, ErrorSeverity.ReportGenerationFailed);
                parent.AddChildErrors(evaluationResult.Errors.Select(e => e.InnerException != null ? new BindingEngineError(dataPlan.DataContext, ReportModel.ReportDefinition, e.InnerException, ErrorSeverity.ReportGenerationFailed) : new BindingEngineError(dataPlan.DataContext, ReportModel.ReportDefinition, ErrorSeverity.ReportGenerationFailed)).Cast<EngineError>().ToList());

                throw new InternalEngineException(parent);
            }

            // A value that is not IEnumerable, or is null, becomes an empty sequence rather than
            // an error; a string value would pass as a sequence of characters.
            IEnumerable inputData = (evaluationResult.Value as IEnumerable) ?? Enumerable.Empty<object>();
            // Any one of grouping, ordering or filtering sends the whole plan through
            // LinqDataManager; otherwise the evaluated data is returned unchanged.
            if (dataPlan.GroupBy.Any() || dataPlan.OrderBy.Any() || dataPlan.Where.Any())
            {
                return this.linqDataManager.Compute(inputData, dataPlan);
            }

            return inputData;
        }

        public IReportDataSource GetReportDataSource(string dataSourceName)
        {
            // This overload skips external and runtime providers, and both overloads share the
            // cache, so whichever overload first sees a DataSource decides what is stored for it;
            // a null lookup result makes Dictionary.ContainsKey throw ArgumentNullException.
            DataSource dataSource = ReportModel.GetDataSourceByName(dataSourceName);
            if (!reportDataSourcesCache.ContainsKey(dataSource))
            {
                reportDataSourcesCache[dataSource] = this.CreateReportDataSource(dataSource);
            }

            return this.reportDataSourcesCache[dataSource];
        }

        public IEnumerable<string> GetQueryParameterNames(string dataSourceName)
        {
            DataSource dataSource = ReportModel.GetDataSourceByName(dataSourceName);

            // An unknown name gives null rather than an empty list.
            if (dataSource != null)
            {
                // dataSource -> params .. -> (value)* -> throw away unparseable results -> throw away failed parses -> extract expression -> extract members -> throw away failing expressions -> extract identifier -> extract value
                return dataSource.Parameters.Select(
                    queryParameter =>
                    {
                        // ToList at the end runs every parse now, when this method is called,
                        // rather than when the caller enumerates.
                        var parseResult = Parser.ParseExpression(queryParameter.Value);
                        return parseResult;    
                    }
                    )
                    .Where(parseResult => !parseResult.Errors.Any())
                    .Select(parseResult => parseResult.Expression)
                    .OfType<MemberAccessExpression>()
                    .Select(memberAccessExpression => memberAccessExpression.Members.FirstOrDefault())
                    .OfType<IdentifierLiteral>()
                    .Select(member => member.Value).ToList();
            }
            else
            {
                return null;
            }
        }

        public IReportDataSource GetReportDataSource(DataSource reportDataSource)
        {
            Logger.InfoFormatted("GetReportDataSource('{0}')", (reportDataSource == null ? string.Empty : reportDataSource.Name));

            if (reportDataSource == null)
            {
                return null;
            }

            try
            {
                // First non-null wins: external data, then runtime providers, then the
                // factory-built provider; the cached entry stays even if configuration later
                // changes, until RemoveReportDataSources.
                if (!reportDataSourcesCache.ContainsKey(reportDataSource))
                {
                    this.reportDataSourcesCache[reportDataSource] = this.GetExternalDataSource(reportDataSource)
                        ?? this.GetRuntimeDataSource(reportDataSource)
                        ?? this.CreateReportDataSource(reportDataSource);
                }

                return this.reportDataSourcesCache[reportDataSource];
            }
            catch (InternalEngineException ex)
            {
                // Engine exceptions are only logged and rethrown, keeping their error tree intact.
                Logger.ErrorFormatted("Cant get Report Data Source '{0}'\n{1}", reportDataSource.Name, ex);

                throw;
            }
            catch (System.ComponentModel.Composition.CompositionContractMismatchException ex)
            {
                Logger.Error("Contract not fulfilled", ex);
                // A composition mismatch while resolving providers is reported with a message
                // naming IReportDataSourceProvider, keeping the original as inner exception.
                throw new EngineDataException(Infragistics.Reports.SR.RuntimeDataSourceContractMissmatchErrorMsg(typeof(IReportDataSourceProvider).FullName), ex);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormatted("Cant get Report Data Source '{0}'\n{1}", reportDataSource.Name, ex);
                // Any other failure is wrapped in an EngineDataException carrying one
                // DataEngineError keyed by the data source name.
                var error = new DataEngineError(reportDataSource.Name, ex, ErrorSeverity.ReportGenerationFailed);
                var eex = new EngineDataException(error.Message, ex);
                eex.AddError(error);
                throw eex;
            }
        }

        public void RemoveReportDataSources()
        {
            // After clearing, the next request resolves and executes the providers again.
            this.reportDataSourcesCache.Clear();
        }

        private static IEnumerable GetEnumerable(DataSource reportDataSource, object dataSource)
        {
            if (dataSource is IEnumerable)
            {
                return dataSource as IEnumerable;
            }

            var reader = dataSource as System.Data.IDataReader;
            if (reader != null)
            {
                //wrap dataReader into a CLR-object IEnumerable
                var enumb = new DbDataReaderToEnumerable(reader);
                return enumb.GetEnumerable();
            }

            // Any other type fails here; the only caller passes non-null values, so GetType has an
            // object to act on.
            throw new UnknownDataSourceException(SR.UnknownDataSourceTypeErrorMsg(reportDataSource.Name, dataSource.GetType().FullName));
        }

        private IReportDataSource GetExternalDataSource(DataSource reportDataSource)
        {
            Logger.InfoFormatted("GetExternalDataSource('{0}')", (reportDataSource == null ? string.Empty : reportDataSource.Name));

            if (Configuration.ExternalDataSources == null || reportDataSource == null)
            {
                return null;
            }

            // Names are compared case-insensitively and the first matching entry wins; its data is
            // exposed through AsQueryable.
            return Configuration.ExternalDataSources
                .Where(external => external.DataSourceName.Equals(reportDataSource.Name, StringComparison.OrdinalIgnoreCase))
                .Select(external => new MemoryReportDataSource(external.Data.AsQueryable()))
                .FirstOrDefault();
        }

        private IDictionary<string, ParameterValue> ReportParametersDictionary
        {
            get
            {
                // Built anew on each access, calling every report-scope parameter's Value
                // delegate; ToDictionary throws ArgumentException if two parameters share a name.
                return EvaluationContext.GetScopeItems(ContextScope.Report)
                    .Values
                    .ToDictionary(parameter => parameter.Name, parameter => new ParameterValue
                    {
                        Name = parameter.Name,
                        Value = parameter.Value()
                    });
            }
        }

        private IReportDataSource GetRuntimeDataSource(DataSource reportDataSource)
        {
            Logger.InfoFormatted("GetRuntimeDataSource('{0}')", (reportDataSource == null ? string.Empty : reportDataSource.Name));

            if (reportDataSource == null)
            {
                return null;
            }

            try
            {
                IEnumerable result = null;
                // Providers are asked in resolution order; the first matching one that returns
                // non-null data ends the loop, and later ones are never asked.
                foreach (var provider in RuntimeServices.ResolveAll<IReportDataSourceProvider, IReportDataSourceProviderCapabilities>())
                {
                    var filter = new ReportRuntimeDataSourceProviderFilter(ReportModel.ReportDefinition);
                    if (filter.IsMatch(provider.Metadata))
                    {
                        var dataSource = provider.Value.GetDataSource(reportDataSource.Name, ReportParametersDictionary);
                        if (dataSource != null)
                        {
                            result = GetEnumerable(reportDataSource, dataSource);
                            break;
                        }
                    }
                }

                // Null when no provider matched or all returned null, so GetReportDataSource falls
                // through to the factory-built source.
                return result != null ? new MemoryReportDataSource(result.AsQueryable()) : null;

            }
            catch (NullReferenceException)
            {
                // A NullReferenceException anywhere in this lookup, including inside a provider,
                // counts as no runtime source and leads to the factory fallback.
                return null;
            }
        }

        IReportDataSource CreateReportDataSource(DataSource dataSource)
        {
            Logger.InfoFormatted("CreateReportDataSource('{0}')", (dataSource == null ? string.Empty : dataSource.Name));

            IReportDataProvider provider = GetDataProvider(dataSource);

            // Execute runs once, when the cache entry is created.
            IEnumerable result = provider.Execute();
            // As in GetData, a null from Execute is replaced by an empty sequence here.
            return new MemoryReportDataSource((result ?? Enumerable.Empty<object>()).AsQueryable());
        }

        IReportDataProvider GetDataProvider(DataSource dataSource)
        {
            Logger.InfoFormatted("GetDataProvider('{0}')", (dataSource == null ? string.Empty : dataSource.Name));

            // Reached from GetData(DataSource) with a null argument; reported as a not-found error
            // with an empty name.
            if (dataSource == null)
            {
                var error = new DataSourceNotFoundEngineError(string.Empty, ErrorSeverity.ReportGenerationFailed);
                var eex = new EngineDataException(error.Message);
                eex.AddError(error);
                throw eex;
            }

            // Keyed on each item's Value.Name, holding raw Value() results rather than
            // ParameterValue objects; duplicate names make ToDictionary throw.
            var parameters = EvaluationContext.GetScopeItems(ContextScope.Report).ToDictionary(parameter => parameter.Value.Name, parameter => parameter.Value.Value());

            // DbConnectionProvider resolves and filters the candidates anew on every call.
            return ReportDataProviderFactory.CreateReportDataProvider(dataSource, parameters, this.DbConnectionProvider);
        }

        IReportDbConnectionProvider DbConnectionProvider
        {
            get
            {
                IReportDbConnectionProvider dbConnectionProvider = null;

                var providerCandidates = RuntimeServices.ResolveAll<IReportDbConnectionProvider, IReportDbConnectionProviderCapabilities>()
                    .Select(provider => new { provider = provider, filter = new ReportDbConnectionProviderFilter(ReportModel.ReportDefinition) })
                    .Where(a => a.filter.IsMatch(a.provider.Metadata))
                    .Select(a => a.provider);

                // Each match overwrites the previous one, so the last matching candidate wins,
                // unlike runtime data sources where the first wins; with no match, null goes to
                // the factory.
                foreach (var provider in providerCandidates)
                {
                    dbConnectionProvider = provider.Value;
                }

                return dbConnectionProvider;
            }
        }
    }
}
