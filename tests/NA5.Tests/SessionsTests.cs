using System.Linq;
using System.Threading;
using System.Xml;
using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    [Collection("server")]
    public class SessionsTests
    {
        private readonly ServerFixture _server;

        public SessionsTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void SessionsAreListedAndAScanStartsStopsAndRetries()
        {
            var sessions = new SessionsVM();
            sessions.Init();
            try
            {
                XmlNode lab = sessions.SessionsNode.SelectSingleNode("session[basic/name='Lab network']");
                sessions.SelectedSessionNode = lab;
                Assert.Equal(2, lab.SelectNodes("scans/scan").Count);
                Assert.Equal(1, NAVM.Instance.TargetVM.Includes.Count);

                ServerFixture.Run(sessions.StartScanCommand);
                Assert.Equal("running", sessions.SelectedScanNode.GetText("state"));
                Assert.Equal("s1", sessions.SelectedScanNode.GetText("session"));

                ServerFixture.Run(sessions.StopScanCommand);
                Assert.Equal("stopping", sessions.SelectedScanNode.GetText("state"));

                sessions.SelectedScanNode = lab.SelectSingleNode("scans/scan[_id='sc2']");
                Assert.NotNull(sessions.SelectedScanNode.SelectSingleNode("hosts"));
                ServerFixture.Run(sessions.RetryScanCommand);
                Assert.Equal("retrying", sessions.SelectedScanNode.GetText("state"));
                Assert.True(_server.Called("scan/retry"));
            }
            finally
            {
                sessions.StopRefresher();
            }
        }

        [Fact]
        public void AFinishedScanReportsOnTheSessionsOwnTargets()
        {
            var sessions = new SessionsVM();
            sessions.Init();
            try
            {
                ServerFixture.Run(sessions.NewSessionCommand);
                sessions.SelectedSessionNode.SetText("basic/parameter_id", "p1");
                // The ranges as the Targets tab writes them (its include command shows WPF message boxes).
                sessions.SelectedSessionNode.SelectSingleNode("basic/ip_ranges").InnerXml =
                    "<ip_range><value>10.0.0.20-10.0.0.22</value><use>include</use><from>10.0.0.20</from><to>10.0.0.22</to></ip_range>" +
                    "<ip_range><value>10.0.0.21</value><use>exclude</use><from>10.0.0.21</from><to>10.0.0.21</to></ip_range>";

                NA5Server.Server.ScanSeconds = 0;
                ServerFixture.Run(sessions.StartScanCommand);

                Assert.Equal(new[] { "10.0.0.20", "10.0.0.22" },
                    sessions.SelectedScanNode.SelectNodes("reports/report/Report/ReportHost/@name").Cast<XmlNode>().Select(p => p.Value));
                ServerFixture.Run(sessions.DeleteSessionCommand);
            }
            finally
            {
                NA5Server.Server.ScanSeconds = 60;
                sessions.StopRefresher();
            }
        }

        [Fact]
        public void ANewSessionIsCreatedOnTheServerAndDeleted()
        {
            var sessions = new SessionsVM();
            sessions.Init();
            try
            {
                int count = sessions.SessionsNode.SelectNodes("session").Count;
                ServerFixture.Run(sessions.NewSessionCommand);
                Assert.Equal(count + 1, sessions.SessionsNode.SelectNodes("session").Count);
                Assert.NotNull(sessions.SelectedSessionNode.GetText("basic/_id"));

                ServerFixture.Run(sessions.DeleteSessionCommand);
                Assert.Equal(count, sessions.SessionsNode.SelectNodes("session").Count);
            }
            finally
            {
                sessions.StopRefresher();
            }
        }

        [Fact]
        public void AWeeklyScheduleIsAcceptedByTheServer()
        {
            var schedule = new ScheduleVM();
            schedule.Type = "weekly";
            schedule.Start = new System.DateTime(2016, 6, 1, 22, 0, 0);
            schedule.End = new System.DateTime(2016, 6, 2, 4, 0, 0);
            schedule.HasMonday = true;

            Assert.True(schedule.Verify());
            var sent = new XmlDocument().AddChildNode("schedule");
            sent.InnerXml = schedule.GetData();
            Assert.Equal("2016-06-01 22:00", sent.GetText("start"));
            Assert.Equal("21600", sent.GetText("allow_time"));
            Assert.Equal("1", sent.GetText("week_days/week_day"));
        }

        [Fact]
        public void AnEndWithMillisecondsStoresWholeSecondsSoItCanBeCleared()
        {
            var schedule = new ScheduleVM();
            schedule.Start = new System.DateTime(2016, 6, 1, 22, 0, 0);
            schedule.End = new System.DateTime(2016, 6, 2, 4, 0, 0).AddMilliseconds(500);

            schedule.End = null;
            Assert.Equal(new System.DateTime(2016, 6, 2, 4, 0, 0), schedule.End);
        }
    }
}
