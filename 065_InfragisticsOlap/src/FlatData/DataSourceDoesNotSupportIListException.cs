using System;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Represents errors that occur when an item used for OLAP data generation is not of IList type.
    /// </summary>
    public class DataSourceDoesNotSupportIListException : Exception
    {
        #region Ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceDoesNotSupportIListException" /> class. 
        /// </summary>
        public DataSourceDoesNotSupportIListException()
            : base(OlapResources.GetString("DataSourceDoesNotSupportIListException"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceDoesNotSupportIListException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public DataSourceDoesNotSupportIListException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceDoesNotSupportIListException" />  class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <remarks>
        /// This constructor is called at run time to create a new exception that is thrown when a nonfatal exception occurs. The inner exception passed to this method provides additional information about the exception that was caught. The current exception was raised in the catch block that handled the inner exception.
        /// An exception that is thrown as a direct result of a previous exception should include a reference to the previous exception in the InnerException property. The InnerException property returns the same value that is passed into the constructor, or null if the InnerException property does not supply the inner exception value to the constructor.
        /// </remarks>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception or a null reference.</param>
        public DataSourceDoesNotSupportIListException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion // Ctors
    }
}
