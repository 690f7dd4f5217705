/*
 * Base for loggers: subclasses supply the LogEvent and ShouldLog implementations, and this class
 * adds level-named helpers that forward to them with a fixed LogLevel. The level check is
 * delegated to the global setting in LogManager, and each instance owns a MessageFactory that
 * subclasses can use to format their text.
 */
using System;

namespace Infragistics.Reports.Logging
{
    internal abstract class LoggerBase : ILogger
    {
        /// <summary>
        /// Constant source name available to subclasses; it is the same for every logger.
        /// </summary>
        protected const string TraceSourceName = "InfragisticsReporting";
        /// <summary>
        /// Created once per logger in the constructor and read through the MessageFactory property.
        /// </summary>
        private readonly MessageFactory _messageFactory;

        #region ILogger Members
        public abstract void LogEvent(LogLevel level, string message);
        public abstract void LogEvent(LogLevel level, string message, Exception exception);
        public abstract void LogEvent(LogLevel level, string message, params object[] parameters);
        public abstract bool ShouldLog();
        public abstract bool ShouldLog( string tag );
        #endregion

        protected LoggerBase()
        {
            this._messageFactory = new MessageFactory();
        }

        protected MessageFactory MessageFactory
        {
            get { return this._messageFactory; }
        }

        #region Level Checks
        /// <summary>
        /// Defers to LogManager. A level passes only when the global level is not None and the
        /// level does not rank above it in the LogLevel enum order; subclasses may override.
        /// </summary>
        public virtual bool ShouldLogLevel( LogLevel level )
        {
            return LogManager.ShouldLogLevel( level );
        }
        #endregion // Level Checks

        #region Typed Logging
        /// <summary>
        /// Each helper below only fixes the level and calls the matching LogEvent overload, so any
        /// filtering happens in the subclass's LogEvent.
        /// </summary>
        public void Info( string message )
        {
            this.LogEvent( LogLevel.Info, message );
        }

        public void Info( string message, Exception exception )
        {
            this.LogEvent( LogLevel.Info, message, exception );
        }

        /// <summary>
        /// Passes the arguments array to the params overload, leaving their use with the message to
        /// the subclass.
        /// </summary>
        public void InfoFormatted( string message, params object[] parameters )
        {
            this.LogEvent( LogLevel.Info, message, parameters );
        }

        #region Warning Logging
        public void Warn( string message )
        {
            this.LogEvent( LogLevel.Warning, message );
        }

        public void Warn( string message, Exception exception )
        {
            this.LogEvent( LogLevel.Warning, message, exception );
        }

        public void WarnFormatted( string message, params object[] parameters )
        {
            this.LogEvent( LogLevel.Warning, message, parameters );
        }
        #endregion

        #region Error Logging
        public void Error( string message )
        {
            this.LogEvent( LogLevel.Error, message );
        }

        public void Error( string message, Exception exception )
        {
            this.LogEvent( LogLevel.Error, message, exception );
        }

        public void ErrorFormatted( string message, params object[] parameters )
        {
            this.LogEvent( LogLevel.Error, message, parameters );
        }
        #endregion

        #region Fatal
        public void Fatal( string message )
        {
            this.LogEvent( LogLevel.Fatal, message );
        }

        public void Fatal( string message, Exception exception )
        {
            this.LogEvent( LogLevel.Fatal, message, exception );
        }

        public void FatalFormatted( string message, params object[] parameters )
        {
            this.LogEvent( LogLevel.Fatal, message, parameters );
        }
        #endregion
        #endregion // Typed Logging
    }
}
