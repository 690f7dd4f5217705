namespace Infragistics.Windows.DataPresenter.ExcelExporter
{
	/// <summary>
	/// Specifies the behaviour for handling large amounts of data that exceed the size of an excel worksheet.
	/// </summary>
	public enum FileLimitBehaviour
	{
		/// <summary>
		/// An Exception should be thrown when data will process will fail due to data limitations.
		/// </summary>
		ThrowException,

		/// <summary>
		/// Data should be truncated, a maximum amount of data will be put into the spreadsheet.
		/// </summary>
		TruncateData,
	}
}
