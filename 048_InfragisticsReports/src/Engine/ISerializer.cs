using System.Linq;
using System.IO;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Represents a a mechanism for serialization of objects of a certain type to and from streams.
    /// </summary>
    /// <typeparam name="T">The type of the object that will be serialized.</typeparam>
    public interface ISerializer<T>
    {
        /// <summary>
        /// The stream is written from its current position, and the caller keeps ownership of it.
        /// </summary>
        void Serialize(Stream stream, T value);

        /// <summary>
        /// Reads one value, starting from the stream's current position.
        /// </summary>
        T Deserialize(Stream stream);
    }

}
