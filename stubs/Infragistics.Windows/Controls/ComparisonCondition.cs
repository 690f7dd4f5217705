// Stands in for the control library's filter-condition model (core assembly, Infragistics.Windows.Controls): the comparison operators and their flags, the sort status, and ComparisonCondition's operator helpers that the DataPresenter's filter cells use to offer and validate operators.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Infragistics.Windows.Controls
{
	/// <summary>How a value is compared with a filter operand.</summary>
	public enum ComparisonOperator
	{
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Contains,
		DoesNotContain,
		StartsWith,
		DoesNotStartWith,
		EndsWith,
		DoesNotEndWith,
		Match,
		DoesNotMatch,
		Like,
		NotLike,
		Top,
		Bottom,
		TopPercentile,
		BottomPercentile
	}

	/// <summary>
	/// A set of comparison operators. Like and NotLike (the operators that use wildcards) are the bits 0x100000 and 0x200000.
	/// </summary>
	[Flags]
	public enum ComparisonOperatorFlags
	{
		None = 0,
		Equals = 0x1,
		NotEquals = 0x2,
		LessThan = 0x4,
		LessThanOrEqualsTo = 0x8,
		GreaterThan = 0x10,
		GreaterThanOrEqualsTo = 0x20,
		Contains = 0x40,
		DoesNotContain = 0x80,
		StartsWith = 0x100,
		DoesNotStartWith = 0x200,
		EndsWith = 0x400,
		DoesNotEndWith = 0x800,
		Match = 0x1000,
		DoesNotMatch = 0x2000,
		Top = 0x4000,
		Bottom = 0x8000,
		TopPercentile = 0x10000,
		BottomPercentile = 0x20000,
		Like = 0x100000,
		NotLike = 0x200000,

		Relational = Equals | NotEquals | LessThan | LessThanOrEqualsTo | GreaterThan | GreaterThanOrEqualsTo,
		Text = Contains | DoesNotContain | StartsWith | DoesNotStartWith | EndsWith | DoesNotEndWith | Match | DoesNotMatch | Like | NotLike,
		TopBottom = Top | Bottom | TopPercentile | BottomPercentile,
		All = Relational | Text | TopBottom
	}

	/// <summary>Sort state of a field or column.</summary>
	public enum SortStatus
	{
		NotSorted,
		Ascending,
		Descending
	}

	/// <summary>
	/// A condition that a value can be tested against.
	/// </summary>
	public interface ICondition
	{
	}

	/// <summary>
	/// Base of the special filter operands (blanks, today, above average...).
	/// </summary>
	public abstract class SpecialFilterOperandBase
	{
	}

	/// <summary>
	/// A comparison condition's operand, and the helpers that relate operators to data types.
	/// </summary>
	public class ComparisonCondition : ICondition
	{
		private static readonly ComparisonOperator[] _allOperators = (ComparisonOperator[])Enum.GetValues(typeof(ComparisonOperator));

		public object Value { get; set; }

		/// <summary>
		/// Returns the flag of the operator.
		/// </summary>
		public static ComparisonOperatorFlags GetComparisonOperatorFlag(ComparisonOperator comparisonOperator)
		{
			switch (comparisonOperator)
			{
				case ComparisonOperator.Equals: return ComparisonOperatorFlags.Equals;
				case ComparisonOperator.NotEquals: return ComparisonOperatorFlags.NotEquals;
				case ComparisonOperator.LessThan: return ComparisonOperatorFlags.LessThan;
				case ComparisonOperator.LessThanOrEqualTo: return ComparisonOperatorFlags.LessThanOrEqualsTo;
				case ComparisonOperator.GreaterThan: return ComparisonOperatorFlags.GreaterThan;
				case ComparisonOperator.GreaterThanOrEqualTo: return ComparisonOperatorFlags.GreaterThanOrEqualsTo;
				case ComparisonOperator.Contains: return ComparisonOperatorFlags.Contains;
				case ComparisonOperator.DoesNotContain: return ComparisonOperatorFlags.DoesNotContain;
				case ComparisonOperator.StartsWith: return ComparisonOperatorFlags.StartsWith;
				case ComparisonOperator.DoesNotStartWith: return ComparisonOperatorFlags.DoesNotStartWith;
				case ComparisonOperator.EndsWith: return ComparisonOperatorFlags.EndsWith;
				case ComparisonOperator.DoesNotEndWith: return ComparisonOperatorFlags.DoesNotEndWith;
				case ComparisonOperator.Match: return ComparisonOperatorFlags.Match;
				case ComparisonOperator.DoesNotMatch: return ComparisonOperatorFlags.DoesNotMatch;
				case ComparisonOperator.Like: return ComparisonOperatorFlags.Like;
				case ComparisonOperator.NotLike: return ComparisonOperatorFlags.NotLike;
				case ComparisonOperator.Top: return ComparisonOperatorFlags.Top;
				case ComparisonOperator.Bottom: return ComparisonOperatorFlags.Bottom;
				case ComparisonOperator.TopPercentile: return ComparisonOperatorFlags.TopPercentile;
				case ComparisonOperator.BottomPercentile: return ComparisonOperatorFlags.BottomPercentile;
			}

			return ComparisonOperatorFlags.None;
		}

		/// <summary>
		/// Returns the operators in the set, in enum order.
		/// </summary>
		public static ComparisonOperator[] GetComparisonOperators(ComparisonOperatorFlags flags)
		{
			List<ComparisonOperator> list = new List<ComparisonOperator>();

			foreach (ComparisonOperator op in _allOperators)
			{
				if ((GetComparisonOperatorFlag(op) & flags) != 0)
					list.Add(op);
			}

			return list.ToArray();
		}

		/// <summary>
		/// Returns the operators that make sense for values of the type, and sets defaultOperator to the one to start with
		/// (StartsWith for text, Equals otherwise).
		/// </summary>
		public static ComparisonOperatorFlags GetCompatibleComparisonOperators(Type type, ref ComparisonOperator defaultOperator)
		{
			Type underlying = type != null ? (Nullable.GetUnderlyingType(type) ?? type) : null;

			if (underlying == null || underlying == typeof(object))
			{
				defaultOperator = ComparisonOperator.Equals;
				return ComparisonOperatorFlags.All;
			}

			if (underlying == typeof(string))
			{
				defaultOperator = ComparisonOperator.StartsWith;
				return ComparisonOperatorFlags.Relational | ComparisonOperatorFlags.Text;
			}

			defaultOperator = ComparisonOperator.Equals;

			if (underlying == typeof(bool))
				return ComparisonOperatorFlags.Equals | ComparisonOperatorFlags.NotEquals;

			if (Utilities.IsNumericType(underlying))
				return ComparisonOperatorFlags.Relational | ComparisonOperatorFlags.TopBottom;

			if (underlying == typeof(DateTime) || typeof(IComparable).IsAssignableFrom(underlying))
				return ComparisonOperatorFlags.Relational;

			return ComparisonOperatorFlags.Equals | ComparisonOperatorFlags.NotEquals;
		}

		/// <summary>
		/// Returns the first operator of the set that suits the type, preferring the type's default operator; Equals when none does.
		/// </summary>
		public static ComparisonOperator GetCompatibleComparisonOperator(Type type, ComparisonOperatorFlags flags)
		{
			ComparisonOperator defaultOperator = ComparisonOperator.Equals;
			ComparisonOperatorFlags compatible = GetCompatibleComparisonOperators(type, ref defaultOperator);

			if ((GetComparisonOperatorFlag(defaultOperator) & flags) != 0)
				return defaultOperator;

			ComparisonOperator[] candidates = GetComparisonOperators(flags & compatible);
			if (candidates.Length > 0)
				return candidates[0];

			candidates = GetComparisonOperators(flags);
			return candidates.Length > 0 ? candidates[0] : ComparisonOperator.Equals;
		}

		/// <summary>
		/// True for the operators that order values (less than, greater than and their "or equal" forms).
		/// </summary>
		public static bool IsQuantitativeComparison(ComparisonOperator comparisonOperator)
		{
			switch (comparisonOperator)
			{
				case ComparisonOperator.LessThan:
				case ComparisonOperator.LessThanOrEqualTo:
				case ComparisonOperator.GreaterThan:
				case ComparisonOperator.GreaterThanOrEqualTo:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Checks the operand for the operator: Match/DoesNotMatch need a valid regular expression, the top/bottom operators a positive number.
		/// On failure error holds the reason.
		/// </summary>
		public static bool IsCompareValueValid(ComparisonOperator comparisonOperator, object value, CultureInfo culture, string format, ref Exception error)
		{
			switch (comparisonOperator)
			{
				case ComparisonOperator.Match:
				case ComparisonOperator.DoesNotMatch:
					{
						string pattern = value as string;
						if (pattern == null)
							return true;

						try
						{
							new Regex(pattern);
							return true;
						}
						catch (ArgumentException e)
						{
							error = e;
							return false;
						}
					}
				case ComparisonOperator.Top:
				case ComparisonOperator.Bottom:
				case ComparisonOperator.TopPercentile:
				case ComparisonOperator.BottomPercentile:
					{
						double number;
						string text = value as string;
						bool parsed = text != null
							? double.TryParse(text, NumberStyles.Any, culture ?? CultureInfo.CurrentCulture, out number)
							: TryToDouble(value, out number);

						if (!parsed || number <= 0)
						{
							error = new ArgumentException(string.Format(CultureInfo.CurrentCulture, "'{0}' is not a positive number.", value));
							return false;
						}

						return true;
					}
			}

			return true;
		}

		private static bool TryToDouble(object value, out double number)
		{
			number = 0;

			if (value == null || !Utilities.IsNumericType(value.GetType()))
				return false;

			number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			return true;
		}
	}
}
