using System;
using System.Linq;
using System.Reflection;
using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    /// <summary>
    /// Runs the server stand-in on 127.0.0.1:6666 (the client's port) and logs the client in as
    /// admin, the way the login dialog does.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public NA5Server.Server Server { get; private set; }

        public ServerFixture()
        {
            // A poll thread stopped by Thread.Abort (as the client stops it) can leave its
            // connection counted as busy; the default limit of two would then stall later calls.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;
            System.Threading.ThreadPool.SetMinThreads(32, 32);
            // Started scans stay running long enough for a test to stop them.
            NA5Server.Server.ScanSeconds = 60;
            Server = new NA5Server.Server();
            Server.Start();
            var login = new LoginVM();
            login.LogonNode.SetText("host", "127.0.0.1");
            login.LogonNode.SetText("user", "admin");
            login.Password = NA5Server.Server.AdminPassword;
            if (!login.Logon()) throw new InvalidOperationException("login failed");
        }

        public void Dispose()
        {
            // The Sessions poller is a foreground thread; one left running would keep the test
            // process alive.
            var sessions = (SessionsVM)typeof(NAVM).GetField("_sessionsVM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(NAVM.Instance);
            if (sessions != null) sessions.StopRefresher();
            Server.Dispose();
        }

        /// <summary>
        /// Runs a command's action. VMCommand.Execute only adds the wait cursor of the WPF main
        /// window around it, which does not exist under Mono.
        /// </summary>
        public static void Run(VMCommand command, object parameter = null)
        {
            Assert.True(command.CanExecute(parameter));
            var action = (Action<object>)typeof(VMCommand).GetField("_execute", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command);
            action(parameter);
        }

        public bool Called(string method)
        {
            lock (Server.Calls) return Server.Calls.Any(p => p.Key == method);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
