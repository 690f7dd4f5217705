using System;

namespace Infragistics.Reports.Engine
{
	internal partial interface IReportItemMeasurer
	{
		/// <summary>
		/// Takes a measurement of a RTE control instance.
		/// </summary>
		/// <returns></returns>
		Boolean MeasureAndRelayout();

		IDisplacementManager Displacer { get; set; }
	}
}
