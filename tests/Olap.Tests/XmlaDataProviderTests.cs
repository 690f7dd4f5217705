using System;
using System.Linq;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Xmla;
using Xunit;
using Ssas = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Olap.Tests
{
    public class XmlaDataProviderTests
    {
        private const string CubesRowset =
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            "<DiscoverResponse xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><return>" +
            "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\">" +
            "<row><CATALOG_NAME>Shop</CATALOG_NAME><CUBE_NAME>Sales</CUBE_NAME><CUBE_TYPE>CUBE</CUBE_TYPE><CUBE_CAPTION>Sales cube</CUBE_CAPTION><DESCRIPTION /><LAST_SCHEMA_UPDATE>2012-05-01T10:00:00</LAST_SCHEMA_UPDATE><LAST_DATA_UPDATE>2012-05-02T10:00:00</LAST_DATA_UPDATE></row>" +
            "<row><CATALOG_NAME>Shop</CATALOG_NAME><CUBE_NAME>$City</CUBE_NAME><CUBE_TYPE>DIMENSION</CUBE_TYPE><CUBE_CAPTION>City</CUBE_CAPTION><DESCRIPTION /><LAST_SCHEMA_UPDATE>2012-05-01T10:00:00</LAST_SCHEMA_UPDATE><LAST_DATA_UPDATE>2012-05-02T10:00:00</LAST_DATA_UPDATE></row>" +
            "</root></return></DiscoverResponse></soap:Body></soap:Envelope>";

        [Fact]
        public void ReadsTheCubesRowsetOfACatalog()
        {
            using (var server = new LoopbackXmla(CubesRowset))
            {
                var provider = new XmlaDataProvider(new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri }));
                LoadCubesCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                provider.LoadCubesCompleted += (s, e) => { completed = e; done.Set(); };

                provider.LoadCubesAsync("Shop");

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "request: " + server.Request);
                Assert.Contains("MDSCHEMA_CUBES", server.Request);
                Assert.Contains(">Shop</CATALOG_NAME>", server.Request);
                var cubes = completed.Result.Cubes.Cast<Ssas.Cube>().ToList();
                Assert.Equal(new[] { "Sales", "$City" }, cubes.Select(c => c.Name));
                Assert.Equal(Ssas.CubeType.Cube, cubes[0].CubeType);
                Assert.Equal(Ssas.CubeType.Dimension, cubes[1].CubeType);
                Assert.Equal(new DateTime(2012, 5, 2, 10, 0, 0), cubes[0].LastProcessed);
            }
        }
    }
}
