using System;
using System.Linq;
using System.Xml;
using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    [Collection("server")]
    public class AdministrationTests
    {
        [Fact]
        public void ANewUserIsStoredWithTheClientsHashAndCanChangeThePassword()
        {
            var user = UserVM.CreateUserVM();
            user.UserNode.SetText("_id", "operator");
            user.Password = user.ConfirmedPassword = "Oper#2016";
            Assert.True(user.Check());
            user.Save();

            var users = new UsersVM();
            users.Load();
            XmlNode stored = users.UsersNode.SelectSingleNode("user[_id='operator']");
            Assert.Equal(PasswordHelper.Hash("Oper#2016"), stored.GetText("password_hash"));

            // The own password change of the ribbon: the stored record, a new password, saved.
            var change = new UserVM(stored.InnerXml, false);
            change.Password = change.ConfirmedPassword = "Oper#2017";
            Assert.True(change.Check());
            change.Save();

            var login = new LoginVM();
            login.LogonNode.SetText("host", "127.0.0.1");
            login.LogonNode.SetText("user", "operator");
            login.Password = "Oper#2017";
            Assert.True(login.Logon());
        }

        [Theory]
        [InlineData("Abc#123", true)]
        [InlineData("Abc#12", false)]
        [InlineData("abc#1234", false)]
        [InlineData("ABC#1234", false)]
        [InlineData("Abcd1234", false)]
        [InlineData("Abcd#efg", false)]
        [InlineData("Abc#1234567890123456", true)]
        [InlineData("Abc#12345678901234567", false)]
        public void ThePasswordPolicyNeedsLengthDigitCasesAndASign(string password, bool valid)
        {
            Assert.Equal(valid, PasswordPolicy.IsValid(password));
        }

        [Fact]
        public void AnOldPasswordMustBeReset()
        {
            var user = UserVM.CreateUserVM();
            user.UserNode.SetText("password_never_expires", "no");
            user.UserNode.SetText("password_last_modified", DateTime.Now.AddDays(-PasswordPolicy.MaxAgeDays - 1).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.True(user.CheckNeedResetPassword());
            user.UserNode.SetText("password_last_modified", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.False(user.CheckNeedResetPassword());
        }

        [Fact]
        public void TheAllowedTargetsAndTheNetworkSettingsAreReadAndSaved()
        {
            var administration = new AdministrationVM();
            TargetVM rule = administration.RuleTargetVM;
            Assert.Equal("10.0.0.0/24", rule.Includes.Single().Data);
            ServerFixture.Run(administration.SaveTargetRuleCommand);

            var nics = new NICsVM();
            nics.Load();
            Assert.Equal(new[] { "LAN 1", "LAN 2" }, nics.NICsNode.SelectNodes("nics/nic/device").Cast<XmlNode>().Select(p => p.InnerText));
            nics.NICsNode.SetText("dns", "10.0.0.53");
            Assert.True(nics.Check());
            nics.Done();

            var again = new NICsVM();
            again.Load();
            Assert.Equal("10.0.0.53", again.NICsNode.GetText("dns"));
        }

        [Fact]
        public void TheStatusBarCountsTheBytesOfEachCall()
        {
            var statistic = NAVM.Instance.ToServerStatisticVM;
            int received = statistic.RecBytes;
            new UsersVM().Load();
            Assert.True(statistic.RecBytes > received);
            Assert.Equal("up", statistic.ToServer);
            // About lists the program's files from its folder.
            string previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Assert.Contains(new AboutVM().AssembliesInformation, p => p.Name == "SYSALIN.NA5.UI.Core.dll");
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
        }
    }
}
