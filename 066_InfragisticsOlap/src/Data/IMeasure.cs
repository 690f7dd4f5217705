namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a measure in Olap cube.
	/// </summary>
	public interface IMeasure : IOlapElement
	{
		/// <summary>
		/// Gets the description.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets the group name.
		/// </summary>
		string GroupName { get; }

		/// <summary>
		/// Gets measure aggregator.
		/// </summary>
		MeasureAggregator Aggregator { get; set; }
	}
}
