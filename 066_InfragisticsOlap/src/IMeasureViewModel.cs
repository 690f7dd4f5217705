using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents the Measure ViewModel.
	/// </summary>
	public interface IMeasureViewModel : IAreaItemViewModel
	{
		/// <summary>
		/// Gets data provider.
		/// </summary>
		IDataProvider DataProvider { get; }

		/// <summary>
		/// Gets measure.
		/// </summary>
		IMeasure Measure { get; }

		/// <summary>
		/// Gets Olap view.
		/// </summary>
		IOlapViewModel ViewModel { get; }
	}
}
