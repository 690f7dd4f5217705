using System;
using System.Diagnostics;

namespace Infragistics.Reports.Logging
{
    /// <summary>
    /// Controls what log items are reported
    /// </summary>
    public enum LogLevel : int
    {
        /// <summary>
        /// Higher values mean more detail. A level passes when it is at or below the set level, and
        /// None (0) turns logging off.
        /// </summary>
        Info = 128,
        Warning = 96,
        Error = 64,
        Fatal = 32,
        None = 0,
        Trace = 160,
    }

    /// <summary>
    /// Special tags change what is written with each event.
    /// </summary>
    internal static class LogTag
    {
        /// <summary>
        /// Means: All events reported via a logger corresponding to this tag will print Environment.StackTrace
        /// </summary>
        public const string LogStackTrace = "LogStackTrace";

        /// <summary>
        /// Means: All events reported via a logger corresponding to this tag will print <seealso cref="HighPrecisionDateTime.Ticks"/>
        /// </summary>
        public const string LogHighPrecisionTimestamp = "LogHighPrecisionTimestamp";
    }
   
}
