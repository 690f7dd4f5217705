/*
 * Names twelve comparisons: equality, ordering, and text prefix, suffix and substring tests, each
 * text test with its negation.
 */
namespace Infragistics.Olap
{
    public enum ComparisonOperator
    {
        Equals,

        NotEquals,

        GreaterThan,

        GreaterThanOrEqual,

        LessThan,

        LessThanOrEqual,

        StartsWith,

        DoesNotStartWith,

        EndsWith,

        DoesNotEndWith,

        Contains,

        DoesNotContain
    }
}
