using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Xmla;
using Xunit;
using Ssas = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Olap.Tests
{
    /// <summary>
    /// Runs an XMLA Execute against an answer the test writes, served on loopback.
    /// </summary>
    public class XmlaCommandTests
    {
        private const string Answer =
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
            "<ExecuteResponse xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><return>" +
            "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:mddataset\">" +
            "<Axes>" +
            "<Axis name=\"Axis0\"><Tuples><Tuple><Member Hierarchy=\"[Measures]\"><UName>[Measures].[Sales]</UName><Caption>Sales</Caption><LName>[Measures].[MeasuresLevel]</LName><LNum>0</LNum><DisplayInfo>0</DisplayInfo></Member></Tuple></Tuples></Axis>" +
            "<Axis name=\"Axis1\"><Tuples>" +
            "<Tuple><Member Hierarchy=\"[City].[City]\"><UName>[City].[City].&amp;[Sofia]</UName><Caption>Sofia</Caption><LName>[City].[City].[City]</LName><LNum>1</LNum><DisplayInfo>0</DisplayInfo><PARENT_UNIQUE_NAME>[City].[City].[All]</PARENT_UNIQUE_NAME><CHILDREN_CARDINALITY>0</CHILDREN_CARDINALITY></Member></Tuple>" +
            "<Tuple><Member Hierarchy=\"[City].[City]\"><UName>[City].[City].&amp;[Varna]</UName><Caption>Varna</Caption><LName>[City].[City].[City]</LName><LNum>1</LNum><DisplayInfo>131072</DisplayInfo><PARENT_UNIQUE_NAME>[City].[City].[All]</PARENT_UNIQUE_NAME><CHILDREN_CARDINALITY>0</CHILDREN_CARDINALITY></Member></Tuple>" +
            "</Tuples></Axis>" +
            "</Axes>" +
            "<CellData><Cell CellOrdinal=\"0\"><Value>3</Value><FmtValue>3.00</FmtValue></Cell><Cell CellOrdinal=\"1\"><Value>12.5</Value><FmtValue>12.50</FmtValue></Cell></CellData>" +
            "</root></return></ExecuteResponse></soap:Body></soap:Envelope>";

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void SendsTheMdxOfAQueryAndReadsTheDataSetIntoAResult()
        {
            int port = FreePort();
            string prefix = "http://127.0.0.1:" + port + "/xmla/";
            string request = null;
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    request = reader.ReadToEnd();
                }
                byte[] body = Encoding.UTF8.GetBytes(Answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                var connection = new XmlaConnection(new XmlaConnectionSettings { ServerUri = new Uri(prefix) });
                var command = new XmlaCommand(connection);

                var cube = new Ssas.Cube("Sales Cube", "Sales Cube", string.Empty, Ssas.CubeType.Cube, "Db", DateTime.Now, DateTime.Now);
                var measure = new Ssas.Measure("Sales", "[Measures].[Sales]", "Sales", string.Empty, string.Empty, string.Empty, MeasureAggregator.Sum);
                var columns = new Ssas.QueryAxis(new ReadOnlyCollection<IQuerySet>(new List<IQuerySet>
                {
                    new Ssas.QueryMeasureSet(new OlapElementCollection<IMeasure>(new List<IMeasure> { measure }))
                }));
                var city = new Ssas.Member(null, "[City].[City].[All]", null, null, null, 0, null, 0, false, false, false);
                var rows = new Ssas.QueryAxis(new ReadOnlyCollection<IQuerySet>(new List<IQuerySet>
                {
                    new Ssas.QueryMemberSet(new ReadOnlyCollection<ITuple>(new List<ITuple>
                    {
                        new Ssas.Tuple(new OlapElementCollection<IMember>(new List<IMember> { city }))
                    }), new OlapElementCollection<IMember>(new List<IMember>()), false)
                }));
                var query = new Ssas.Query(rows, columns, null, cube);

                ExecuteCommandCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                command.ExecuteCommandCompleted += (s, e) => { completed = e; done.Set(); };
                command.ExecuteCommandAsync(query);

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "request: " + request);
                Assert.Null(completed.Error);
                Assert.Contains("ON COLUMNS", request);
                Assert.Contains("[Measures].[Sales]", request);
                Assert.Contains("[City].[City].[All]", request);
                Assert.Contains("FROM [Sales Cube]", request);

                IResult result = completed.Result;
                Assert.Equal(2, result.RowAxis.Tuples.Count);
                Assert.Equal("Varna", result.RowAxis.Tuples[1].Members[0].Caption);
                Assert.Equal(12.5, result.Cells[1, 0].Value);
                Assert.Equal("3.00", result.Cells[0, 0].FormattedValue);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
