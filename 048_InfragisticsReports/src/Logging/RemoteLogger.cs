/*
 * Forwards every ILogger call unchanged to a base logger set by ConfigureLogger. It derives from
 * MarshalByRefObject, so callers in another application domain reach it through a proxy. All
 * members are virtual, letting a subclass such as DummyLogger replace the forwarding.
 * ConfigureLogger has to run before any other member, since each one dereferences the stored base
 * logger.
 */
namespace Infragistics.Reports.Logging
{
    using System;

    internal class RemoteLogger : MarshalByRefObject, ILogger
    {
        /// <summary>
        /// A null lease means the remoting runtime never expires this object, so a long-lived proxy
        /// keeps working.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Null until ConfigureLogger runs; calls made earlier throw NullReferenceException.
        /// </summary>
        private ILogger _baseLogger;

        public virtual void ConfigureLogger(ILogger baseLogger)
        {
            // Calling again replaces the target for all later calls.
            _baseLogger = baseLogger;
        }

        public virtual void LogEvent(LogLevel level, string message)
        {
            _baseLogger.LogEvent(level, message);
        }

        public virtual void LogEvent(LogLevel level, string message, Exception exception)
        {
            _baseLogger.LogEvent(level, message, exception);
        }

        public virtual void LogEvent(LogLevel level, string message, params object[] parameters)
        {
            // The format text and parameters are passed on unformatted.
            _baseLogger.LogEvent(level, message, parameters);
        }

        public virtual bool ShouldLog()
        {
            // Checks come from the same base logger that writes, so both agree.
            return _baseLogger.ShouldLog();
        }

        public virtual bool ShouldLog(string tag)
        {
            return _baseLogger.ShouldLog(tag);
        }

        public virtual bool ShouldLogLevel(LogLevel level)
        {
            return _baseLogger.ShouldLogLevel(level);
        }

        public virtual void Info(string message)
        {
            _baseLogger.Info(message);
        }

        public virtual void Info(string message, Exception exception)
        {
            _baseLogger.Info(message, exception);
        }

        public virtual void InfoFormatted(string message, params object[] parameters)
        {
            _baseLogger.InfoFormatted(message, parameters);
        }

        public virtual void Warn(string message)
        {
            _baseLogger.Warn(message);
        }

        public virtual void Warn(string message, Exception exception)
        {
            _baseLogger.Warn(message, exception);
        }

        public virtual void WarnFormatted(string message, params object[] parameters)
        {
            _baseLogger.WarnFormatted(message, parameters);
        }

        public virtual void Error(string message)
        {
            _baseLogger.Error(message);
        }

        public virtual void Error(string message, Exception exception)
        {
            _baseLogger.Error(message, exception);
        }

        public virtual void ErrorFormatted(string message, params object[] parameters)
        {
            _baseLogger.ErrorFormatted(message, parameters);
        }

        public virtual void Fatal(string message)
        {
            _baseLogger.Fatal(message);
        }

        public virtual void Fatal(string message, Exception exception)
        {
            _baseLogger.Fatal(message, exception);
        }

        public virtual void FatalFormatted(string message, params object[] parameters)
        {
            _baseLogger.FatalFormatted(message, parameters);
        }
    }
}
