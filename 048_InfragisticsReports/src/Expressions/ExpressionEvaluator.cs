/*
 * Engine service that evaluates expression trees against the runtime evaluation context it fetches
 * from the service model when constructed. Each call creates a new EvaluatorVisitor, either to
 * compute a value with its errors or to build a LINQ lambda over the given parameter type, so no
 * visitor state carries over between calls.
 */
using System;
using Infragistics.Reports.Expressions;
using System.ComponentModel.Composition;
using Infragistics.Reports.Engine;
using System.Linq.Expressions;

namespace Infragistics.Reports.Expressions
{
    [EngineService(typeof( IExpressionEvaluator ))]
    internal class ExpressionEvaluator : IExpressionEvaluator, IEngineService
    {
        [ImportingConstructor]
        public ExpressionEvaluator( IServiceModelManager serviceModel )
        {
            EvaluationContext = serviceModel.GetService< IRuntimeEvaluationContext, IExpressionEvaluator >();
        }

        #region Members
        public EvaluationResult Evaluate(Expression expression)
        {
            return new EvaluatorVisitor(EvaluationContext).Evaluate(expression);
        }

        public LambdaExpression GenerateLinqExpression(Expression expression, Type parameterType)
        {
            return new EvaluatorVisitor(EvaluationContext).BuilLambda(expression, parameterType);
        }

        public IRuntimeEvaluationContext EvaluationContext { get; private set; }
        #endregion // Members
    }
}
