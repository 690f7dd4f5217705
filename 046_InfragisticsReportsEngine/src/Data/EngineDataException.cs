/*
 * Exception type for data-related engine failures that adds no members and passes every
 * constructor's arguments unchanged to InternalEngineException.
 */
using System;
using Infragistics.Reports;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Engine.Data
{
    [Serializable]
    public class EngineDataException : InternalEngineException
    {
        public EngineDataException() : base() { }

        public EngineDataException(string message) : base(message) { }

        public EngineDataException(string message, Exception exception) : base(message, exception) { }

        public EngineDataException(string message, EngineError engineError) : base(message, engineError) { }

        public EngineDataException(EngineError engineError) : base(engineError) { }

        /// <summary>
        /// Deserialization calls this constructor to rebuild a serialized instance, so the base
        /// class restores all state.
        /// </summary>
        protected EngineDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
