using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Reports
{
	/// <summary>
	/// Converts a Margin to and from a single line of text such as "10 mm, 20 mm, 10 mm, 20 mm
	/// (mirrored)". The order is left, top, right, bottom, and the mirrored suffix is optional.
	/// </summary>
	internal class MarginConverter : ExpandableObjectGeneralConverter
	{
		/// <summary>
		/// ConvertTo writes this suffix after a space, and ConvertFrom strips it back off the end
		/// before parsing the four sides.
		/// </summary>
		private const string MirroredString = @"(mirrored)";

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
			// Any value that is not a Margin yields null for every destination type, including
			// string.
			Margin e = value as Margin;
			if (e == null)
				return null;

			// Each side is written in the default paper unit with at most two decimals. For
			// example, 12.345 becomes "12.35" and 10.0 becomes "10".
			if (destinationType == typeof(string))
			{
				// favor mm
				var unit = MeasureHelper.DefaultUnit(MetricCategory.PaperSizeMetric);

				// store the mirrored flag as part of the string
				string s = string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}, {3}{4}",
					e.Left.ConvertTo(unit).Value.ToString("0.##", CultureInfo.InvariantCulture) + " " + unit.GetStringValue(),
					e.Top.ConvertTo(unit).Value.ToString("0.##", CultureInfo.InvariantCulture) + " " + unit.GetStringValue(),
					e.Right.ConvertTo(unit).Value.ToString("0.##", CultureInfo.InvariantCulture) + " " + unit.GetStringValue(),
					e.Bottom.ConvertTo(unit).Value.ToString("0.##", CultureInfo.InvariantCulture) + " " + unit.GetStringValue(),
					e.Mirrored ? " " + MirroredString : string.Empty);

				return s;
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
			// The current margin comes from the property descriptor, so a context with a property
			// descriptor is required.
			DataContract.NotNull(context, "context");

			// find the current value
			Margin currentMargin = (Margin)context.PropertyDescriptor.GetValue(context.Instance);

			var str = value as string;
			if (str != null)
			{
				// detect a trailing '(mirrored)' string 
				bool mirrored = false;
				// The text is stripped only when it ends with the suffix. Text after "(mirrored)",
				// even a trailing space, leaves mirrored false and the suffix in the text handed
				// to the parser.
				if (str.EndsWith(MirroredString, StringComparison.CurrentCulture))
				{
					mirrored = true;
					// Only the suffix is removed. Any space before it is left for the thickness
					// parser to handle.
					str = str.Substring(0, str.Length - MirroredString.Length);
				}

				// favor mm
				var unit = MeasureHelper.DefaultUnit(MetricCategory.PaperSizeMetric);

				// The current sides, in the default unit, are the fallback values handed to the
				// thickness parser.
				Thickness defaultThickness = new Thickness(currentMargin.Left.ConvertTo(unit),
																 currentMargin.Top.ConvertTo(unit),
																 currentMargin.Right.ConvertTo(unit),
																 currentMargin.Bottom.ConvertTo(unit));
				// parse the string
				Thickness thickness = ThicknessConverter.ConvertFromStringToThickness(str, defaultThickness);

				// convert back to the current value's unit
				return new Margin()
				{
					Left = thickness.Left.ConvertTo(unit),
					Top = thickness.Top.ConvertTo(unit),
					Right = thickness.Right.ConvertTo(unit),
					Bottom = thickness.Bottom.ConvertTo(unit),
					Mirrored = mirrored,
				};
			}

			// Input that is not a string goes to the base converter and is never parsed here.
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
