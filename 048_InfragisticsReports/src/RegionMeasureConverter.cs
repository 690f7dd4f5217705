using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Reports
{
	/// <summary>
	/// Converts a single margin side, a Measure, to and from text in the default paper unit.
	/// </summary>
	internal class RegionMeasureConverter : ExpandableObjectGeneralConverter
	{
		#region ConvertTo

		/// <summary>
		/// Converts a given value object to the specified type.
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> that provides requisite information regarding the proposed conversion.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use when converting the object's <see langword="value">value</see> parameter for display purposes. See the <b>Remarks</b> section for additional information.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The type to which the instance of <i>value</i> should convert.</param>
		/// <returns>An instance of the <i>destinationType</i> obtained by converting the <i>value</i> instance.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Null or a non-Measure value yields null, whatever the destination type.
			if (value == null || !(value is Measure))
				return null;

			Measure measure = (Measure)value;
			if (destinationType == typeof(string))
			{
				var unit = MeasureHelper.DefaultUnit(MetricCategory.PaperSizeMetric);

				// The number is formatted with the invariant culture, so the decimal separator is
				// always a dot. For example, 25.4 with the default unit gives "25.4" followed by a
				// space and the unit's string value.
				return measure.ConvertTo(unit).Value.ToString(@"0.##", CultureInfo.InvariantCulture) + @" " + unit.GetStringValue();
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Determines if an object can be converted to the specified type.
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> that provides requisite information regarding the proposed conversion.</param>
		/// <param name="destinationType">The type to which the instance of <i>value</i> should convert.</param>
		/// <returns>True if the object can be converted; otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		#endregion // ConvertTo

		#region ConvertFrom

		/// <summary>
		/// Converts from a string to an instance of the target type.
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> that provides requisite information regarding the proposed conversion.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use when converting the object's <see langword="value">value</see> parameter for display purposes. See the <b>Remarks</b> section for additional information.</param>
		/// <param name="value">The object to convert.</param>
		/// <returns>An object instance of the target type.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// With no current value, a default Measure is used as the fallback for parsing.
			Measure current = new Measure();

			DataContract.NotNull(context, "context");

			// find the current value
			object valueRaw = context.PropertyDescriptor.GetValue(context.Instance);
			// A property value that is non-null but not a Measure would make this cast throw.
			if (valueRaw != null)
			{
				current = (Measure)valueRaw;
			}

			var str = value as string;
			if (str != null)
			{
				var unit = MeasureHelper.DefaultUnit(MetricCategory.PaperSizeMetric);

				// The current value is converted to the default unit before it is passed to the
				// parser as the fallback. The parsed result is then converted to the default unit
				// too, so the stored value is always in that unit whatever unit was typed.
				return ((Measure)MeasureConverter.ConvertFromStringToMeasure(str, current.ConvertTo(unit))).ConvertTo(unit);
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Determines if an object can be converted from the specified type.
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> that provides requisite information regarding the proposed conversion.</param>
		/// <param name="sourceType">The type of the source that is being evaluated for conversion.</param>
		/// <returns>True if the object's type is supported; otherwise false</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		#endregion // ConvertFrom
	}
}
