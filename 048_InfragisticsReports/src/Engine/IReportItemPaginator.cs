using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	internal partial interface IReportItemPaginator
	{
		/// <summary>
		/// The instance item that this paginator splits.
		/// </summary>
		Infragistics.Reports.Instance.ReportItem Item { get; }

		/// <summary>
		/// Build and split progress states.
		/// </summary>
		PaginatorBuildState BuildState { get; }
		PaginatorSplitState SplitState { get; }

		/// <summary>
		/// Represents the current total height of the report item.
		/// </summary>
		Double Height { get; }
		/// <summary>
		/// Whether a page break is forced before or after the item.
		/// </summary>
		Boolean BreakBefore { get; }
		Boolean BreakAfter { get; }

		/// <summary>
		/// Appends a new part to the paginator.
		/// </summary>
		/// <param name="part"></param>
		/// <param name="lastPart"></param>
		Boolean AppendPart(Infragistics.Reports.Instance.ReportItem part, Boolean lastPart);

		/// <summary>
		/// Tells the paginator to begin split logic (making shadow items and so on).
		/// </summary>
		/// <param name="currentAvailableHeight"></param>
		/// <param name="maximumAvailableHeight"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#", Justification = "We need this functionality and is justified.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Clean code.")]
		IEnumerable<Infragistics.Reports.Instance.ReportItem> Split(Double currentAvailableHeight, Double maximumAvailableHeight, out Double totalHeight);

		/// <summary>
		/// Displaces the hosted RTE control with a certain amount in a logical parent.
		/// </summary>
		/// <param name="displacement"></param>
		void DisplaceBy(Double displacement);
	}
}
