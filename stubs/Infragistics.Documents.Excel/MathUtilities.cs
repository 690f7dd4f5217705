// Rounding helper that the first commit's Documents.Excel files call.
using System;

namespace Infragistics.Documents.Excel
{
	internal static class MathUtilities
	{
		internal static double MidpointRoundingAwayFromZero( double value )
		{
			return Math.Round( value, MidpointRounding.AwayFromZero );
		}
	}
}
