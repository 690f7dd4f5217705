// Stands in for the OLAP core's aggregator enum. The values are the XMLA MDMEASURE_AGGR_* numbers,
// because the XMLA provider parses the MEASURE_AGGREGATOR rowset column into it.
namespace Infragistics.Olap
{
    public enum MeasureAggregator
    {
        Unknown = 0,
        Sum = 1,
        Count = 2,
        Minimum = 3,
        Maximum = 4,
        Average = 5,
        Variance = 6,
        Std = 7,
        DistinctCount = 8,
        None = 9,
        AverageOfChildren = 10,
        FirstChild = 11,
        LastChild = 12,
        FirstNonEmpty = 13,
        LastNonEmpty = 14,
        ByAccount = 15,
        Calculated = 127,
        Nothing = 128
    }
}
