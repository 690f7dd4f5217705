/*
 * IEvaluationContext holds variables by scope, globals, functions, the parser and expression
 * caches, and mode flags. IDesigntimeEvaluationContext adds a type factory, a tree of parent and
 * child contexts, and type validation; IEvaluationContextFactory builds one from a
 * DataParseContext or a Report. IRuntimeEvaluationContext is an engine service that also reads
 * data-source values. It adds navigation over data: opening and closing data contexts, moving the
 * current item and step, backing up and restoring contexts, caching evaluators, and saving to or
 * restoring from storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
	using Parameter = Infragistics.Reports.Engine.Parameter;
    internal interface IEvaluationContext
    {
        IEnumerable<Variable> Variables { get; }

        Globals Globals { get; }

        /// <summary>
        /// One function name maps to a collection, so several FunctionCall entries can share a
        /// name.
        /// </summary>
        IDictionary<string, ICollection<FunctionCall>> Functions { get; }

        IParserCache ParseCache { get; set; }

        IExpressionCache ExpressionCache { get; }

        /// <summary>
        /// Set-only, so code holding this interface cannot read the current item back.
        /// </summary>
        ILocalizableItem CurrentLocalizableItem { set; }

        bool IsParsing { get; set; }

        bool IsInPostProcessingStep { get; set; }

        void AddVariable(ContextScope scope, Variable variable);

        void AddVariable(Variable variable);

        void AddFunction(FunctionCall functionCall);

        void AddDataSource(DataSource dataSource);

        IDictionary<string, Variable> GetScopeItems(ContextScope scope);

        IEnumerable<ContextScope> GetContextScopes(string unqualifiedIdentifier);
    }

    internal interface IDesigntimeEvaluationContext : IEvaluationContext
    {
        ITypeFactory TypeFactory { get; }

        IDesigntimeEvaluationContext ParentContext { get; }

        IList<IDesigntimeEvaluationContext> ChildrenContexts { get; }

        IDataProcessingScheme DataPlan { get; }

        Expression ParsedDataContextExpression { get; }

        Expression OwnerExpression { get; }

        IType DataContextType { get; }

        bool IsDirty { get; set; }

        bool IsInvalid { get; }

        /// <summary>
        /// Parameter is the alias declared above, so this is the same
        /// Infragistics.Reports.Engine.Parameter that the runtime AddParameter names in full.
        /// </summary>
        void AddParameter(Parameter parameter);

        void RemoveDataSource(string dataSourceName);

        void RemoveParameter(string parameterName);

        Variable GetMemberAccessData(MemberAccessExpression expression);

        IDesigntimeEvaluationContext CreateChildContext(IDataProcessingScheme dataPlan);

        IDesigntimeEvaluationContext CreateChildContext(Expression expression, Expression owner);

        IType ValidateTypes(Expression expression, ErrorManager errorManager);
    }

    internal interface IEvaluationContextFactory
    {
        IDesigntimeEvaluationContext GetParseContext(DataParseContext parseContext, ITypeFactory typeFactory);

        IDesigntimeEvaluationContext GetParseContext(Report report, ITypeFactory typeFactory);
    }

    internal interface IRuntimeEvaluationContext : IEngineService, IEvaluationContext, IReportDataSourceAccessor
    {
        IDataProcessingScheme CurrentDataPlan { get; }

        IEnumerable CurrentData { get; }

        bool EnumerationStarted { get; }

        bool EnumerationFinished { get; set; }

        object CurrentItem { get; }

        object ParentItem { get; }

        void AddParameter(Infragistics.Reports.Engine.Parameter parameter);

        void OpenDataContext(IDataProcessingScheme dataPlan, IEnumerable collection);

        void SetCurrentItem(object collectionItem);

        void IncrementStep();

        /// <summary>
        /// Takes no arguments, so the context itself must track which data context is open.
        /// </summary>
        void CloseDataContext();

        int[] ProcessingStep { get; }

        IControlProcessorContext BackupContext(IControlProcessorContext context);

        void RestoreContext(IControlProcessorContext context);

        /// <summary>
        /// The cached delegate receives a context at call time, so it can run against whichever
        /// runtime context is passed in.
        /// </summary>
        void AddCachedEvaluator(object expression, Func<IRuntimeEvaluationContext, object> evaluator);

        bool TryGetCachedEvaluator(object expression, out Func<IRuntimeEvaluationContext, object> evaluator);

        void SaveInStorage();

        void RestoreFromStorage();
    }
}
