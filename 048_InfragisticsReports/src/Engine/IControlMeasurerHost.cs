using System;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Defines the mechanism used to get the measurers assigned for the given RTE control instance.
	/// </summary>
	internal interface IControlMeasurerHost
	{
		/// <summary>
		/// Returns a <see cref="IReportItemMeasurer"/> instance for the corresponding report item instance.
		/// </summary>
		IReportItemMeasurer GetMeasurerFor(Infragistics.Reports.Instance.ReportItem reportItem);

		/// <summary>
		/// Returns the height needed by a text for the given settings and width.
		/// </summary>
		Double GetHeight(String text, Infragistics.Reports.Instance.TextFormatSettings settings, Double width);
	}
}
