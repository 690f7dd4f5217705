/*
 * Creates loggers across remoting boundaries. A local factory receives another factory through
 * Initialize and asks it for RemoteLogger objects. It falls back to DummyLogger when that remote
 * call fails.
 */
namespace Infragistics.Reports.Logging
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;

    internal class LoggerFactory : MarshalByRefObject
    {
        private LoggerFactory _remoteLoggerFactory;

        internal void Initialize(LoggerFactory loggerFactory)
        {
            _remoteLoggerFactory = loggerFactory;
        }

        internal RemoteLogger GetLogger(params string[] tags)
        {
            try
            {
                // Initialize must run first; only RemotingException is caught.
                return _remoteLoggerFactory.GetRemoteLogger(tags);
            }
            catch (RemotingException)
            {
                 return new DummyLogger();
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Its used in SL")]
        internal RemoteLogger GetRemoteLogger(params string[] tags)
        {
            var remoteLogger = new RemoteLogger();
            // Runs in the factory serving the request and wraps that side's LogManager logger.
            remoteLogger.ConfigureLogger(LogManager.GetLogger(tags));
            

            return remoteLogger;
        }

        internal void Register()
        {
            // Makes this factory the one LogManager uses for remote loggers.
            LogManager.SetRemoteLoggerFactory(this);
            LogManager.IsRemoteLog = true;
        }
    }
}
