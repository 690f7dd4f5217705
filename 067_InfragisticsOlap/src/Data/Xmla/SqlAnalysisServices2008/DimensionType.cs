namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
	/// <summary>
	/// Dimension kinds; 4 has no member here, so a cast from 4 gives an unnamed value.
	/// </summary>
	public enum DimensionType
	{
		/// <summary>
		/// The dimension type is unknown.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// A time dimension.
		/// </summary>
		Time = 1,

		/// <summary>
		/// A dimension that contains measures.
		/// </summary>
		Measure = 2,

		/// <summary>
		/// Any other dimension.
		/// </summary>
		Other = 3,

		Quantitative = 5,

		Accounts = 6,

		Customers = 7,

		Products = 8,

		Scenario = 9,

		Utility = 10,

		Currency = 11,

		Rates = 12,

		Channel = 13,

		Promotion = 14,

		Organization = 15,

		BillOfMaterials = 16,

		Geography = 17
	}
}
