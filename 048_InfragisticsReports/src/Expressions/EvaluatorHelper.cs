/*
 * Supplies the late-bound operations that evaluated report expressions call at run time. These
 * cover aggregation over a data context with per-expression caching, and property lookup on
 * evaluation contexts, data contexts, variable dictionaries or plain objects. They also cover
 * reflective calls to instance and static methods, and the unary and binary operators. Aggregator
 * opens a data context before calling AuxAggregator and always closes it afterwards. Caller and
 * Eval pick an overload with the same two-pass search. The operators treat null as zero, or as
 * false in Not, and turn binder failures into InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// Class with helper methods used by the evaluator to do late binding
    /// and to invoke static methods.
    /// </summary>
    internal partial class EvaluatorHelper
    {
        #region Helper methods

        /// <summary>
        /// Returns the cached result for this expression node if there is one. Otherwise it
        /// computes the aggregate inside a freshly opened data context and caches the result.
        /// </summary>
        protected static object Aggregator(IRuntimeEvaluationContext accesor, FunctionCallExpression e,
            params Func<IRuntimeEvaluationContext, object>[] selectors)
        {
            object result;
            if (!accesor.TryGetCachedValue(e, out result))
            {
                // With COUNT, exactly one selector means that selector supplies the rows. With any
                // other function, exactly two are needed for that. For example, SUM with two
                // selectors takes its rows from the last selector and its values from the first.
                // SUM with one selector takes its values from that selector and its rows from
                // CurrentData.
                var isCountOnly = (e.FunctionName.Value.ToUpperInvariant() == "COUNT") ? (selectors.Length == 1) : (selectors.Length == 2);
                // COUNT never gets a value selector, so AuxAggregator receives null for it.
                var selector = selectors.Any() && (e.FunctionName.Value.ToUpperInvariant() != "COUNT") ? selectors.First() : null;
                // The last selector is evaluated against the outer context before the new one
                // opens. A result that is not IEnumerable becomes null through the as cast.
                accesor.OpenDataContext(null, isCountOnly ? selectors.Last()(accesor) as IEnumerable : accesor.CurrentData);
                try
                {
                    result = AuxAggregator(accesor, e.FunctionName.Value.ToUpperInvariant(), selector);
                    // The result is cached only after AuxAggregator succeeds, so a failed
                    // aggregation leaves no entry and is retried on the next evaluation.
                    accesor.AddCachedValue(e, result);
                }
                finally
                {
                    // The context is closed even when aggregation throws, which keeps every
                    // OpenDataContext paired with a CloseDataContext.
                    accesor.CloseDataContext();
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a member name against the first matching kind of target, tried in this order.
        /// Only an IRuntimeEvaluationContext receives onParent; an IDataContext is always queried
        /// with false.
        /// </summary>
        protected static object Accessor(object target, string propertyName, bool onParent, bool scaleUp)
        {
            if (target == null)
                return null;

            var runtimeEvaluationContext = target as IRuntimeEvaluationContext;
            if (runtimeEvaluationContext != null)
            {
                return runtimeEvaluationContext.GetValue(propertyName, onParent, scaleUp);
            }
            var dataContext = target as IDataContext;
            if (dataContext != null)
            {
                return dataContext.GetValue(propertyName, false, scaleUp);
            }
            var dictionary = target as IDictionary<string, Variable>;
            if (dictionary != null)
            {
                // A name missing from a variable dictionary yields null rather than throwing.
                if (!dictionary.ContainsKey(propertyName))
                    return null;
                else
                    return dictionary[propertyName].Value();
            }
            // When a collection has no property with this name, the name is read from its first
            // element instead. This lets a field be read directly from a set of rows.
            var enumerableTarget = target as IEnumerable;
            if (enumerableTarget != null &&
                GetPropertyInfo(target, propertyName) == null)
            {
                target = enumerableTarget.Cast<object>().FirstOrDefault();
            }
            return GetPropertyValue(target, propertyName);
        }

        /// <summary>
        /// Calls a public instance method by name. The first pass wants parameter types that match
        /// exactly. The second accepts compatible types, preferring the most exact matches and then
        /// the fewest object-typed parameters.
        /// </summary>
        protected static object Caller(object target, string methodName, params object[] parameterValues)
        {
            if (target == null)
                return null;

            var methods = target.GetType().GetMethods().Where(
                methodInfo => SameName(methodInfo, methodName) &&
                              AllParametersWithSameType(methodInfo.GetParameters(), parameterValues))
                              .ToArray();

            if (!methods.Any())
            {
                methods = target.GetType().GetMethods()
                    .Where(methodInfo => (SameName(methodInfo, methodName)) &&
                                         (CompatibleParameterTypes(methodInfo.GetParameters(), parameterValues)))
                                         .OrderByDescending(methodInfo => ParametersWithSameType(methodInfo.GetParameters(), parameterValues))
                                         .ThenBy(methodInfo => ParametersWithObjectType(methodInfo.GetParameters()))
                                         .ToArray();
            }

            if (methods.Any())
            {
                var methodInfo = methods.First();
                var parameters = methodInfo.GetParameters().ToList();

                // Each argument is converted to its parameter type with invariant culture. Null
                // arguments are passed through as null without conversion.
                return methodInfo.Invoke(target, parameters
                        .Select(p => parameterValues[parameters.IndexOf(p)] != null ?
                            Convert.ChangeType(parameterValues[parameters.IndexOf(p)], p.ParameterType, CultureInfo.InvariantCulture) : null).ToArray());
            }

            // When no overload fits, an InvalidMethod marker is returned instead of an exception
            // being thrown.
            return new InvalidMethod() {MethodName = methodName};
        }

        /// <summary>
        /// Evaluates a static function call. It uses the same two-pass overload search as Caller,
        /// but over StaticMethodsByClass, after handling a few names directly.
        /// </summary>
        protected static object Eval(string methodName, params object[] parameterValues)
        {
            if (methodName.Equals("IsNull", StringComparison.OrdinalIgnoreCase))
            {
                return parameterValues[0] == null;
            }
            else if (methodName.Equals("If", StringComparison.OrdinalIgnoreCase))
            {
                // Both branches have already been evaluated by the time If runs; this only chooses
                // between them. For example, If("true", 1, 2) gives 1.
                return Convert.ToBoolean(parameterValues[0], CultureInfo.InvariantCulture) ? parameterValues[1] : parameterValues[2];
            }
            else if (methodName.Equals("Remainder", StringComparison.OrdinalIgnoreCase))
                methodName = "IEEERemainder";
            // The name Remainder was rewritten above, so it reaches the method named
            // IEEERemainder.
            var methods = StaticMethodsByClass.SelectMany(classMethods => classMethods.Where(
                methodInfo => SameName(methodInfo, methodName) &&
                              AllParametersWithSameType(methodInfo.GetParameters(), parameterValues)))
                              .ToArray();

            if (!methods.Any())
            {
                methods = StaticMethodsByClass.SelectMany(classMethods => classMethods
                    .Where(methodInfo => (SameName(methodInfo, methodName)) &&
                                         (CompatibleParameterTypes(methodInfo.GetParameters(), parameterValues))))
                                         .OrderByDescending(methodInfo => ParametersWithSameType(methodInfo.GetParameters(), parameterValues))
                                         .ThenBy(methodInfo => ParametersWithObjectType(methodInfo.GetParameters()))
                                         .ToArray();
            }

            if (methods.Any())
            {
                var methodInfo = methods.First();
                var parameters = methodInfo.GetParameters().ToList();

                return methodInfo.Invoke(null, parameters
                    .Select(p => parameterValues[parameters.IndexOf(p)] != null ?
                        Convert.ChangeType(parameterValues[parameters.IndexOf(p)], p.ParameterType, CultureInfo.InvariantCulture) : null).ToArray());
            }

            return new InvalidMethod() { MethodName = methodName };
        }

        protected static object Not(object value)
        {
            try
            {
                // Null counts as false, so Not(null) returns true.
                var left = value != null ? value : false;
                return !(dynamic)left;
            }
            catch (RuntimeBinderException)
            {
                // Binder failures, such as negating a string, are reported as incompatible
                // operands.
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Negate(object value)
        {
            try
            {
                var left = value;
                return -(dynamic)left;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Add(object left, object right, CultureInfo culture)
        {
            // If either side is a string or char, the operands are concatenated, with null as
            // empty. For example, Add("a", null) gives "a" and Add(1, 'x') gives "1x".
            if (left is string || right is string || left is char || right is char)
            {
                return Convert.ToString(left != null ? left : string.Empty, culture) +
                         Convert.ToString(right != null ? right : string.Empty, culture);
            }
            try
            {
                // Null operands count as zero, so Add(null, 5) gives 5. Both values then pass
                // through FixDecimals before the dynamic addition.
                var l = left != null ? left : 0;
                var r = right != null ? right : 0;
                FixDecimals(ref l, ref r);
                return (dynamic)l + (dynamic)r;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Subtract(object left, object right)
        {
            try
            {
                // Nulls become zero here too, so Subtract(null, 3) gives -3.
                var l = left != null ? left : 0;
                var r = right != null ? right : 0;
                FixDecimals(ref l, ref r);
                return (dynamic)l - (dynamic)r;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Multiply(object left, object right)
        {
            try
            {
                // Nulls become zero, so a null factor makes the product zero. For example,
                // Multiply(null, 3) gives 0.
                var l = left != null ? left : 0;
                var r = right != null ? right : 0;
                FixDecimals(ref l, ref r);
                return (dynamic)l * (dynamic)r;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        #endregion
    }
}
