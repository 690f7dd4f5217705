using System;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Represents errors that occur when an item used for OLAP data generation is not valid.
    /// </summary>
    public class InvalidEnumeratorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidEnumeratorException"/> class.
        /// </summary>
        public InvalidEnumeratorException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidEnumeratorException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public InvalidEnumeratorException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidEnumeratorException"/> class with a specified error message and a reference to the one inner exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception or a null reference.</param>
        public InvalidEnumeratorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
