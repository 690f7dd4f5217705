// Stands in for the OLAP core's common interface of the member and measure sets of a query axis.
namespace Infragistics.Olap.Data
{
    public interface IQuerySet
    {
    }
}
