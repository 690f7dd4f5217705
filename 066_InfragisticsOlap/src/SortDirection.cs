namespace Infragistics.Olap
{
	/// <summary>
	/// Defines sort directions for member sorting.
	/// </summary>
	public enum SortDirection
	{
		/// <summary>
		/// Ascending comparison of measure values.
		/// </summary>
		ASC,

		/// <summary>
		/// Descending comparison of measure values.
		/// </summary>
		DESC,

		/// <summary>
		/// Ascending comparison of measure values preserving hierarchy order.
		/// </summary>
		BASC,

		/// <summary>
		/// Descending comparison of measure values preserving hierarchy order.
		/// </summary>
		BDESC,

		Ascending = ASC,

		Descending = DESC,
	}
}
