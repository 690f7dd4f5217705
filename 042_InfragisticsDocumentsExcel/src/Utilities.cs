/*
 * Builds a lookup from string keys to FontFamilyInternal values by creating one dictionary and
 * handing it to two population passes in turn.
 */
using System.Windows;
using Infragistics.Documents;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.ChartDrawing;
using Infragistics.Documents.Excel.Charts;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Utilities class
	/// </summary>
	internal static partial class Utilities
	{
		private static Dictionary<string, FontFamilyInternal> PopulateFontFamilyMappings()
		{

			Dictionary<string, FontFamilyInternal> result = new Dictionary<string, FontFamilyInternal>();

			// This pass runs first, so its entries are already in the dictionary when the native
			// pass runs.
			PrePopulateFontFamilyMappings(result);

			PopulateFontFamilyMappingsNative(result);



			// The returned dictionary holds only what the two passes added.
			return result;
		}
	}
}
