// Stands in for the ADOMD provider's data source, which no folder of the first commit holds: the
// XMLA data source over an ADOMD.NET data provider, as the IoC registration of AdomdConnectionSettings builds it.
using Infragistics.Olap.Xmla;

namespace Infragistics.Olap.Adomd
{
    public class AdomdDataSource : XmlaDataSource
    {
        public AdomdDataSource()
        {
        }

        public AdomdDataSource(IDataProvider provider)
            : base(provider)
        {
        }
    }
}
