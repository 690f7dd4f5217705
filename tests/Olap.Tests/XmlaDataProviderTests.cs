using System;
using System.ComponentModel;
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

        private static string Rowset(params string[] rows)
        {
            return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<DiscoverResponse xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><return>" +
                "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\">" + string.Concat(rows) +
                "</root></return></DiscoverResponse></soap:Body></soap:Envelope>";
        }

        [Fact]
        public void ChainsTheDimensionHierarchyAndLevelRowsetsIntoTheCube()
        {
            Func<string, string> answer = request =>
                request.Contains("MDSCHEMA_DIMENSIONS") ? Rowset(
                    "<row><DIMENSION_NAME>City</DIMENSION_NAME><DIMENSION_UNIQUE_NAME>[City]</DIMENSION_UNIQUE_NAME><DIMENSION_CAPTION>City</DIMENSION_CAPTION><DESCRIPTION /><DIMENSION_TYPE>3</DIMENSION_TYPE></row>",
                    "<row><DIMENSION_NAME>Measures</DIMENSION_NAME><DIMENSION_UNIQUE_NAME>[Measures]</DIMENSION_UNIQUE_NAME><DIMENSION_CAPTION>Measures</DIMENSION_CAPTION><DESCRIPTION /><DIMENSION_TYPE>2</DIMENSION_TYPE></row>")
                : request.Contains("MDSCHEMA_HIERARCHIES") ? Rowset(
                    "<row><HIERARCHY_NAME>City</HIERARCHY_NAME><HIERARCHY_UNIQUE_NAME>[City].[City]</HIERARCHY_UNIQUE_NAME><HIERARCHY_CAPTION>City</HIERARCHY_CAPTION><DESCRIPTION /><DEFAULT_MEMBER>[City].[City].[All]</DEFAULT_MEMBER><ALL_MEMBER>[City].[City].[All]</ALL_MEMBER><DIMENSION_UNIQUE_NAME>[City]</DIMENSION_UNIQUE_NAME><HIERARCHY_DISPLAY_FOLDER /><HIERARCHY_ORIGIN>2</HIERARCHY_ORIGIN></row>")
                : Rowset(
                    "<row><LEVEL_NAME>(All)</LEVEL_NAME><LEVEL_CAPTION>(All)</LEVEL_CAPTION><LEVEL_UNIQUE_NAME>[City].[City].[(All)]</LEVEL_UNIQUE_NAME><DESCRIPTION /><LEVEL_NUMBER>0</LEVEL_NUMBER><DIMENSION_UNIQUE_NAME>[City]</DIMENSION_UNIQUE_NAME><HIERARCHY_UNIQUE_NAME>[City].[City]</HIERARCHY_UNIQUE_NAME></row>",
                    "<row><LEVEL_NAME>City</LEVEL_NAME><LEVEL_CAPTION>City</LEVEL_CAPTION><LEVEL_UNIQUE_NAME>[City].[City].[City]</LEVEL_UNIQUE_NAME><DESCRIPTION /><LEVEL_NUMBER>1</LEVEL_NUMBER><DIMENSION_UNIQUE_NAME>[City]</DIMENSION_UNIQUE_NAME><HIERARCHY_UNIQUE_NAME>[City].[City]</HIERARCHY_UNIQUE_NAME></row>");
            using (var server = new LoopbackXmla(answer))
            {
                var provider = new XmlaDataProvider(new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri }));
                var cube = new Ssas.Cube("Sales", "Sales", string.Empty, Ssas.CubeType.Cube, "Shop", DateTime.Now, DateTime.Now);
                var done = new ManualResetEventSlim();
                provider.LoadDimensionsCompleted += (s, e) => done.Set();

                provider.LoadDimensionsAsync(cube);

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "request: " + server.Request);
                IDimension city = cube.Dimensions.Single();
                IHierarchy hierarchy = city.Hierarchies["[City].[City]"];
                Assert.Equal(HierarchyOrigin.SystemEnabled, hierarchy.HierarchyOrigin);
                Assert.Equal(new[] { "[City].[City].[(All)]", "[City].[City].[City]" }, hierarchy.Levels.Select(l => l.UniqueName));
                Assert.Equal(1, hierarchy.Levels[1].Depth);
            }
        }

        [Fact]
        public void ADimensionsRequestThatFailsCompletesTheLoadWithItsError()
        {
            var server = new LoopbackXmla(string.Empty);
            server.Dispose();
            var provider = new XmlaDataProvider(new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri }));
            var cube = new Ssas.Cube("Sales", "Sales", string.Empty, Ssas.CubeType.Cube, "Shop", DateTime.Now, DateTime.Now);
            AsyncCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            provider.LoadDimensionsCompleted += (s, e) => { completed = e; done.Set(); };

            provider.LoadDimensionsAsync(cube);

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.NotNull(completed.Error);
        }
    }
}
