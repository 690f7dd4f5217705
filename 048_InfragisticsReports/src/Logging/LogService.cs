using System.Collections.Generic;
using System.IO;

namespace Infragistics.Reports.Logging
{
    internal static class LogService
    {
        #region Private Members
        /// <summary>
        /// An in-memory log; the writer wraps this stream and must be replaced together with it.
        /// </summary>
        private static MemoryStream _log = new MemoryStream();
        private static StreamWriter _logWriter = new StreamWriter(_log);
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns true or false indicating if logging is enabled or not
        /// </summary>
        public static bool IsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a collection of tags corresponding to the code that should be logged
        /// </summary>
        public static IEnumerable<string> EnabledTags
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets flag indicating whether to log additional info, e.g. whether a method scope is entered/exited.
        /// </summary>
        public static bool LogAdditionalInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets flag indicating whether to write the call stack in a messages.log file.
        /// </summary>
        public static bool LogCallStack
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the log level for the log service.
        /// </summary>
        public static LogLevel LogLevel
        {
            get { return LogManager.LogLevel; }
            set { LogManager.LogLevel = value; }
        }

        /// <summary>
        /// The property reads _log each time, so after ResetLog callers get the new stream.
        /// </summary>
        public static MemoryStream LoggedStream { get { return _log; } }

        #endregion

        /// <summary>
        /// The old stream is dropped, not cleared, so earlier references keep the old content.
        /// </summary>
        public static void ResetLog()
        {
            _log = new MemoryStream();
            _logWriter = new StreamWriter(_log);
        }

        internal static void WriteMessage(string message)
        {
            _logWriter.WriteLine(message);
            // Flush after each line so LoggedStream holds every message as soon as it is written.
            _logWriter.Flush();
        }
    }
}
