/*
 * Lets an engine service reach the other services of the same service model through plain
 * properties. Each property asks the IServiceModelManager for its service on first read, passing
 * TConsumer as the requesting type, and keeps the result in a field so later reads skip the
 * lookup. Only the manager reference is set at construction; every other service is resolved
 * lazily, so it is requested only when some code reads it. Services that derive from this class,
 * such as BindingManager, reach EvaluationContext and ExpressionEvaluator this way.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using Infragistics.Reports.Expressions;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// TConsumer is passed to every GetService call as the consumer type; BindingManager, for
    /// example, passes IBindingManager.
    /// </summary>
    internal class ServiceModelFacade<TConsumer> : IServiceModelFacade
    {
        #region Fields

        /// <summary>
        /// The only dependency set at construction. Every other field below starts null and is
        /// filled from it on demand.
        /// </summary>
        private readonly IServiceModelManager serviceModel;
        private IServiceModelConfiguration configuration;
        private IMefCatalogs mefCatalogs;
        private IErrorManager errorManager;
        private IReportModelManager reportModel;
        private IReportStorage reportStorage;
        private Data.IConnectionStringProvider connectionStringProvider;
        private IMappedResourcesManager resourcesManager;
        private ISerializedDataSourcesManager serializedDataManager;
        private IReportInstanceSession reportInstanceSession;
        private IFragmentsManager fragmentsManager;
        private IFragmentPaginator fragmentPaginator;
        private IPagesManager pagesManager;
        private IRuntimeEvaluationContext context;
        private ICancellationManager cancellation;
        private IExpressionParser parser;
        private IReportDataSourceManager dataSourceManager;
        private IPlanner planner;
        private IPlanSchemaManager planSchemaManager;
        private IBindingManager bindingManager;
        private IExpressionEvaluator expressionEvaluator;
        private IRuntimeServices runtimeServices;
        private ITextMeasurer textMeasurer;
        private ITypeMetadataManager typeMetadataManager;
        private IDragonBinarySerializer dragonSerializer;
        private IReportInstanceModelBuilder reportBuilder;
        private IControlModelManager controlModel;

        #endregion // Fields

        #region Constructor

        internal ServiceModelFacade(IServiceModelManager pServiceModel)
        {
            // Checked here because every property and method of the facade goes through this
            // manager.
            DataContract.NotNull(pServiceModel, "serviceModel");
            this.serviceModel = pServiceModel;
        }

        #endregion // Constructor

        #region IServiceModelFacade Members

        /// <summary>
        /// Returned exactly as given to the constructor; it is never looked up.
        /// </summary>
        public IServiceModelManager ServiceModel
        {
            get { return this.serviceModel; }
        }

        public IServiceModelConfiguration Configuration
        {
            // The ?? pattern fetches the service on first read and caches it. If GetService
            // returns null, nothing is cached and the next read asks the manager again.
            get { return configuration ?? (configuration = this.ServiceModel.GetService<IServiceModelConfiguration, TConsumer>()); }
        }

        /// <summary>
        /// Every getter from here on uses the same lazy pattern as Configuration; only the service
        /// type and backing field differ.
        /// </summary>
        public IMefCatalogs MefCatalogs
        {
            get { return mefCatalogs ?? (mefCatalogs = this.ServiceModel.GetService<IMefCatalogs, TConsumer>()); }
        }

        public IErrorManager ErrorManager
        {
            get { return errorManager ?? (errorManager = this.ServiceModel.GetService<IErrorManager, TConsumer>()); }
        }

        public ICancellationManager CancelationStatus
        {
            get { return cancellation ?? (cancellation = this.ServiceModel.GetService<ICancellationManager, TConsumer>()); }
        }

        public IReportModelManager ReportModel
        {
            get { return reportModel ?? (reportModel = this.ServiceModel.GetService<IReportModelManager, TConsumer>()); }
        }

        public IReportStorage ReportStorage
        {
            get { return reportStorage ?? (reportStorage = this.ServiceModel.GetService<IReportStorage, TConsumer>()); }
        }

        public IReportInstanceSession ReportSession
        {
            // The backing field reportInstanceSession serves the ReportSession property; the two
            // are tied only by this getter.
            get { return reportInstanceSession ?? (reportInstanceSession = this.ServiceModel.GetService<IReportInstanceSession, TConsumer>()); }
        }

        public IMappedResourcesManager ResourcesManager
        {
            get
            {
                return resourcesManager ?? (resourcesManager = this.ServiceModel.GetService<IMappedResourcesManager, TConsumer>());
            }
        }

        public ISerializedDataSourcesManager SerializedDataManager
        {
            get
            {
                return serializedDataManager ?? (this.serializedDataManager = this.ServiceModel.GetService<ISerializedDataSourcesManager, TConsumer>());
            }
        }

        public IFragmentsManager FragmentsManager
        {
            get
            {
                return fragmentsManager ?? (fragmentsManager = this.ServiceModel.GetService<IFragmentsManager, TConsumer>());
            }
        }

        public IFragmentPaginator FragmentPaginator
        {
            get
            {
                return fragmentPaginator ?? (fragmentPaginator = this.ServiceModel.GetService<IFragmentPaginator, TConsumer>());
            }
        }

        public IPagesManager PagesManager
        {
            get
            {
                return pagesManager ?? (pagesManager = this.ServiceModel.GetService<IPagesManager, TConsumer>());
            }
        }

        public Data.IConnectionStringProvider ConnectionStringProvider
        {
            get { return connectionStringProvider ?? (connectionStringProvider = this.ServiceModel.GetService<Data.IConnectionStringProvider, TConsumer>()); }
        }

        /// <summary>
        /// BindingManager reads Globals.Culture and Globals.CultureResolver from this context when
        /// converting values and switching the current localizable item.
        /// </summary>
        public IRuntimeEvaluationContext EvaluationContext
        {
            get { return context ?? (context = this.ServiceModel.GetService<IRuntimeEvaluationContext, TConsumer>()); }
        }

        public IExpressionParser Parser
        {
            get { return parser ?? (parser = this.ServiceModel.GetService<IExpressionParser, TConsumer>()); }
        }

        public IReportDataSourceManager DataSourceManager
        {
            get { return dataSourceManager ?? (dataSourceManager = this.ServiceModel.GetService<IReportDataSourceManager, TConsumer>()); }
        }

        public IPlanner Planner
        {
            get { return planner ?? (planner = this.ServiceModel.GetService<IPlanner, TConsumer>()); }
        }

        public IPlanSchemaManager SchemaManager
        {
            get { return planSchemaManager ?? (planSchemaManager = this.ServiceModel.GetService<IPlanSchemaManager, TConsumer>()); }
        }

        public IBindingManager BindingManager
        {
            get { return bindingManager ?? (bindingManager = this.ServiceModel.GetService<IBindingManager, TConsumer>()); }
        }

        /// <summary>
        /// BindingManager evaluates parsed binding expressions through this evaluator.
        /// </summary>
        public IExpressionEvaluator ExpressionEvaluator
        {
            get { return expressionEvaluator ?? (expressionEvaluator = this.ServiceModel.GetService<IExpressionEvaluator, TConsumer>()); }
        }

        public IRuntimeServices RuntimeServices
        {
            get { return runtimeServices ?? (runtimeServices = this.ServiceModel.GetService<IRuntimeServices, TConsumer>()); }
        }

        public ITextMeasurer TextMeasurer
        {
            get { return textMeasurer ?? (textMeasurer = this.ServiceModel.GetService<ITextMeasurer, TConsumer>()); }
        }

        public ITypeMetadataManager TypeMedataManager
        {
            get { return typeMetadataManager ?? (typeMetadataManager = this.ServiceModel.GetService<ITypeMetadataManager, TConsumer>()); }
        }

        public IDragonBinarySerializer DragonSerializer
        {
            get { return dragonSerializer ?? (dragonSerializer = this.ServiceModel.GetService<IDragonBinarySerializer, TConsumer>()); }
        }

        public IReportInstanceModelBuilder ReportBuilder
        {
            get { return reportBuilder ?? (reportBuilder = this.ServiceModel.GetService<IReportInstanceModelBuilder, TConsumer>()); }
        }

        public IControlModelManager ControlModel
        {
            get { return controlModel ?? (controlModel = this.ServiceModel.GetService<IControlModelManager, TConsumer>()); }
        }

        /// <summary>
        /// Registration goes straight to the manager and leaves the cached fields untouched. A
        /// facade that has already cached a service of that type keeps returning its earlier
        /// instance.
        /// </summary>
        public void RegisterService<TService>(TService service) where TService : IEngineService
        {
            this.ServiceModel.RegisterService(service);
        }

        /// <summary>
        /// Unlike the properties, this generic lookup caches nothing and asks the manager on every
        /// call, with TConsumer as the consumer type.
        /// </summary>
        public TService GetService<TService>() where TService : IEngineService
        {
            return this.ServiceModel.GetService<TService, TConsumer>();
        }

        #endregion // IServiceModelFacade Members
    }
}
