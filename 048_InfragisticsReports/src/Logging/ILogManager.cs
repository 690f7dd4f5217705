using System;
using Infragistics.Reports.Client;

namespace Infragistics.Reports.Logging
{
    /// <summary>
    /// Visible for customizations as the main point where the "core engine" reports to its listeners.
    /// Listeners in this context serve the roll a log "flush" and handle the information as then see convenient.
    /// </summary>
    internal interface ILogManager
    {
        /// <summary>
        /// Check this before building expensive log messages, so that they are skipped when the
        /// level is off.
        /// </summary>
        bool ShouldLogLevel(LogLevel level);
        /// <summary>
        /// Returns a logger that adds the given tag to every event it logs.
        /// </summary>
        ILogger GetLogger(String tag);

        LogLevel LogLevel { get; set; }

        void LogEvent(LogLevel level, string[] tags, string message);
        void LogEvent(LogLevel level, string[] tags, string message, Exception exception);
        /// <summary>
        /// The message is a format string, and parameters fill its placeholders.
        /// </summary>
        void LogEvent(LogLevel level, string[] tags, string message, params object[] parameters);
    }

    internal interface ILogger
    {
        // Basics
        void LogEvent(LogLevel level, string logText);
        void LogEvent(LogLevel level, string logText, System.Exception exception);
        void LogEvent(LogLevel level, string logText, params object[] parameters);

        /// <summary>
        /// This checks against the tags of this logger only.
        /// </summary>
        bool ShouldLog(); // reports for the current tag configuration.
        bool ShouldLog(string tag); // performs the test, but doesn't impose tags on the specific event (while LogEvent does).
        bool ShouldLogLevel(LogLevel level); // reports for the current tag configuration.

        // Simplified

        void Info(string logText);
        void Info(string logText, System.Exception exception);
        void InfoFormatted(string logText, params object[] parameters);

        void Warn(string logText);
        void Warn(string logText, System.Exception exception);
        void WarnFormatted(string logText, params object[] parameters);

        void Error(string logText);
        void Error(string logText, System.Exception exception);
        void ErrorFormatted(string logText, params object[] parameters);

        void Fatal(string logText);
        void Fatal(string logText, System.Exception exception);
        void FatalFormatted(string logText, params object[] parameters);
    }
}
