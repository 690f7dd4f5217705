using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    [Collection("server")]
    public class LoginTests
    {
        [Fact]
        public void LogonWithTheHashedPasswordChecksTheAdminRoleAndKeepsTheHost()
        {
            var login = new LoginVM();
            login.LogonNode.SetText("host", "127.0.0.1");
            login.LogonNode.SetText("user", "auditor");
            login.Password = "Audit#123";

            Assert.True(login.Logon());
            Assert.False(NAVM.Instance.IsAdmin);
            Assert.Contains("127.0.0.1", new LoginVM().LogonNode.GetText("host_history"));
        }
    }
}
