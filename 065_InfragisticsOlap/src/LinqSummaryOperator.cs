/*
 * Five aggregate choices: count, minimum, maximum, sum and average; Count is the default.
 */
namespace Infragistics.Olap
{
    public enum LinqSummaryOperator
    {
        Count,

        Minimum,

        Maximum,

        Sum,

        Average
    }
}
