/*
 * Gathers the engine's services behind one object: 27 typed properties, from the service model and
 * configuration down to the text measurer and report builder, plus generic RegisterService and
 * GetService limited to IEngineService. Unlike IServiceModelManager, it does not extend
 * IEngineService itself. Its GetService takes one type argument, while
 * IServiceModelManager.GetService, reached through ServiceModel, also needs a consumer type.
 */
using Infragistics.Reports.Engine.Data;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
    internal interface IServiceModelFacade
    {
        IServiceModelManager ServiceModel { get; }
        IServiceModelConfiguration Configuration { get; }
        IMefCatalogs MefCatalogs { get; }
        IErrorManager ErrorManager { get; }
        ICancellationManager CancelationStatus { get; }

        IReportModelManager ReportModel { get; }
        IReportStorage ReportStorage { get; }
        IReportInstanceSession ReportSession { get; }
        IMappedResourcesManager ResourcesManager { get; }
        ISerializedDataSourcesManager SerializedDataManager { get; }
        IFragmentsManager FragmentsManager { get; }
        IFragmentPaginator FragmentPaginator { get; }
        IPagesManager PagesManager { get; }
        IConnectionStringProvider ConnectionStringProvider { get; }
        IRuntimeEvaluationContext EvaluationContext { get; }
        IExpressionParser Parser { get; }
        IReportDataSourceManager DataSourceManager { get; }
        IPlanner Planner { get; }
        IPlanSchemaManager SchemaManager { get; }
        IBindingManager BindingManager { get; }
        IExpressionEvaluator ExpressionEvaluator { get; }
        IRuntimeServices RuntimeServices { get; }
        IControlModelManager ControlModel { get; }
        /// <summary>
        /// Instance.ITextMeasurer is qualified because this facade is in the Engine namespace,
        /// while the measurer is declared in Infragistics.Reports.Instance.
        /// </summary>
        Instance.ITextMeasurer TextMeasurer { get; }
        ITypeMetadataManager TypeMedataManager { get; }
        IDragonBinarySerializer DragonSerializer { get; }
        IReportInstanceModelBuilder ReportBuilder { get; }

        void RegisterService<TService>(TService service)
            where TService : IEngineService;

        TService GetService<TService>()
            where TService : IEngineService;
    }

}
