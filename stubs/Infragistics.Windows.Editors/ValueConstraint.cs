// Stands in for the control library's ValueConstraint (editors assembly): the rules an editor's value must meet; the DataPresenter's filter cells call Validate to check that an entered filter value converts to the field's type.
using System;
using System.Globalization;
using System.Windows;

namespace Infragistics.Windows.Editors
{
	/// <summary>
	/// Rules a value must meet.
	/// </summary>
	public class ValueConstraint : DependencyObject
	{
		/// <summary>
		/// Checks that value converts to targetType (text is parsed with the culture, and with the format for dates).
		/// Null and DBNull pass. On failure errorMessage tells why.
		/// </summary>
		public bool Validate(object value, Type targetType, ValueConstraintFlags flags, CultureInfo culture, string format, ref string errorMessage)
		{
			if (value == null || value is DBNull || targetType == null)
				return true;

			Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;

			if (type.IsInstanceOfType(value))
				return true;

			if (culture == null)
				culture = CultureInfo.CurrentCulture;

			try
			{
				string text = value as string;

				if (text != null && type == typeof(DateTime) && !string.IsNullOrEmpty(format))
				{
					DateTime dt;
					if (DateTime.TryParseExact(text, format, culture, DateTimeStyles.None, out dt))
						return true;
				}

				if (text != null && type.IsEnum)
				{
					Enum.Parse(type, text, true);
					return true;
				}

				System.Convert.ChangeType(value, type, culture);
				return true;
			}
			catch (Exception e)
			{
				if (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
				{
					errorMessage = string.Format(culture, "'{0}' is not a valid {1} value.", value, type.Name);
					return false;
				}

				throw;
			}
		}
	}

	/// <summary>
	/// Which of a constraint's rules Validate applies.
	/// </summary>
	[Flags]
	public enum ValueConstraintFlags
	{
		None = 0,
		ValueType = 1,
		All = ValueType
	}
}
