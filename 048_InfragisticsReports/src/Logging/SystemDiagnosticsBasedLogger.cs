/*
 * Writes log messages to a shared System.Diagnostics TraceSource that starts switched off. A
 * message is written only when its level passes ShouldLogLevel and every tag of the logger has its
 * BooleanSwitch enabled. Each switch is named with an "InfragisticsReporting." prefix before the
 * tag, so standard diagnostics configuration can turn it on. The static LogLevel property reads
 * and sets the shared source's level, so it affects every instance. Levels are translated between
 * the internal LogLevel and the System.Diagnostics enums in both directions.
 */
namespace Infragistics.Reports.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;

    internal class SystemDiagnosticsBasedLogger : LoggerBase
    {
        /// <summary>
        /// Static, so all instances write to one source; SourceLevels.Off lets nothing through
        /// until LogLevel is raised.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("InfragisticsReporting", SourceLevels.Off);
        /// <summary>
        /// Per-instance cache of switches by tag, guarded by a lock on itself.
        /// </summary>
        private readonly Dictionary<string, BooleanSwitch> _logSwitchs = new Dictionary<string, BooleanSwitch>();
        private IEnumerable<BooleanSwitch> _tagSwitches;
        private string[] _tags;

        public static LogLevel LogLevel
        {
            get
            {
                return ConvertDignosticToInternalLogLevel(Source.Switch.Level);
            }

            // Setting Info stores Verbose, which reads back as Info.
            set { Source.Switch.Level = ConvertInternalToDiagnosticsLogLevel(value); }
        }

        public SystemDiagnosticsBasedLogger(string[] tags)
        {
            // Switches are created eagerly and kept, so ShouldLog reads the same objects on every
            // call.
            _tagSwitches = GetSwitch(tags);
            _tags = tags;
        }

        /// <summary>
        /// Replaces the tags and their switches; messages logged afterwards carry the new tags.
        /// </summary>
        public void Initialize(string[] tags)
        {
            _tagSwitches = GetSwitch(tags);
            _tags = tags;
        }

        public override void LogEvent(LogLevel level, string message)
        {
            

            // Level first, then tags; the message text is built only if both pass.
            if (ShouldLogLevel(level) && ShouldLog())
            {
                var eventType = ConvertInternalToDiagnosticsTraceEventType(level);
                Source.TraceEvent(eventType, 0, MessageFactory.GetMessage(_tags, message));
            }
        }

        public override void LogEvent(LogLevel level, string message, Exception exception)
        {
            if (ShouldLogLevel(level) && ShouldLog())
            {
                var eventType = ConvertInternalToDiagnosticsTraceEventType(level);
                Source.TraceEvent(eventType, 0, MessageFactory.GetMessage(_tags, message, exception));
            }
        }

        public override void LogEvent(LogLevel level, string message, params object[] parameters)
        {
            if (ShouldLogLevel(level) && ShouldLog())
            {
                TraceEventType eventType = ConvertInternalToDiagnosticsTraceEventType(level);
                // Formatted only after both checks pass; a placeholder and parameter mismatch
                // throws FormatException here.
                string messageText = string.Format(CultureInfo.CurrentCulture, message, parameters);
                Source.TraceEvent(eventType, 0, MessageFactory.GetMessage(_tags, messageText));
            }
        }

        public override bool ShouldLog()
        {
            // All must be enabled; a logger with no tags passes.
            return _tagSwitches.All(tag => tag.Enabled);
        }

        public override bool ShouldLog(string tag)
        {
            // Looks up or creates the switch, so asking about a new tag adds it to the cache.
            var tagSwitch = GetSwitch(tag);
            return tagSwitch != null && tagSwitch.Enabled;
        }

        private static TraceEventType ConvertInternalToDiagnosticsTraceEventType(Logging.LogLevel level)
        {
            switch (level)
            {
                case Logging.LogLevel.Fatal:
                    return TraceEventType.Critical;
                case Logging.LogLevel.Error:
                    return TraceEventType.Error;
                case Logging.LogLevel.Warning:
                    return TraceEventType.Warning;
                default:
                    // Info and any other level become Information events.
                    return TraceEventType.Information;
            }
        }

        private static SourceLevels ConvertInternalToDiagnosticsLogLevel(LogLevel level)
        {
            switch (level)
            {
                case Logging.LogLevel.Fatal:
                    return SourceLevels.Critical;
                case Logging.LogLevel.Error:
                    return SourceLevels.Error;
                case Logging.LogLevel.Warning:
                    return SourceLevels.Warning;
                case Logging.LogLevel.Info:
                    // Info maps to Verbose, the broadest of these levels; any other level switches
                    // the source off.
                    return SourceLevels.Verbose;
                default:
                    return SourceLevels.Off;
            }
        }

        private static LogLevel ConvertDignosticToInternalLogLevel(SourceLevels level)
        {
            switch (level)
            {
                case SourceLevels.All:
                case SourceLevels.Information:
                case SourceLevels.Verbose:
                    // Verbose, Information and All read back as Info; Off and other values read as
                    // None.
                    return Logging.LogLevel.Info;
                case SourceLevels.Critical:
                    return Logging.LogLevel.Fatal;
                case SourceLevels.Error:
                    return Logging.LogLevel.Error;
                case SourceLevels.Warning:
                    return Logging.LogLevel.Warning;
                default:
                    return Logging.LogLevel.None;
            }
        }

        private static string GetTagSwitchName(string tag)
        {
            // E.g. tag "Engine" becomes switch "InfragisticsReporting.Engine".
            return "InfragisticsReporting." + tag;
        }

        private IEnumerable<BooleanSwitch> GetSwitch(IEnumerable<string> tags)
        {
            return tags.Select(GetSwitch).ToArray();
        }

        private BooleanSwitch GetSwitch(string tag)
        {
            BooleanSwitch logSwitch;

            lock (_logSwitchs)
            {
                if (!_logSwitchs.TryGetValue(tag, out logSwitch))
                {
                    var switchName = GetTagSwitchName(tag);
                    // The switch name doubles as its description.
                    logSwitch = new BooleanSwitch(switchName, switchName);
                    _logSwitchs.Add(tag, logSwitch);
                }
            }

            return logSwitch;
        }
    }
}
