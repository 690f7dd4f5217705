/*
 * Static helpers behind expression evaluation: a null-tolerant Xor, a type test, a three-way
 * comparison, defaults for null values and the aggregate functions. AuxAggregator gets its values
 * from DataToAggregate, which runs the selector over the context's current data and sets each item
 * as the context's current item first, so aggregation changes the shared context. Sum and Average
 * choose decimal, double or long arithmetic from the kinds of values present. The remaining
 * methods test whether argument values fit reflected method parameters, either by convertibility
 * or by exact runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Infragistics.Reports.Expressions
{
    internal partial class EvaluatorHelper
    {
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected static object Xor(object left, object right)
        {
            // The operands are dynamic, so || and && bind at runtime; operands for which the
            // binder finds no boolean operators raise RuntimeBinderException, which is reported as
            // incompatible operands.
            try
            {
                // in operator and the Xor we need to assume that null is false
                dynamic l = left ?? false;
                // With null read as false, null xor true gives true and null xor null gives false.
                dynamic r = right ?? false;

                // we need to return the same value of VBA in the case of (null xor false), Evaluator is returning null while VBA it is returning False
                // for Xor, returns true if left or right are true (not both). This is not directly available in dynamic context IIRC, so doing a little boolean calculation here
                return (l || r) && !(l && r);
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Is(object left, object right)
        {
            // Any right operand that is not a Type, including null, yields false rather than
            // throwing; a null left operand also yields false.
            var rightOperand = right as Type;
            return rightOperand != null && rightOperand.IsInstanceOfType(left);
        }

        /// <summary>
        /// Returns only -1, 0 or 1, and only one operand needs to be IComparable; it throws when
        /// neither is.
        /// </summary>
        protected static int Compare(object o1, object o2)
        {
            var v1 = o1 as IComparable;
            var v2 = o2 as IComparable;

            if (v1 == null && v2 == null)
            {
                throw new InvalidOperationException(SR
                    .ExpressionsOperandsCannotBeCompared);
            }

            // When only o2 is comparable, the comparison is made from its side against null and
            // negated, so the sign still reads as o1 relative to o2.
            var temp = v1 != null ? v1.CompareTo(v2) : -v2.CompareTo(v1);

            return Math.Sign(temp);
        }

        /// <summary>
        /// Null becomes the default for t: false for bool, an empty string for string, a default
        /// instance for other value types (0 for int), and null otherwise. Non-null values pass
        /// through unchanged.
        /// </summary>
        protected static object NullChecker(object o, Type t)
        {
            object v = o;
            if (o == null)
            {
                if (t == typeof(bool))
                    v = false;
                else if (t == typeof(string))
                    v = string.Empty;
                else if (t.IsValueType)
                    return Activator.CreateInstance(t);
                else
                    return null;
            }

            return v;
        }

        /// <summary>
        /// Materialises the data once; if any element is an IGrouping, every element is expanded as
        /// a group into one flat sequence of rows.
        /// </summary>
        private static IEnumerable<object> Flat(IEnumerable data)
        {
            var list = data.Cast<object>().ToList();
            return list.OfType<IGrouping<object, object>>().Any()
                ? list.SelectMany((Func<object, IEnumerable<object>>) (group => group as IEnumerable<object>))
                : list;
        }

        /// <summary>
        /// C# has no implicit conversion between decimal and float or double, so the non-decimal
        /// side is converted first; for example 1.5m and 2.0 become 1.5m and 2m.
        /// </summary>
        private static void FixDecimals(ref object left, ref object right)
        {
            if (left is decimal && RequiresDecimalConversion((dynamic) right))
            {
                right = new decimal((dynamic) right);
            }
            else if (right is decimal && RequiresDecimalConversion((dynamic) left))
            {
                left = new decimal((dynamic) left);
            }
        }

        private static bool RequiresDecimalConversion(object value)
        {
            return value is float || value is double;
        }

        /// <summary>
        /// fn must match the upper-case names exactly, and unknown names return null. ANY, ALL and
        /// COUNTIF count only values that are boolean true, so ALL over no items is true and ANY is
        /// false.
        /// </summary>
        private static object AuxAggregator(IRuntimeEvaluationContext accesor, string fn,
            Func<IRuntimeEvaluationContext, object> selector)
        {
            var items = DataToAggregate(accesor, fn, selector);
            switch (fn)
            {
                case "FIRST":
                    return items.FirstOrDefault();
                case "LAST":
                    return items.LastOrDefault();
                case "MIN":
                    return items.Min();
                case "MAX":
                    return items.Max();
                case "ANY":
                    return items.Any(i => i is bool && (bool) i);
                case "ALL":
                    return items.All(i => i is bool && (bool) i);
                case "COUNT":
                    return LongConverter(items.LongCount());
                case "COUNTIF":
                    return LongConverter(items.LongCount(i => i is bool && (bool) i));
                case "COUNTDISTINCT":
                    return LongConverter(items.Distinct().LongCount());
                case "SUM":
                    return Sum(items);
                case "AVERAGE":
                    return Average(items);
            }

            return null;
        }

        private static object[] DataToAggregate(IRuntimeEvaluationContext accesor, string fn,
            Func<IRuntimeEvaluationContext, object> selector)
        {
            // COUNT counts the raw elements, so each group counts once; other functions flatten
            // groups first. With two groups of three rows, COUNT gives 2 while SUM adds six
            // values.
            var data = fn == "COUNT" ? accesor.CurrentData.Cast<object>().ToArray() : Flat(accesor.CurrentData);

            if (selector == null)
                return data.ToArray();

            // The selector reads from the context, so each item must be made current before it is
            // called. ToArray runs this immediately, and the context is left on the last item.
            return data.Select((item =>
            {
                accesor.SetCurrentItem(item);
                return selector(accesor);
            })).ToArray();
        }

        /// <summary>
        /// Decimal takes precedence over double or float, which takes precedence over long. One
        /// decimal among ints sums as decimal, a double without decimals gives a double, and an
        /// empty array gives 0 as a long.
        /// </summary>
        private static object Sum(object[] items)
        {
            var kind = items as object[];
            if (kind.OfType<decimal>().Any())
                return kind.Sum(DecimalConverter);

            if (kind.OfType<double>().Any() || kind.OfType<float>().Any())
                return kind.Sum(DoubleConverter);

            return kind.Sum(LongConverter);
        }

        /// <summary>
        /// Decimal when any decimal is present, double otherwise; LINQ's Average throws
        /// InvalidOperationException on an empty array.
        /// </summary>
        private static object Average(object[] items)
        {
            var kind = items as object[];
            if (kind.OfType<decimal>().Any())
                return kind.Average(DecimalConverter);

            return kind.Average(DoubleConverter);
        }

        /// <summary>
        /// Nullable types are unwrapped first, so int? and int match. Any two numeric types from
        /// IsScalar count as convertible regardless of range, for example double to byte. Failing
        /// that, inheritance or assignability in either direction decides.
        /// </summary>
        private static bool CanConvertTo(Type fromType, Type toType)
        {
            fromType = fromType.IsGenericType && fromType.GetGenericTypeDefinition() == typeof(Nullable<>)
                ? fromType.GetGenericArguments().FirstOrDefault()
                : fromType;
            toType = toType.IsGenericType && toType.GetGenericTypeDefinition() == typeof(Nullable<>)
                ? toType.GetGenericArguments().FirstOrDefault()
                : toType;

            if (fromType == null || toType == null) return false;

            if (fromType == toType) return true;

            if (fromType == typeof(bool) && toType == typeof(bool)) return true;

            if (fromType == typeof(string) && toType == typeof(string)) return true;

            if (IsScalar(fromType) && IsScalar(toType)) return true;

            if (fromType.IsSubclassOf(toType) || toType.IsSubclassOf(fromType)) return true;

            return fromType.IsAssignableFrom(toType) || toType.IsAssignableFrom(fromType);
        }

        /// <summary>
        /// Compares full type names against eleven numeric types; char and bool are not included.
        /// </summary>
        private static bool IsScalar(Type type)
        {
            var scalarTypesNames = new[]
            {
                typeof(sbyte).FullName, typeof(short).FullName, typeof(int).FullName, typeof(long).FullName,
                typeof(byte).FullName, typeof(ushort).FullName, typeof(uint).FullName, typeof(ulong).FullName,
                typeof(float).FullName, typeof(double).FullName, typeof(decimal).FullName
            };

            return scalarTypesNames.Contains(type.FullName);
        }

        private static bool SameName(MethodInfo methodInfo, string methodName)
        {
            return methodInfo.Name.Equals(methodName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The lengths must match, and each value is checked against the parameter at the same
        /// position, found by Array.IndexOf. A null value fits any parameter.
        /// </summary>
        private static bool CompatibleParameterTypes(ParameterInfo[] parameterInfos, object[] parameterValues)
        {
            return parameterInfos.Length == parameterValues.Length &&
                   parameterInfos.All(parameterInfo =>
                       CanConvertTo(parameterValues[Array.IndexOf(parameterInfos, parameterInfo, 0)],
                           parameterInfo.ParameterType));
        }

        private static bool CanConvertTo(object value, Type type)
        {
            return value == null || CanConvertTo(value.GetType(), type);
        }

        /// <summary>
        /// Stricter than CompatibleParameterTypes: the runtime type must equal the parameter type
        /// exactly, so an int value does not fit a long parameter. Null still matches.
        /// </summary>
        private static bool AllParametersWithSameType(ParameterInfo[] parameterInfos, object[] parameterValues)
        {
            return parameterInfos.Length == parameterValues.Length &&
                   parameterInfos.All(parameterInfo =>
                       SameType(parameterValues[Array.IndexOf(parameterInfos, parameterInfo, 0)], parameterInfo.ParameterType));
        }

        /// <summary>
        /// Counts the positions whose value matches the parameter type exactly. Lengths are not
        /// checked here, so there must be at least as many values as parameters.
        /// </summary>
        private static int ParametersWithSameType(ParameterInfo[] parameterInfos, object[] parameterValues)
        {
            return parameterInfos.Count(parameterInfo =>
                SameType(parameterValues[Array.IndexOf(parameterInfos, parameterInfo, 0)],
                    parameterInfo.ParameterType));
        }

        private static int ParametersWithObjectType(IEnumerable<ParameterInfo> parameterInfos)
        {
            return parameterInfos.Count(parameterInfo => parameterInfo.ParameterType == typeof(object));
        }

        private static bool SameType(object value, Type type)
        {
            return value == null || value.GetType() == type;
        }

        /// <summary>
        /// True when any value is decimal, float or double.
        /// </summary>
        private static bool AnyDecimal(params object[] values)
        {
            return values.Any(value => value is decimal || value is float || value is double);
        }
    }
}
