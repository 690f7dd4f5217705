// Stands in for the OLAP core's connection settings marker, which no folder of the first commit holds.
namespace Infragistics.Olap
{
    public interface IConnectionSettings
    {
    }
}
