/*
 * Public interface exposing one read-only flag, IsMetric.
 */
namespace Infragistics.Reports.Expressions
{
    public interface IRegionInfo
    {
        bool IsMetric { get; }
    }
}
