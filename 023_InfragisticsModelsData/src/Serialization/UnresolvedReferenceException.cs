using System;
using System.Linq;

namespace Infragistics.Models.Data.Serialization
{
    /// <summary>
    /// Exception thrown by the <see cref="DataXmlReader"/> when a stored reference to an object
    /// can not be resolved from the valid document scope.
    /// </summary>
    [Serializable]
    public class UnresolvedReferenceException : Exception
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="UnresolvedReferenceException"/> type.
        /// </summary>
        public UnresolvedReferenceException( string message ) : base( message )
        {
        }
    }
}
