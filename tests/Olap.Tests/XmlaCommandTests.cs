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

        // Sales of the Sales Cube on columns, the [City] hierarchy's All member on rows.
        private static Ssas.Query SalesByCity()
        {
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
            return new Ssas.Query(rows, columns, null, cube);
        }

        private static Ssas.Member City(string name)
        {
            return new Ssas.Member(null, "[City].[City].&[" + name + "]", null, null, null, 0, null, 0, false, false, false);
        }

        private static IQuerySet Set(params IMember[][] tuples)
        {
            return new Ssas.QueryMemberSet(new ReadOnlyCollection<ITuple>(Array.ConvertAll(tuples, t => (ITuple)new Ssas.Tuple(new OlapElementCollection<IMember>(t)))), new OlapElementCollection<IMember>(new IMember[0]), true);
        }

        private static string Mdx(IQueryAxis rows, IQueryAxis slicer)
        {
            return MdxOf.Of(new Ssas.Query(rows, null, slicer, SalesByCity().Cube));
        }

        private abstract class MdxOf : XmlaCommand
        {
            protected MdxOf() : base(null) { }

            public static string Of(IQuery query) { return GenerateCommand(query); }
        }

        [Fact]
        public void TheTuplesOfAnAxisSetAreListedWithCommasInOneSet()
        {
            var rows = new Ssas.QueryAxis(new ReadOnlyCollection<IQuerySet>(new[] { Set(new IMember[] { City("Sofia") }, new IMember[] { City("Varna") }) }));

            Assert.Contains("Hierarchize({AddCalculatedMembers({[City].[City].&[Sofia]}),AddCalculatedMembers({[City].[City].&[Varna]})})", Mdx(rows, null));
        }

        private abstract class Kin : DataProviderBase
        {
            public static void Add(Ssas.Member parent, IMember child) { AddMember(parent, child); }
        }

        [Fact]
        public void TheChildrenOfAggregatedSlicerMembersFollowAfterAComma()
        {
            var sofia = City("Sofia");
            Kin.Add(sofia, City("Center"));
            var slicer = new Ssas.QueryAxis(new ReadOnlyCollection<IQuerySet>(new[] { Set(new IMember[] { sofia, City("Varna") }) }));

            Assert.Contains("Aggregate({[City].[City].&[Sofia],[City].[City].&[Varna],[City].[City].&[Center]})", Mdx(SalesByCity().RowAxis, slicer));
        }

        [Fact]
        public void SendsTheMdxOfAQueryAndReadsTheDataSetIntoAResult()
        {
            var server = new LoopbackXmla(Answer);
            try
            {
                var connection = new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri });
                var command = new XmlaCommand(connection);

                ExecuteCommandCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                command.ExecuteCommandCompleted += (s, e) => { completed = e; done.Set(); };
                command.ExecuteCommandAsync(SalesByCity());

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "request: " + server.Request);
                Assert.Null(completed.Error);
                Assert.Contains("ON COLUMNS", server.Request);
                Assert.Contains("[Measures].[Sales]", server.Request);
                Assert.Contains("[City].[City].[All]", server.Request);
                Assert.Contains("FROM [Sales Cube]", server.Request);

                IResult result = completed.Result;
                Assert.Equal(2, result.RowAxis.Tuples.Count);
                Assert.Equal("Varna", result.RowAxis.Tuples[1].Members[0].Caption);
                Assert.Equal(12.5, result.Cells[1, 0].Value);
                Assert.Equal("3.00", result.Cells[0, 0].FormattedValue);
            }
            finally
            {
                server.Dispose();
            }
        }

        [Fact]
        public void AServerErrorInTheDataSetIsReportedOnce()
        {
            const string error =
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<ExecuteResponse xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><return>" +
                "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:mddataset\"><Messages><Error ErrorCode=\"1\" Description=\"The cube was not found.\" /></Messages></root>" +
                "</return></ExecuteResponse></soap:Body></soap:Envelope>";
            using (var server = new LoopbackXmla(error))
            {
                var command = new XmlaCommand(new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri }));
                var cube = new Ssas.Cube("Nowhere", "Nowhere", string.Empty, Ssas.CubeType.Cube, "Db", DateTime.Now, DateTime.Now);
                var measure = new Ssas.Measure("Sales", "[Measures].[Sales]", "Sales", string.Empty, string.Empty, string.Empty, MeasureAggregator.Sum);
                var columns = new Ssas.QueryAxis(new ReadOnlyCollection<IQuerySet>(new List<IQuerySet>
                {
                    new Ssas.QueryMeasureSet(new OlapElementCollection<IMeasure>(new List<IMeasure> { measure }))
                }));
                var events = new List<ExecuteCommandCompletedEventArgs>();
                var done = new ManualResetEventSlim();
                command.ExecuteCommandCompleted += (s, e) => { lock (events) events.Add(e); done.Set(); };

                command.ExecuteCommandAsync(new Ssas.Query(null, columns, null, cube));

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                Thread.Sleep(500);
                Assert.Single(events);
                Assert.Contains("The cube was not found.", events[0].Error.Message);
            }
        }

        [Fact]
        public void ACommandRunsAgainAfterACancel()
        {
            using (var server = new LoopbackXmla(Answer))
            {
                var command = new XmlaCommand(new XmlaConnection(new XmlaConnectionSettings { ServerUri = server.Uri }));
                ExecuteCommandCompletedEventArgs completed = null;
                var done = new ManualResetEventSlim();
                command.ExecuteCommandCompleted += (s, e) => { completed = e; done.Set(); };

                command.ExecuteCommandCancelAsync();
                command.ExecuteCommandAsync(SalesByCity());

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                Assert.False(completed.Cancelled);
                Assert.Null(completed.Error);
                Assert.Equal(2, completed.Result.RowAxis.Tuples.Count);
            }
        }
    }
}

namespace Olap.Tests
{
    /// <summary>
    /// Answers SOAP requests on loopback with text the test gives (by request) and keeps the last request.
    /// </summary>
    internal sealed class LoopbackXmla : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LoopbackXmla(string answer)
            : this(request => answer)
        {
        }

        public LoopbackXmla(Func<string, string> answer)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            this.Uri = new Uri("http://127.0.0.1:" + port + "/xmla/");
            _listener.Prefixes.Add(this.Uri.ToString());
            _listener.Start();
            var thread = new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        this.Request = reader.ReadToEnd();
                    }
                    byte[] body = Encoding.UTF8.GetBytes(answer(this.Request));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public Uri Uri { get; private set; }

        public string Request { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
