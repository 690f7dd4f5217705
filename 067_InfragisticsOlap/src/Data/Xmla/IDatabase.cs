/*
 * Exposes a server database as an OLAP element that also carries a read-only description.
 */
namespace Infragistics.Olap.Data.Xmla
{
    public interface IDatabase : IOlapElement
    {
        string Description { get; }
    }
}
