/*
 * Provides the numeric converters, cached reflection handles and member-lookup helpers that
 * expression evaluation relies on. Each converter maps an arbitrary object to one numeric type,
 * returning zero instead of throwing for null or for a runtime type that CanConvertTo rejects. The
 * MethodInfo fields are resolved by name once, during static initialization of EvaluatorHelper, so
 * callers reuse them without repeated reflection. GetPropertyValue resolves a member name on an
 * object case-insensitively, trying a property first and then a field, and throws if neither
 * exists.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Linq.Expressions;
using Infragistics.Reports;

namespace Infragistics.Reports.Expressions
{
	internal partial class EvaluatorHelper
	{
        #region Methods

        #region Conversions
        /// <summary>
        /// Null, or a value whose runtime type CanConvertTo rejects for decimal, yields 0;
        /// otherwise Convert.ToDecimal runs with the invariant culture, so the result does not
        /// depend on the current thread's culture.
        /// </summary>
        internal static readonly Func<object, decimal> DecimalConverter = x => 
                                                        (x == null || !CanConvertTo( x.GetType(), typeof(decimal) ))
                                                        ? (decimal)0 : Convert.ToDecimal( x, CultureInfo.InvariantCulture );

        /// <summary>
        /// Same pattern as DecimalConverter, targeting double: null or a type rejected by
        /// CanConvertTo becomes 0.0.
        /// </summary>
        internal static readonly Func<object, double> DoubleConverter = x => 
                                                        (x == null || !CanConvertTo( x.GetType(), typeof(double)) )
                                                        ? (double)0 : Convert.ToDouble( x, CultureInfo.InvariantCulture );

        /// <summary>
        /// Same pattern, targeting long; the check uses the runtime type of the value, not its
        /// declared type.
        /// </summary>
        internal static readonly Func<object, long> LongConverter = x =>
                                                         (x == null || !CanConvertTo(x.GetType(), typeof(long)))
                                                         ? (long)0 : Convert.ToInt64(x, CultureInfo.InvariantCulture);

        /// <summary>
        /// Same pattern, targeting ulong; zero is also the fallback for rejected input.
        /// </summary>
        internal static readonly Func<object, ulong> ULongConverter = x =>
                                                         (x == null || !CanConvertTo(x.GetType(), typeof(ulong)))
                                                         ? (ulong)0 : Convert.ToUInt64(x, CultureInfo.InvariantCulture);

        #endregion Conversions

        /// <summary>
        /// Lookups search only non-public static members of EvaluatorHelper. If no method has the
        /// given name, the field stays null. If several overloads share the name, GetMethod throws
        /// AmbiguousMatchException during type initialization.
        /// </summary>
        internal static readonly MethodInfo AggregatorMethod = typeof( EvaluatorHelper ).GetMethod( "Aggregator", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo AccessorMethod = typeof( EvaluatorHelper ).GetMethod( "Accessor", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo CallerMethod = typeof(EvaluatorHelper).GetMethod("Caller", BindingFlags.NonPublic | BindingFlags.Static);
        internal static readonly MethodInfo EvaluatorMethod = typeof( EvaluatorHelper ).GetMethod( "Eval", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo NotMethod = typeof( EvaluatorHelper ).GetMethod( "Not", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo NegateMethod = typeof( EvaluatorHelper ).GetMethod( "Negate", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo AddMethod = typeof( EvaluatorHelper ).GetMethod( "Add", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo SubtractMethod = typeof( EvaluatorHelper ).GetMethod( "Subtract", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo MultiplyMethod = typeof( EvaluatorHelper ).GetMethod( "Multiply", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo DivideMethod = typeof( EvaluatorHelper ).GetMethod( "Divide", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo IntegralDivideMethod = typeof( EvaluatorHelper ).GetMethod( "IntegralDivide", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo ModuloMethod = typeof( EvaluatorHelper ).GetMethod( "Modulo", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo LikeMethod = typeof(EvaluatorHelper).GetMethod("Like", BindingFlags.NonPublic | BindingFlags.Static);
        internal static readonly MethodInfo EqualMethod = typeof( EvaluatorHelper ).GetMethod( "Equal", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo NotEqualMethod = typeof( EvaluatorHelper ).GetMethod( "NotEqual", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo GreaterThanOrEqualMethod = typeof( EvaluatorHelper ).GetMethod( "GreaterThanOrEqual", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo LessThanOrEqualMethod = typeof( EvaluatorHelper ).GetMethod( "LessThanOrEqual", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo GreaterThanMethod = typeof( EvaluatorHelper ).GetMethod( "GreaterThan", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo LessThanMethod = typeof( EvaluatorHelper ).GetMethod( "LessThan", BindingFlags.NonPublic | BindingFlags.Static );
		internal static readonly MethodInfo LazyAndMethod = typeof( EvaluatorHelper ).GetMethod( "LazyAnd", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo AndMethod = typeof( EvaluatorHelper ).GetMethod( "And", BindingFlags.NonPublic | BindingFlags.Static );
		internal static readonly MethodInfo LazyOrMethod = typeof( EvaluatorHelper ).GetMethod( "LazyOr", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo OrMethod = typeof( EvaluatorHelper ).GetMethod( "Or", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo XorMethod = typeof( EvaluatorHelper ).GetMethod( "Xor", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo LeftShiftMethod = typeof( EvaluatorHelper ).GetMethod( "LeftShift", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo RightShiftMethod = typeof( EvaluatorHelper ).GetMethod( "RightShift", BindingFlags.NonPublic | BindingFlags.Static );
        internal static readonly MethodInfo IsMethod = typeof( EvaluatorHelper ).GetMethod( "Is", BindingFlags.NonPublic | BindingFlags.Static );

        /// <summary>
        /// One row per class, in the fixed order Type, Math, DateTime, string, CultureResolver.
        /// Each row holds every public static method of that class, overloads included, in whatever
        /// order reflection returns them.
        /// </summary>
        internal static readonly MethodInfo[][] StaticMethodsByClass = new MethodInfo[][]
        {
            typeof(Type).GetMethods( BindingFlags.Public | BindingFlags.Static ),
            typeof(Math).GetMethods( BindingFlags.Public | BindingFlags.Static ),
            typeof(DateTime).GetMethods( BindingFlags.Public | BindingFlags.Static ),
            typeof(string).GetMethods( BindingFlags.Public | BindingFlags.Static ),
            typeof(CultureResolver).GetMethods(BindingFlags.Public | BindingFlags.Static)
        };

        /// <summary>
        /// True only when both operands implement IComparable and have exactly the same runtime
        /// type. For example, int 1 and long 1 give false, and a null on either side fails the
        /// IComparable test.
        /// </summary>
        private static bool AreComparables( dynamic leftOp, dynamic rightOp )
        {
            return leftOp is IComparable && rightOp is IComparable 
                && leftOp.GetType() == rightOp.GetType();
        }

        /// <summary>
        /// Rounds toward zero. For example, -2.7 goes through Ceiling to -2, and 2.7 goes through
        /// Floor to 2.
        /// </summary>
        private static double Truncate( double value )
        {
            if ( value < 0 )
                return Math.Ceiling( value );
            else
                return Math.Floor( value );
        }

		/// <summary>
		/// Returns null for a null object. Otherwise it matches the name ignoring case across
		/// public and non-public, instance and static properties. Two properties whose names differ
		/// only in case make GetProperty throw AmbiguousMatchException.
		/// </summary>
		private static PropertyInfo GetPropertyInfo( object obj, string propertyName )
		{
            if (obj == null)
                return null;

			return obj.GetType().GetProperty( propertyName, 
					BindingFlags.IgnoreCase | BindingFlags.Public | 
					BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static );
		}

        /// <summary>
        /// Field counterpart of GetPropertyInfo, with the same null handling and binding flags; the
        /// parameter is a field name despite its label.
        /// </summary>
        private static FieldInfo GetFieldInfo(object obj, string propertyName)
        {
            if (obj == null)
                return null;

            return obj.GetType().GetField(propertyName,
                    BindingFlags.IgnoreCase | BindingFlags.Public |
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static);
        }

		/// <summary>
		/// A property takes precedence over a field with the same name. GetValue is called with no
		/// index arguments, and for a static member the instance argument is ignored.
		/// </summary>
		private static object GetPropertyValue( object obj, string propertyName )
		{
			PropertyInfo pi = GetPropertyInfo( obj, propertyName );
			
            if ( pi != null )
				return pi.GetValue( obj, null );

            // Reached only when no property matched, including when obj is null.
            FieldInfo fi = GetFieldInfo( obj, propertyName );

            if (fi != null)
                return fi.GetValue( obj );

            // Both lookups failed, for example because obj was null. The message is formatted with
            // the invariant culture.
            throw new InvalidOperationException( string.Format( CultureInfo.InvariantCulture, "Unknown property: {0}", propertyName ) );
		}
        #endregion //Methods
    }
}
