namespace Infragistics.Reports.Engine
{
	using System;
	using System.Diagnostics.CodeAnalysis;

	internal partial interface IControlPaginatorHost
	{
		/// <summary>
		/// Returns a <see cref="IReportItemPaginator"/> instance for the corresponding <see cref="ReportItem"/>.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>A paginator instance for the given report item.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemPaginator GetPaginatorFor(Infragistics.Reports.Instance.ReportItem reportItem);

		/// <summary>
		/// Returns a structural clone of a <see cref="ReportItem"/>.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>A structural clone of the given <see cref="ReportItem"/>.</returns>
		Infragistics.Reports.Instance.ReportItem Clone(Infragistics.Reports.Instance.ReportItem reportItem);
		
		/// <summary>
		/// Tells the paginator manager to begin a split sequence for <see cref="ReportItem"/> instances.
		/// </summary>
		/// <returns>An array of <see cref="Int32"/>, containing all the indices of the items that have been fitted in the given split boundaries. Index 0 represents the regular split size, index 1 represents the possible allowed growth size.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is step-dependent.")]
		Int32[] OpenPaginationScope();

		/// <summary>
		/// Initializes a new pagination step in the current pagination scope.
		/// </summary>
		/// <param name="step">Pagination step to be initialized.</param>
		/// <returns>An array of <see cref="Int32"/>, containing all the indices of the items that have been fitted in the given split boundaries. Index 0 represents the regular split size, index 1 represents the possible allowed growth size.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is not a property.")]
		Int32[] SetPaginationStep(Int32 step);

		/// <summary>
		/// Ends the current split sequence and returns the fragmentation round that was being while splits were made.
		/// </summary>
		/// <returns>An array of <see cref="Int32"/>, containing all the indices of the items that have been fitted in the given split boundaries. Index 0 represents the regular split size, index 1 represents the possible allowed growth size.</returns>
		Int32[] ClosePaginationScope();

		/// <summary>
		/// Returns last pagination step.
		/// </summary>
		/// <returns>An array of <see cref="Int32"/>, containing all the indices of the items that have been fitted in the given split boundaries. Index 0 represents the regular split size, index 1 represents the possible allowed growth size.</returns>
		Int32[] PaginationStep { get; }

		/// <summary>
		/// Returns the paginator's scope levels
		/// </summary>
		Int32 PaginationDepth { get; }

		/// <summary>
		/// Tells the fragmentation manager to make a split on a text for a given boundaries.
		/// </summary>
		/// <param name="text">Text to be split.</param>
		/// <param name="settings">Text format settings.</param>
		/// <param name="width">Width of the split part.</param>
		/// <param name="height">Height of the split part.</param>
		/// <param name="align">Vertical alignment of the text.</param>
		/// <param name="canGrow">Flag indicating whether the growth of the control is allowed.</param>
		/// <param name="splitHeight">Available height for the split shadow.</param>
		/// <returns>A split information object (<see cref="SplitInfo"/>).</returns>
		Infragistics.Reports.Instance.SplitInfo Split(String text, Infragistics.Reports.Instance.TextFormatSettings settings, Double width, Double height, Infragistics.Reports.Instance.VAlign align, Boolean canGrow, Double splitHeight);
	}
}
