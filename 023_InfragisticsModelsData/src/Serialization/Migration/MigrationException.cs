using System;
using System.Runtime.Serialization;

namespace Infragistics.Models.Data.Serialization.Migration
{
    /// <summary>
    /// Represents an exception that occurs during processing of a migrator or migration.
    /// </summary>
    [Serializable]
    public class MigrationException : Exception
    {
        /// <summary>
        /// Stored separately from the message so callers can branch on the error kind without
        /// parsing the text.
        /// </summary>
        private readonly MigrationError _error;

        /// <summary>
        /// Instantiates a new <see cref="MigrationException"/>.
        /// </summary>
        /// <param name="error">The reason for the exception.</param>
        /// <param name="message">The message of the exception (and validation code) that can be localized in string resources.</param>
        public MigrationException( MigrationError error, string message )
            : base( message )
        {
            _error = error;
        }

        public MigrationException( string message )
            : base( message )
        {
        }

        public MigrationException( string message, Exception innerException )
            : base( message, innerException )
        {
        }

        /// <summary>
        /// Gets the specific reason for the exception from the general set of errors.
        /// </summary>
        public MigrationError Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Responsible for serializing the exception to a byte stream.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData( SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
        {
            base.GetObjectData( info, context );

            // The error code is added after the base data so that it survives serialization. There
            // is no matching deserialization constructor here to read it back.
            info.AddValue( "Error", this.Error );
        }
    }
}
