/*
 * Two choices, And and Or; And comes first, so it is the default.
 */
namespace Infragistics.Olap
{
    public enum LogicalOperator
    {
        And,

        Or
    }
}
