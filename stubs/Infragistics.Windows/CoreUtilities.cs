// Stands in for the control library's CoreUtilities (core assembly): general helpers called by the converters, the DataPresenter and the grids.
using System;

namespace Infragistics
{
	public static partial class CoreUtilities
	{
		#region Clamp

		/// <summary>
		/// Returns value limited to the range min..max.
		/// </summary>
		public static double Clamp(double value, double min, double max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static int Clamp(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		#endregion // Clamp
	}
}
