namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	internal partial interface IDisplacementManager
	{
		/// <summary>
		/// Notifies a section to measure and future re-layout process.
		/// </summary>
		/// <param name="section"></param>
		void NotifyNewInstanceToMeasure(Section section);

		/// <summary>
		/// Adjusts a control vertical position and height in respect to the required form a size change during measurement stage (upon grow/shrink).
		/// </summary>
		/// <param name="control"></param>
		void AdjustControlTop(ReportItem control);

		/// <summary>
		/// Adjusts the container height for a control in respect to the required form a size change during measurement stage (upon grow/shrink).
		/// </summary>
		void AdjustContainerHeight();
	}
}
