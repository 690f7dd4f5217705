/*
 * Services around report expressions: a value cache keyed by target data source, group path and
 * expression; the evaluator; a parser whose ParseContext can be swapped; a parse cache keyed by
 * owner and expression text and cleared one owner at a time; and a visitor with enter and leave
 * calls per expression node.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
    internal interface IExpressionCache
    {
        bool TryGetValue(DataSource targetDataSource, IEnumerable<object> groupPath, Expression expression, out EvaluationResult value);

        void AddValue(DataSource targetDataSource, IEnumerable<object> groupPath, Expression expression, EvaluationResult value);

        void Clear();
    }

    internal interface IExpressionEvaluator : IEngineService
    {
        EvaluationResult Evaluate(Expression expression);

        /// <summary>
        /// The Linq type is written out in full because Expression in this namespace names the
        /// report's own expression type.
        /// </summary>
        System.Linq.Expressions.LambdaExpression GenerateLinqExpression(Expression expression, Type parameterType);

        IRuntimeEvaluationContext EvaluationContext { get; }
    }

    internal interface IExpressionParser : IEngineService
    {
        ParseResult ParseExpression(string expression, bool equalSignRequired);

        ParseResult ParseExpression(string expression);

        ParseResult ParseExpression(string expression, object cacheOwner);

        IEvaluationContext ParseContext { get; set; }
    }

    internal interface IParserCache
    {
        bool TryGetValue(object owner, string expression, out ParseResult parseResult);

        void Add(object owner, string expression, ParseResult parseResult);

        void Clear(object owner);
    }

    internal interface IVisitor<T>
        where T : Expression
    {
        void VisitEnter(T expression);

        void VisitLeave(T expression);
    }
}
