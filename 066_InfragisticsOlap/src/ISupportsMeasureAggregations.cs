using System.Collections.Generic;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents Olap data source that supports specification of measure aggregations.
	/// </summary>
	public interface ISupportsMeasureAggregations
	{
		/// <summary>
		/// Gets a dictionary of measure aggregations.
		/// </summary>
		Dictionary<IMeasureViewModel, MeasureAggregator> MeasureAggregations { get; }

		/// <summary>
		/// Gets or sets an aggregation context for the current data source.
		/// </summary>
		AggregationContext AggregationContext { get; set; }
	}
}
