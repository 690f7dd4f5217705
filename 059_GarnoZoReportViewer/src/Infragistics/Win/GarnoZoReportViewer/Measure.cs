using System;
using System.Globalization;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// A length with its unit, as shown in page settings.
	/// </summary>
	[Serializable]
	public struct Measure
	{
		private const double PointsPerInch = 72.0;
		private const double MillimetersPerInch = 25.4;

		private readonly double _value;
		private readonly Unit _unit;

		/// <summary>
		/// Initializes a new instance of the <see cref="Measure"/> struct.
		/// </summary>
		/// <param name="value">The length in the given unit.</param>
		/// <param name="unit">The unit of the value.</param>
		public Measure(double value, Unit unit)
		{
			this._value = value;
			this._unit = unit;
		}

		/// <summary>
		/// Gets the length in <see cref="Unit"/>.
		/// </summary>
		public double Value
		{
			get { return this._value; }
		}

		/// <summary>
		/// Gets the unit of <see cref="Value"/>.
		/// </summary>
		public Unit Unit
		{
			get { return this._unit; }
		}

		/// <summary>
		/// Returns the same length expressed in another unit.
		/// </summary>
		public Measure ConvertTo(Unit unit)
		{
			if (unit == this._unit)
			{
				return this;
			}

			return new Measure(FromInches(ToInches(this._value, this._unit), unit), unit);
		}

		/// <summary>
		/// Returns the measure with its value rounded to the given number of decimals.
		/// </summary>
		public Measure Round(int decimals)
		{
			return new Measure(Math.Round(this._value, decimals), this._unit);
		}

		/// <summary>
		/// Returns a string with the value and the unit's short name.
		/// </summary>
		public override string ToString()
		{
			string suffix = this._unit == Unit.Millimeter ? "mm" : this._unit == Unit.Inch ? "in" : "pt";
			return this._value.ToString(CultureInfo.CurrentCulture) + " " + suffix;
		}

		private static double ToInches(double value, Unit unit)
		{
			switch (unit)
			{
				case Unit.Millimeter:
					return value / MillimetersPerInch;
				case Unit.Point:
					return value / PointsPerInch;
				default:
					return value;
			}
		}

		private static double FromInches(double inches, Unit unit)
		{
			switch (unit)
			{
				case Unit.Millimeter:
					return inches * MillimetersPerInch;
				case Unit.Point:
					return inches * PointsPerInch;
				default:
					return inches;
			}
		}
	}
}
