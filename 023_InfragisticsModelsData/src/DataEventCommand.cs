using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Represents a command that should be invoked when a certain event occurs - the `DataEventCommand` does not need any parameters to be initialized.
    /// </summary>
    [GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public abstract class DataEventCommand : DataObject
    {
        #region Public Static Fields...
        /// <summary>
        /// Defines the DataType (meta-information) of the DataEventCommand type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Data", 
            "DataEventCommand", 
            DataTypeKind.CompositeType, 
            typeof(DataEventCommand),
            typeof(DataObject), 
            (Type[])null, 
            DataObjectImpl.ThrowCreateInstanceNotSupported, 
            (Action<DataType, DataCollection<DataMember>>)null, 
            serializer: new DataEventCommandSerializer());
        #endregion Public Static Fields...

        #region Public Methods...
        /// <summary>
        /// Performs the command action in the specified environment.
        /// </summary>
        /// <param name="source">An object that invokes the the command.</param>
        /// <param name="args">An environment arguments for the command.</param>
        /// <remarks><para>Do not invoke the command directly, instead invoke it indirectly by raising the data event it is attached to.</para></remarks>
        public abstract void Invoke(object source, object args);
        #endregion Public Methods...

        #region Public...
        /// <summary>
        /// Creates a new instance of the <see cref="DataEventCommand"/> class.
        /// </summary>
        public DataEventCommand()
        {
        }
        /// <summary>
        /// Returns the DataType (meta-information) about the DataEventCommand type.
        /// </summary>
        /// <returns>The DataEventCommand type meta-information.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion Public...

    }

    /// <summary>
    /// Implements string to <see cref="DataEventCommand"/> and back serialization.
    /// </summary>
    public class DataEventCommandSerializer : DataSerializer
    {
        static IDataEventCommandSerializer _Serializer;

        /// <summary>
        /// Configure serializer instance to use when converting event commands to string and back.
        /// </summary>
        /// <param name="serializer">IDataEventCommandSerializer instance to use.</param>
        public static void Configure(IDataEventCommandSerializer serializer)
        {
            _Serializer = serializer;
        }


        /// <summary>
        /// Converts a string value to an DataEventCommand instance. Deserializes an DataEventCommand object from a string.
        /// </summary>
        /// <param name="type">The type of the object to convert the string to.</param>
        /// <param name="value">String value to convert.</param>
        /// <returns>An object of the specified type that is the result of the conversion.</returns>
        public override object ObjectFromString(DataType type, string value)
        {
            if (null == _Serializer)
                throw new InvalidOperationException(SR.DataEventCommandSerializerNotDefined);

            return _Serializer.Deserialize(value);
        }
        /// <summary>
        /// Converts an DataEventCommand object to a <see cref="System.String"/>.
        /// </summary>
        /// <param name="type">The type of the object. </param>
        /// <param name="obj">The object to convert to a string representation.</param>
        /// <returns>A string representation of the object.</returns>
        public override string ObjectToString(DataType type, object obj)
        {
            if (null == _Serializer)
                throw new InvalidOperationException(SR.DataEventCommandSerializerNotDefined);

            return _Serializer.Serialize((DataEventCommand)obj);
        }
    }
}
