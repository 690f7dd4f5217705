/*
 * Maps each report item's runtime type to a factory that builds its validator, processor, measurer
 * or paginator, and passes itself as the host that every built object receives. Each factory is
 * looked up at most once per type: it comes from Register or from the resolver, and is then cached
 * under a lock. Validators, measurers and paginators fall back to default implementations when
 * nothing resolves, but processors throw. Most host members forward to engine services such as
 * EvaluationContext, Planner, BindingManager, TextMeasurer and FragmentsManager. Pagination keeps
 * a stack of step counters, one for each open container scope, so open and close calls must come
 * in matching pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using Infragistics.Reports.Expressions;
   


namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Acts as the single host for the control models and hands out new validator, processor,
    /// measurer and paginator instances on demand.
    /// </summary>
    [EngineService(typeof(IControlModelManager))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "To be reviewed")]
    internal class ControlModelManager : ServiceModelFacade<IControlModelManager>, IControlModelManager, IControlValidatorHost, IControlProcessorHost, IControlMeasurerHost, IControlPaginatorHost
    {
        #region Data Members

        /// <summary>
        /// Keyed by exact runtime type, so a subtype never shares its base type's entry; the Get
        /// methods lock the matching dictionary while they fill it.
        /// </summary>
        private readonly IDictionary<Type, Func<ReportItem, IControlValidatorHost, IReportItemValidator>> validatorFactories = new Dictionary<Type, Func<ReportItem, IControlValidatorHost, IReportItemValidator>>();
        private readonly IDictionary<Type, Func<ReportItem, IControlProcessorHost, IReportItemProcessor>> processorFactories = new Dictionary<Type, Func<ReportItem, IControlProcessorHost, IReportItemProcessor>>();
        private readonly IDictionary<Type, Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer>> measurerFactories = new Dictionary<Type, Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer>>();
        private readonly IDictionary<Type, Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator>> paginatorFactories = new Dictionary<Type, Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator>>();

        // The pagination step keeps the information that is created for container elements (iterators/sections and their children).
        // This information can be retrieved by controls (such as drop zone) to determine which container element and its relative child index.
        // Since nested containers also contribute for the pagination step, the list is needed and a stack-like behavior is followed.
        private readonly IList<int> paginationStep = new List<int>();

        #endregion Data Members
        
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlModelManager"/> class.
        /// </summary>
        /// <param name="serviceModel">The service model.</param>
        [ImportingConstructor]
        internal ControlModelManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
        }

        #endregion Constructor
        
        #region IControlModelManager methods

        /// <summary>
        /// Replaces any factory already stored for the type; because the Get methods check the
        /// cache first, a registered factory takes priority over the resolver.
        /// </summary>
        public void Register(Type controlType, Func<ReportItem, IControlValidatorHost, IReportItemValidator> validatorFactory)
        {
            this.validatorFactories[controlType] = validatorFactory;
        }

        public void Register(Type controlType, Func<ReportItem, IControlProcessorHost, IReportItemProcessor> processorFactory)
        {
            this.processorFactories[controlType] = processorFactory;
        }

        public void Register(Type controlType, Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer> measurerFactory)
        {
            this.measurerFactories[controlType] = measurerFactory;
        }

        public void Register(Type controlType, Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator> paginatorFactory)
        {
            this.paginatorFactories[controlType] = paginatorFactory;
        }

        /// <summary>
        /// Resolves and caches the validator factory for the item's runtime type on first use, then
        /// builds a new validator on every call.
        /// </summary>
        public IReportItemValidator GetValidator(ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");
            Type reportItemType = reportItem.GetType();

            lock (validatorFactories)
            {
                // A type is looked up in the resolver only when it has no cache entry, so the
                // resolver is asked once per type.
                if (!validatorFactories.ContainsKey(reportItemType))
                {
                    Func<ReportItem, IControlValidatorHost, IReportItemValidator> controlValidatorFactory;

                    if (!this.ControlResolver.Resolve(reportItemType, out controlValidatorFactory))
                    {
                        // When there isn't a registered report item validator for the given report item, then default implementation are used.
                        controlValidatorFactory = (item, controlModel) => new DefaultControlValidator(item, controlModel);
                    }

                    // Caching the default factory too means a type with no registered validator
                    // does not hit the resolver again.
                    validatorFactories[reportItemType] = controlValidatorFactory;
                }
            }

            // The factory runs outside the lock and gets this manager as its
            // IControlValidatorHost.
            return validatorFactories[reportItemType](reportItem, this);
        }

        /// <summary>
        /// Unlike the other Get methods, this one has no default, and a processor factory must
        /// resolve.
        /// </summary>
        public IReportItemProcessor GetProcessor(ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");
            var reportItemType = reportItem.GetType();

            lock (processorFactories)
            {
                if (!processorFactories.ContainsKey(reportItemType))
                {
                    Func<ReportItem, IControlProcessorHost, IReportItemProcessor> controlProcessorFactory;

                    if (!this.ControlResolver.Resolve(reportItemType, out controlProcessorFactory))
                    {
                        // Nothing is cached on failure, so a later call for the same type asks the
                        // resolver again and throws again.
                        throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Unavailable Control Processor Factory for: [{0}]", reportItemType));
                    }

                    processorFactories[reportItemType] = controlProcessorFactory;
                }
            }

            return processorFactories[reportItemType](reportItem, this);
        }

        public IReportItemMeasurer GetMeasurer(Instance.ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");
            Type reportItemType = reportItem.GetType();

            lock (measurerFactories)
            {
                if (!measurerFactories.ContainsKey(reportItemType))
                {
                    Func<Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer> controlMeasurerFactory;

                    if (!this.ControlResolver.Resolve(reportItemType, out controlMeasurerFactory))
                    {
                        // When there isn't a registered report item measurer for the given report item, then defaults are used.
                        controlMeasurerFactory = (item, controlModel) => new DefaultControlMeasurer(item, controlModel);
                    }

                    measurerFactories[reportItemType] = controlMeasurerFactory;
                }
            }

            return measurerFactories[reportItemType](reportItem, this);
        }

        public IReportItemPaginator GetPaginator(Instance.ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");
            Type reportItemType = reportItem.GetType();

            lock (paginatorFactories)
            {
                if (!paginatorFactories.ContainsKey(reportItemType))
                {
                    Func<Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator> controlPaginatorFactory;

                    if (!this.ControlResolver.Resolve(reportItemType, out controlPaginatorFactory))
                    {
                        // When there isn't a registered report item paginator for the given report item, then default implementation is used.
                        controlPaginatorFactory = (item, controlModel) => new DefaultControlPaginator(item, controlModel);
                    }

                    paginatorFactories[reportItemType] = controlPaginatorFactory;
                }
            }

            return paginatorFactories[reportItemType](reportItem, this);
        }

        #endregion IControlModelManager methods

        #region IControlValidatorHost

        public IReportItemValidator GetValidatorFor(ReportItem reportItem)
        {
            return this.GetValidator(reportItem);
        }

        /// <summary>
        /// Parses each binding source, collects one engine error per parse error with the item
        /// attached, and returns an empty list when the item has no bindings.
        /// </summary>
        public IEnumerable<EngineError> ValidateBindings(ReportItem item)
        {
            var errors = new List<EngineError>();
           
            foreach (Binding binding in item.Bindings)
            {
                ParseResult parseResult = Parser.ParseExpression(binding.Source, true);
                errors.AddRange(parseResult.Errors.Select(error =>
                {
                    return new ParseExpressionEngineError(binding.Source, error.Message, item, ErrorSeverity.Error);
                }));
                
                // The parse result is attached to the binding even when it has errors, so later
                // stages see whatever expression the parser produced.
                Binding.SetExpression(binding, parseResult);
            }

            return errors;
        }

        /// <summary>
        /// Returns parse errors first; when forDataContext is set, also checks that the expression
        /// can serve as a data context.
        /// </summary>
        public IEnumerable<EngineError> ValidateExpression(ReportItem item, string expression, bool forDataContext)
        {
            DataContract.NotNull(expression, "expression");
            var parseResult = Parser.ParseExpression(expression, true);
            var errors = parseResult.Errors.Select(error => new ParseExpressionEngineError(expression, error.Message, item, ErrorSeverity.Error)).Cast<EngineError>().ToList();
            if (forDataContext)
            {
                var memberAccessExpression = parseResult.Expression as MemberAccessExpression;
                var contextExpression = memberAccessExpression != null ? memberAccessExpression.InnerExpression as ContextExpression : null;
                var member = memberAccessExpression != null ? memberAccessExpression.Members.FirstOrDefault() as IdentifierLiteral : null;
                var functionCallExpression = parseResult.Expression as FunctionCallExpression;

                // A function call is accepted with no further checks; any other expression that is
                // not a member access is reported as an invalid data context.
                if (memberAccessExpression == null)
                {
                    if (functionCallExpression == null)
                    {
                        errors.Add(new ParseExpressionEngineError(expression, Infragistics.Reports.SR.InvalidDataContexErrorMsg(expression), item, ErrorSeverity.Error));    
                    }
                }
                else if (contextExpression == null || contextExpression.Scope == ContextScope.Global || contextExpression.Scope == ContextScope.Parameters ||
                         member == null ||
                         contextExpression.Scope == ContextScope.This && (!"CurrentDataContext".Equals(member.Value, StringComparison.OrdinalIgnoreCase) || this.ReportModel.GetEffectiveDataContext(item as IHierarchy ?? item.Parent as IHierarchy) == null) ||
                         contextExpression.Scope == ContextScope.Parent && this.ReportModel.GetEffectiveDataContext(item.Parent as IHierarchy) == null ||
                         contextExpression.Scope == ContextScope.Grandparent && (item.Parent == null || this.ReportModel.GetEffectiveDataContext(item.Parent.Parent as IHierarchy) == null))
                {
                    errors.Add(new ParseExpressionEngineError(expression, Infragistics.Reports.SR.InvalidDataContexErrorMsg(expression), item, ErrorSeverity.Error));
                }
                else if (contextExpression.Scope == ContextScope.Null && ReportModel.GetDataSourceByName(member.Value) == null)
                {
                    errors.Add(new ParseExpressionEngineError(expression, Infragistics.Reports.SR.InvalidDataSourceReferenceErrorMsg(member.Value, item), item, ErrorSeverity.Error));
                }
            }

            return errors;
        }

        #endregion

        #region IControlProcessorHost

        /// <summary>
        /// Wraps the processor in a data-store proxy when its type carries
        /// RequireDataStoreAttribute.
        /// </summary>
        public IReportItemProcessor GetProcessorFor(ReportItem reportItem)
        {
            return this.CheckForDataStorageProxy(this.GetProcessor(reportItem), this.SerializedDataManager);
        }

        /// <summary>
        /// Builds a processing scheme from the region's DataContext, Where, OrderBy and GroupBy,
        /// opens it on the evaluation context against the planner's data source, and returns that
        /// source for enumeration.
        /// </summary>
        public IEnumerable OpenDataContextFor(IDataRegion dataRegion)
        {
            DataContract.NotNull(dataRegion, "dataRegion");
            var dataSource = this.Planner.GetDataSourceFor(dataRegion);

            var processingScheme = new DataProcessingScheme
            {
                DataContext = dataRegion.DataContext,
                Where = dataRegion.Where,
                OrderBy = dataRegion.OrderBy,
                GroupBy = dataRegion.GroupBy,
            };

            EvaluationContext.OpenDataContext(processingScheme, dataSource);
            return dataSource;
        }

        public void SetCurrentItem(IDataRegion dataRegion, object currentItem)
        {
            EvaluationContext.SetCurrentItem(currentItem);
        }

        public bool EnumerationStarted
        {
            get { return EvaluationContext.EnumerationStarted; }
        }

        public void EnumerationFinished()
        {
            EvaluationContext.EnumerationFinished = true;
        }

        /// <summary>
        /// Must pair with OpenDataContextFor for the same region: it closes the current evaluation
        /// data context and drops the planner's data source for the region.
        /// </summary>
        public void CloseDataContextFor(IDataRegion dataRegion)
        {
            EvaluationContext.CloseDataContext();
            this.Planner.RemoveDataSourceFor(dataRegion);
        }

        public int[] ProcessingStep
        {
            get { return EvaluationContext.ProcessingStep; }
        }

        public void IncrementStep()
        {
            EvaluationContext.IncrementStep();
        }

        /// <summary>
        /// Backup and restore forward to the evaluation context, so a processor can save its
        /// position and return to it later.
        /// </summary>
        public IControlProcessorContext BackupContext(IControlProcessorContext context)
        {
            return EvaluationContext.BackupContext(context);
        }

        public void RestoreContext(IControlProcessorContext context)
        {
            EvaluationContext.RestoreContext(context);
        }

        public Guid GetReportDataSourceId(IDataRegion dataRegionItem)
        {
            IReportDataSource ds = this.Planner.GetDataSourceFor(dataRegionItem);

            return ds.ReportDataSourceId;
        }

        /// <summary>
        /// Records on instance items whether the binding manager reported that post-processing is
        /// needed; the returned sequence is always empty.
        /// </summary>
        public IEnumerable<BindingEngineError> ResolveBindings(IBindable bindable)
        {
            var requiresPostProcessing = this.BindingManager.ResolveBindings(bindable);
            var reportItem = bindable as Instance.ReportItem;
            if (reportItem != null)
            {
                reportItem.RequiresPostProcessing = requiresPostProcessing;
            }

            return Enumerable.Empty<BindingEngineError>();
        }

        #endregion

        #region IControlMeasurerHost

        public void Cancel()
        {
            this.CancelationStatus.Cancel();
        }

        public bool IsCanceled
        {
            get { return this.CancelationStatus.IsCanceled; }
        }

        /// <summary>
        /// Builds a new rectangle on each call and sets only Width and Height, taken from the
        /// report's content size.
        /// </summary>
        public Rectangle AvailableSpace
        {
            get
            {
                return new Rectangle
                {
                    Width = this.ReportModel.ContentWidth,
                    Height = this.ReportModel.ContentHeight,
                };
            }
        }

        /// <summary>
        /// Only sections are added to the current fragment, and any other item type is ignored.
        /// </summary>
        public void AddToCurrentFragment(Instance.ReportItem item)
        {
            var section = item as Instance.Section;
            if (section != null)
            {
                this.FragmentsManager.AddToCurrentFragment(section);
            }
        }

        /// <summary>
        /// Blends the color against the report's content background rather than against any
        /// particular parent item.
        /// </summary>
        public Color GetAlphaBlendedColor(Color color)
        {
            return Utilities.PerformAlphaBlending(color, this.ReportModel.ContentBackground);
        }

        public IReportItemMeasurer GetMeasurerFor(Instance.ReportItem reportItem)
        {
            return this.GetMeasurer(reportItem);
        }

        public double GetHeight(string text, Instance.TextFormatSettings settings, double width)
        {
            return this.TextMeasurer.GetHeight(text, settings, width);
        }

        #endregion

        #region IControlPaginatorHost

        public IReportItemPaginator GetPaginatorFor(Instance.ReportItem reportItem)
        {
            return this.GetPaginator(reportItem);
        }

        /// <summary>
        /// Clones through the serializer in the context of the current report document, so a
        /// paginator can split an item into separate copies.
        /// </summary>
        public Instance.ReportItem Clone(Instance.ReportItem reportItem)
        {
            return DragonSerializer.Clone<Instance.ReportItem>(this.ReportModel.ReportDocument, reportItem);
        }

        /// <summary>
        /// Pushes a new innermost counter that starts at zero. For example, [2] becomes [2, 0],
        /// SetPaginationStep(3) gives [2, 3], and ClosePaginationScope returns to [2].
        /// </summary>
        public int[] OpenPaginationScope()
        {
            this.paginationStep.Add(0);
            return this.PaginationStep;
        }

        /// <summary>
        /// Overwrites only the innermost counter; with no open scope the index is -1 and List
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public int[] SetPaginationStep(int step)
        {
            this.paginationStep[this.paginationStep.Count - 1] = step;
            return this.PaginationStep;
        }

        /// <summary>
        /// Pops the innermost counter and returns the remaining path; on an empty stack
        /// RemoveAt(-1) throws.
        /// </summary>
        public int[] ClosePaginationScope()
        {
            this.paginationStep.RemoveAt(this.paginationStep.Count - 1);
            return this.PaginationStep;
        }

        /// <summary>
        /// Returns a new array on each read, outermost scope first, so callers cannot change the
        /// stack through it.
        /// </summary>
        public int[] PaginationStep
        {
            get { return this.paginationStep.ToArray(); }
        }

        public int PaginationDepth
        {
            get { return this.paginationStep.Count; }
        }

        public Instance.SplitInfo Split(string text, Instance.TextFormatSettings settings, double width, double height, Instance.VAlign align, bool canGrow, double splitHeight)
        {
            return this.TextMeasurer.Split(text, settings, width, height, align, canGrow, splitHeight);
        }

        #endregion

        /// <summary>
        /// Fetches the resolver service on first use and keeps it in ControlModelResolver; if the
        /// service returns null, the next access asks again.
        /// </summary>
        private IControlModelResolver ControlResolver
        {
            get
            {
                var controlModelResolver = this.ControlModelResolver ?? this.GetService<IControlModelResolver>();
                var result = controlModelResolver;
                this.ControlModelResolver = controlModelResolver;
                return result;
            }
        }

        private IControlModelResolver ControlModelResolver { get; set; }

        /// <summary>
        /// Reads RequireDataStoreAttribute, including inherited ones, and uses only the first
        /// attribute found to set the proxy's requirements and loader types.
        /// </summary>
        private IReportItemProcessor CheckForDataStorageProxy(IReportItemProcessor processor, ISerializedDataSourcesManager serializer)
        {
            var procType = processor.GetType();
            var attributes = procType.GetCustomAttributes(typeof(RequireDataStoreAttribute), true);
            if (attributes.Length > 0)
            {
                var requireDataStore = attributes[0] as RequireDataStoreAttribute;
                if (requireDataStore != null)
                {
                    // Create DataStore support
                    return new ReportItemProcessorDataStorageProxy(processor, requireDataStore.DataStoreRequirementsType, requireDataStore.DataStoreLoaderType, this.Planner, serializer);
                }
            }

            // Use default facilities for processing
            return processor;
        }
    }
}
