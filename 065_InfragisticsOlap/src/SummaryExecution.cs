/*
 * Three orderings of a summary step against filtering and paging; the first is the default.
 */
namespace Infragistics.Olap
{
    public enum SummaryExecution
    {
        PriorToFilteringAndPaging,
        AfterFilteringBeforePaging,
        AfterFilteringAndPaging
    }

}
