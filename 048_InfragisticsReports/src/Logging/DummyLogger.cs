/*
 * A logger that discards everything: every logging method has an empty body and every ShouldLog
 * check returns false. LoggerFactory hands it out when reaching the remote factory fails with a
 * RemotingException, so callers keep working without logs.
 */
namespace Infragistics.Reports.Logging
{
    using System;

    internal sealed class DummyLogger : RemoteLogger
    {
        /// <summary>
        /// Ignores the base logger, so no call is ever forwarded the way RemoteLogger forwards
        /// them.
        /// </summary>
        public override void ConfigureLogger(ILogger baseLogger)
        {
        }

        /// <summary>
        /// The level and message are dropped.
        /// </summary>
        public override void LogEvent(LogLevel level, string logText)
        {
        }

        public override void LogEvent(LogLevel level, string logText, Exception exception)
        {
        }

        public override void LogEvent(LogLevel level, string logText, params object[] parameters)
        {
        }

        /// <summary>
        /// Returning false lets callers that check first skip building their messages.
        /// </summary>
        public override bool ShouldLog()
        {
            return false;
        }

        public override bool ShouldLog(string tag)
        {
            return false;
        }

        /// <summary>
        /// False for every level, matching the empty logging methods.
        /// </summary>
        public override bool ShouldLogLevel(LogLevel level)
        {
            return false;
        }

        public override void Info(string logText)
        {
        }

        public override void Info(string logText, Exception exception)
        {
        }

        public override void InfoFormatted(string logText, params object[] parameters)
        {
        }

        public override void Warn(string logText)
        {
        }

        public override void Warn(string logText, Exception exception)
        {
        }

        public override void WarnFormatted(string logText, params object[] parameters)
        {
        }

        public override void Error(string logText)
        {
        }

        public override void Error(string logText, Exception exception)
        {
        }

        public override void ErrorFormatted(string logText, params object[] parameters)
        {
        }

        public override void Fatal(string logText)
        {
        }

        public override void Fatal(string logText, Exception exception)
        {
        }

        public override void FatalFormatted(string logText, params object[] parameters)
        {
        }
    }
}
