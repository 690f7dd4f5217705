// Written for the rich-text document model's missing Extent (a length with its unit) and ExtentUnitType / ExtentRule,
// used by the font specification cache (063), tab stops and the paragraph settings of 073.
using System;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// The units a length can be given in.
	/// </summary>
	public enum ExtentUnitType
	{
		/// <summary>Points: 1/72 inch.</summary>
		Points,
		/// <summary>Logical pixels: 1/96 inch.</summary>
		LogicalPixels,
		/// <summary>English metric units: 1/914400 inch.</summary>
		Emus,
	}

	/// <summary>
	/// How a length limits a line height.
	/// </summary>
	public enum ExtentRule
	{
		/// <summary>The height is computed from the content.</summary>
		Auto,
		/// <summary>The height is at least the given length.</summary>
		AtLeast,
		/// <summary>The height is exactly the given length.</summary>
		Exact,
	}

	/// <summary>
	/// A length, kept in English metric units and readable in each unit.
	/// </summary>
	public struct Extent : IEquatable<Extent>
	{
		private const double EmusPerPoint = 12700;
		private const double EmusPerLogicalPixel = 9525;

		private readonly double _emus;

		public Extent(double value, ExtentUnitType unit)
		{
			switch (unit)
			{
				case ExtentUnitType.Points:
					_emus = value * EmusPerPoint;
					break;
				case ExtentUnitType.LogicalPixels:
					_emus = value * EmusPerLogicalPixel;
					break;
				case ExtentUnitType.Emus:
					_emus = value;
					break;
				default:
					throw new ArgumentOutOfRangeException("unit");
			}
		}

		public double Emus
		{
			get { return _emus; }
		}

		public double Points
		{
			get { return _emus / EmusPerPoint; }
		}

		public double LogicalPixels
		{
			get { return _emus / EmusPerLogicalPixel; }
		}

		public bool Equals(Extent other)
		{
			return _emus == other._emus;
		}

		public override bool Equals(object obj)
		{
			return obj is Extent && this.Equals((Extent)obj);
		}

		public override int GetHashCode()
		{
			return _emus.GetHashCode();
		}

		public static bool operator ==(Extent x, Extent y) { return x._emus == y._emus; }
		public static bool operator !=(Extent x, Extent y) { return x._emus != y._emus; }
		public static bool operator <(Extent x, Extent y) { return x._emus < y._emus; }
		public static bool operator >(Extent x, Extent y) { return x._emus > y._emus; }
	}
}
