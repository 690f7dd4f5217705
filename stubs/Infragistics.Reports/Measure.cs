// Stands in for the measurement types of the report model that no file of the first commit holds
// (Measure, its data type, converter and helpers, the Thickness/FontStyle/DockEdge/ConnectionLocation/
// ReportExpressionType data types, model constants, Unit.GetStringValue, DataContract); written for
// real from their callers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Infragistics.Models.Data;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports
{
	/// <summary>A length with its unit; pixels are 1/96 inch.</summary>
	[TypeConverter(typeof(MeasureConverter))]
	internal struct Measure : IEquatable<Measure>
	{
		private readonly double _value;
		private readonly Unit _unit;

		public Measure(double value)
			: this(value, Unit.Pixels)
		{
		}

		public Measure(double value, Unit unit)
		{
			_value = value;
			_unit = unit;
		}

		/// <summary>Parses "12.5px", "3cm", "10" (pixels).</summary>
		public Measure(string value)
		{
			this = Parse(value);
		}

		public double Value { get { return _value; } }

		public Unit Unit { get { return _unit; } }

		public double InPixels { get { return ToPixels(_value, _unit); } }

		public double InMillimeters { get { return this.ConvertTo(Unit.Millimeters).Value; } }

		public double InPoints { get { return this.ConvertTo(Unit.Points).Value; } }

		public Measure ConvertTo(Unit unit)
		{
			if (unit == _unit)
				return this;
			return new Measure(this.InPixels / ToPixels(1, unit), unit);
		}

		/// <summary>Adds the given pixels, keeping the unit.</summary>
		public Measure IncreaseBy(double pixels)
		{
			return new Measure(this.InPixels + pixels, Unit.Pixels).ConvertTo(_unit);
		}

		/// <summary>Converts a value between units.</summary>
		public static double ConvertTo(double value, Unit from, Unit to)
		{
			return new Measure(value, from).ConvertTo(to).Value;
		}

		/// <summary>True when the measures differ by at most the tolerance, in millimeters.</summary>
		public static bool EqualsInMillimeters(Measure first, Measure second, Measure tolerance)
		{
			return Math.Abs(first.InMillimeters - second.InMillimeters) <= tolerance.InMillimeters;
		}

		public static Measure Parse(string value)
		{
			DataContract.NotNull(value, "value");
			string text = value.Trim();
			foreach (Unit unit in Enum.GetValues(typeof(Unit)))
			{
				string suffix = unit.GetStringValue();
				if (text.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) && (suffix != "in" || !text.EndsWith("twip", StringComparison.OrdinalIgnoreCase)))
				{
					double number;
					if (double.TryParse(text.Substring(0, text.Length - suffix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						return new Measure(number, unit);
				}
			}
			return new Measure(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), Unit.Pixels);
		}

		private static double ToPixels(double value, Unit unit)
		{
			switch (unit)
			{
				case Unit.Points: return value * 96.0 / 72.0;
				case Unit.Centimeters: return value * 96.0 / 2.54;
				case Unit.Millimeters: return value * 96.0 / 25.4;
				case Unit.Inches: return value * 96.0;
				case Unit.Twips: return value * 96.0 / 1440.0;
				default: return value;
			}
		}

		public static bool operator ==(Measure first, Measure second) { return first.Equals(second); }
		public static bool operator !=(Measure first, Measure second) { return !first.Equals(second); }

		public bool Equals(Measure other) { return _value == other._value && _unit == other._unit; }
		public override bool Equals(object obj) { return obj is Measure && this.Equals((Measure)obj); }
		public override int GetHashCode() { return _value.GetHashCode() ^ (int)_unit; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:0.##}{1}", _value, _unit.GetStringValue());
		}
	}

	internal static class MeasureHelper
	{
		/// <summary>The unit new measures of a category are given.</summary>
		public static Unit DefaultUnit(MetricCategory category)
		{
			switch (category)
			{
				case MetricCategory.PaperSizeMetric: return Unit.Millimeters;
				case MetricCategory.FontSizeMetric: return Unit.Points;
				default: return Unit.Pixels;
			}
		}

		public static Thickness Normalize(Thickness thickness, MetricCategory category)
		{
			return new Thickness(Normalize(thickness.Left, category), Normalize(thickness.Top, category), Normalize(thickness.Right, category), Normalize(thickness.Bottom, category));
		}

		/// <summary>The measure in the default unit of its category.</summary>
		public static Measure Normalize(Measure measure, MetricCategory category)
		{
			return measure.ConvertTo(DefaultUnit(category));
		}
	}

	internal class MeasureConverter : TypeConverter
	{
		public static object ConvertFromStringToMeasure(string value, Measure defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			return Measure.Parse(value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return value is string ? Measure.Parse((string)value) : base.ConvertFrom(context, culture, value); }
	}

	internal class MeasureDataType : DataPrimitiveType<Measure>
	{
		public static readonly MeasureDataType Instance = new MeasureDataType();
		protected override Measure ValueFromString(string str) { return Measure.Parse(str); }
		protected override string ValueToString(Measure value) { return value.ToString(); }
	}

	internal class ThicknessConverter : TypeConverter
	{
		public static Thickness ConvertFromStringToThickness(string value, Thickness defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			return new Thickness(value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return value is string ? new Thickness((string)value) : base.ConvertFrom(context, culture, value); }
	}

	internal class ThicknessDataType : DataPrimitiveType<Thickness>
	{
		public static readonly ThicknessDataType Instance = new ThicknessDataType();
		protected override Thickness ValueFromString(string str) { return new Thickness(str); }
		protected override string ValueToString(Thickness value) { return value.ToString(); }
	}

	internal class ColorConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return value is string ? new Color((string)value) : base.ConvertFrom(context, culture, value); }
	}

	/// <summary>Data types of the report enums, read from the enum's own fields.</summary>
	internal static class FontStyleDataType { public static readonly DataEnumType Instance = new DataPrimitiveEnumType<FontStyle>(typeof(FontStyle)); }
	internal static class DockEdgeDataType { public static readonly DataEnumType Instance = new DataPrimitiveEnumType<DockEdge>(typeof(DockEdge)); }
	internal static class ConnectionLocationDataType { public static readonly DataEnumType Instance = new DataPrimitiveEnumType<ConnectionLocation>(typeof(ConnectionLocation)); }
	internal static class ReportExpressionTypeDataType { public static readonly DataEnumType Instance = new DataPrimitiveEnumType<ReportExpressionType>(typeof(ReportExpressionType)); }

	/// <summary>Default values of the report model.</summary>
	internal static class Constants
	{
		public static readonly Measure DefaultLineThickness = new Measure(1);
		public static readonly Measure DefaultMajorStrokeThickness = new Measure(1);
		public static readonly Measure DefaultMinorStrokeThickness = new Measure(0.5);
		public static readonly Measure DefaultFontSize = new Measure(10, Unit.Points);
		public static readonly Thickness DefaultBorderThickness = new Thickness(new Measure(0));
	}

	internal static class UnitExtensions
	{
		/// <summary>The unit's short name (its DisplayName), as written after a number.</summary>
		public static string GetStringValue(this Unit unit)
		{
			FieldInfo field = typeof(Unit).GetField(unit.ToString());
			var attribute = (DisplayNameAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayNameAttribute));
			return attribute != null ? attribute.DisplayName : unit.ToString();
		}
	}

	/// <summary>Argument and state checks of the engine.</summary>
	internal static class DataContract
	{
		public static void NotNull(object value, string name)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}

		public static void Precondition(Func<bool> condition, string message)
		{
			if (!condition())
				throw new InvalidOperationException(message);
		}
	}
}
