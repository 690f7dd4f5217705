using System;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Serialization.Migration;

namespace Infragistics.Models.Data.Serialization
{
	/// <summary>
	/// Provides settings to control the behavior of the <see cref="DataXmlWriter"/>.
	/// </summary>
	/// <see cref="DataXmlWriter"/>
	public class DataXmlWriterSettings
	{
		/// <summary>
		/// Returns or sets the default bindings serializer used for new instances of the <see cref="DataXmlWriterSettings"/>.
		/// </summary>
		/// <remarks>
		/// <p>You can statically provide a default value for the <see cref="IDataBindingsSerializer"/> interface that will
		/// determine what binding serializer implemenation is used when new instances of the <see cref="DataXmlWriterSettings"/>.
		/// are created to persist data.  This values is the delegate interface that provides can provide a statically shared instance
		/// of the binding serializer.</p>
		/// </remarks>
		private static Func<IDataBindingsSerializer> _DefaultBindingsSerializerFactory;

		/// <summary>
		/// Instantiates a new instance of the <see cref="DataXmlWriterSettings"/> type.
		/// </summary>
		public DataXmlWriterSettings() : this( false, DataXmlFormat.ModelsXml  )
		{
		}

	    /// <summary>
	    /// Instantiates a new instance of the <see cref="DataXmlWriterSettings"/> type.
	    /// </summary>
	    public DataXmlWriterSettings( bool indented, DataXmlFormat format ) : this( indented, format, true )
	    {
	    }

        /// <summary>
        /// Instantiates a new instance of the <see cref="DataXmlWriterSettings"/> type.
        /// </summary>
		public DataXmlWriterSettings( bool indented, DataXmlFormat format, bool includeId )
		{
			// Indentation and format are stored as given; only the bindings serializer is taken
			// from shared static state.
			this.Indented = indented;
			this.Format = format;
            this.IncludeId = includeId;
			// The factory is read once, here, so changing DefaultBindingsSerializerFactory later
			// affects only settings created afterwards. With no factory set, BindingsSerializer
			// starts as null.
			this.BindingsSerializer = DefaultBindingsSerializerFactory != null ? DefaultBindingsSerializerFactory() : null;
		}
		
        /// <summary>
        /// Returns or sets the default bindings serializer used for new instances of the <see cref="DataXmlWriterSettings"/>.
        /// </summary>
        /// <remarks>
        /// <p>You can statically provide a default value for the <see cref="IDataBindingsSerializer"/> interface that will
        /// determine what binding serializer implemenation is used when new instances of the <see cref="DataXmlWriterSettings"/>.
        /// are created to persist data.  This values is the delegate interface that provides can provide a statically shared instance
        /// of the binding serializer.</p>
        /// </remarks>
        public static Func<IDataBindingsSerializer> DefaultBindingsSerializerFactory
        {
            // This is one process-wide value with no locking, so it is meant to be set once at
            // startup before any settings objects are created.
            get { return _DefaultBindingsSerializerFactory; }
            set { _DefaultBindingsSerializerFactory = value; }
        }

		/// <summary>
		/// Returns or sets a module instance that can handle serializing extended
		/// data in a plug-in way.
		/// </summary>
		public IDataCustomWriter CustomWriter { get; set; }

	    /// <summary>
	    /// Gets or sets the collection of bindings containers that are being stored
	    /// external to the model.  
	    /// </summary>
	    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Is easier to set an array than load a list.")]
	    public DataDocument[] ExternalDocuments { get; set; }

        /// <summary>
        /// Returns or sets a value determining the expected output format for the written content of the
        /// DataXmlWriter.
        /// </summary>
        /// <value>Default is <see cref="Serialization.DataXmlFormat.ModelsXml"/>.</value>
        /// <see cref="Serialization.DataXmlFormat"/>
        public DataXmlFormat Format { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether identifiers will be generated automatically using a unique id
        /// generator as the data is being serialized.
        /// </summary>
        /// <value>True to indicate that identifers should be generated; otherwise false to use default behavior.</value>
        public bool GenerateId { get; set; }

        /// <summary>
        /// Returns or sets a value indicating whether serialized content will have formatting/indentation 
        /// applied to it to make the content easier to read.
        /// </summary>
        public bool Indented { get; set; }

		/// <summary>
		/// Returns or sets the <see cref="IDataBindingsSerializer"/> instance used to serialize and
		/// deserialize the bindings for the model.
		/// </summary>
		public IDataBindingsSerializer BindingsSerializer { get; set; }

        /// <summary>
        /// Returns or sets the <see cref="IDataReferenceListener"/> used to listen for references
        /// being serialized.
        /// </summary>
        /// <seealso cref="Serialization.IDataReferenceListener"/>
        public IDataReferenceListener ReferenceListener { get; set; }

        /// <summary>
        /// Returns or sets the delegate that determines if a DataObject should be written out as a reference.
        /// </summary>
        /// <seealso cref="Serialization.IDataReferenceListener"/>
        public Func<DataObject, bool> WriteAsReference { get; set; }

        /// <summary>
        /// Returns or sets a value indicating whether identifiers should be persisted with a serialized model.
        /// </summary>
        /// <value>True to include identifiers; otherwise false to exclude identifiers.</value>
        /// <remarks>
        /// <p class="body">
        /// The value of this property will only be honored by the <see cref="DataModelWriter"/>.  The <see cref="DataXmlWriter"/>
        /// will always require ids because of its dependancy on the ids to determine how to write content.
        /// </p>
        /// </remarks>
        /// <see cref="DataModelWriter"/>
        public bool IncludeId { get; set; }
	}
}
