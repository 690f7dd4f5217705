/*
 * One sort key: an Expression paired with the IsDesc flag.
 */
namespace Infragistics.Reports.Engine
{
    internal interface ISortDataRequirement
    {
        Infragistics.Reports.Expressions.Expression Expression { get; set; }

        bool IsDesc { get; set; }
    }
}
