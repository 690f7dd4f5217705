using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Logging
{
    /// <summary>
    /// A public manager for loggers.
    /// </summary>
    /// <remarks>
    /// The LogManager class allows users to get access to an ILogger instance that can write log messages.
    /// </remarks>
    internal static class LogManager
    {
        private static readonly object _tagLoggerLock = new object();
        /// <summary>
        /// The set comparer makes tag order and duplicate tags irrelevant: ("a","b") and
        /// ("b","a","a") share one logger.
        /// </summary>
        private static readonly Dictionary<HashSet<string>, ILogger> _tagLoggers = new Dictionary<HashSet<string>, ILogger>(HashSet<string>.CreateSetComparer());
        private static LoggerFactory _factory;

        #region Properties
        /// <summary>
        /// Configures the <see cref="LogLevel"/> of all loggers.
        /// </summary>
        public static LogLevel LogLevel
        {
            // The level lives on SystemDiagnosticsBasedLogger and is shared by all loggers.
            get { return SystemDiagnosticsBasedLogger.LogLevel; }
            set { SystemDiagnosticsBasedLogger.LogLevel = value; }
        }

        /// <summary>
        /// Determines which logger type to use
        /// </summary>
        public static bool IsRemoteLog { get; set; }
        #endregion

        #region Get Logger
        /// <summary>
        /// Gets an instance of a logger with the specified tags.
        /// </summary>
        /// <param name="tags">The tags to associate with the logger.</param>
        /// <returns></returns>
        /// <remarks>
        /// Based on configuration this logger can write to a file or display a debugger window.        
        /// </remarks>
        public static ILogger GetLogger(params string[] tags)
        {
            ILogger logger;
            lock (_tagLoggerLock)
            {
                // Lookup and insert happen under one lock, so concurrent callers with the same
                // tags get one cached logger.
                if (!_tagLoggers.TryGetValue(new HashSet<string>(tags), out logger))
                {
                    if (IsRemoteLog)
                    {
                        // The remote path needs SetRemoteLoggerFactory to have been called first;
                        // otherwise _factory is null.
                        logger = _factory.GetLogger(tags);
                    }
                    else
                    {
                        logger = new SystemDiagnosticsBasedLogger(tags.ToArray());
                    }
                    // A new set is built for the key so the caller's array is not kept as the key.
                    _tagLoggers.Add(new HashSet<string>(tags), logger);
                }
            }
            return logger;
        }
        #endregion // Get Logger

        #region Level checks

        /// <summary>
        /// Returns whether input logging level can be logged
        /// </summary>
        /// <param name="level">Desired logging level</param>
        /// <returns>True or false</returns>
        public static bool ShouldLogLevel(LogLevel level)
        {
            // Lower levels compare as more severe: a level passes when it is not above the
            // configured one, and None turns logging off.
            return LogLevel != LogLevel.None && !(LogLevel < level);
        }

        #endregion // Level Checks

        #region LogEvent(LogLevel level, string[] tags, string message, Exception exception = null, params object[] parameters)

        public static void LogEvent(LogLevel level, string[] tags, string message)
        {
            GetLogger(tags).LogEvent(level, message);
        }

        public static void LogEvent(LogLevel level, string[] tags, string message, Exception exception)
        {
            GetLogger(tags).LogEvent(level, message, exception);
        }

        public static void LogEvent(LogLevel level, string[] tags, string message, params object[] parameters)
        {
            GetLogger(tags).LogEvent(level, message, parameters);
        }
        #endregion // LogEvent

        #region Factory
        public static void SetRemoteLoggerFactory(LoggerFactory factory)
        {
            _factory = factory;
        }
        #endregion
    }
}
