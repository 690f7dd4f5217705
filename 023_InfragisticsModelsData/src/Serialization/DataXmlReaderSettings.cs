namespace Infragistics.Models.Data.Serialization
{
    using System.Diagnostics.CodeAnalysis;
    using Infragistics.Models.Data.Serialization.Migration;
    using System;

    /// <summary>
    /// A class which describes the settings for the <see cref="DataXmlReader"/> class.
    /// </summary>
    /// <capability group="DataObjectCustomReaders;0">
    /// <para>
    /// The <see cref="DataXmlReaderSettings"/> class provides settings used
    /// to control the behavior of the <see cref="DataXmlReader"/> class.
    /// </para>
    /// <para>
    /// Building XML readers requires the use of a <see cref="DataXmlReaderSettings"/>
    /// class.
    /// </para>
    /// </capability>
    /// <seealso cref="DataObject.LoadXml(string)"/>
    /// <seealso cref="DataObject.LoadXml(System.Xml.XmlReader, DataXmlReaderSettings)"/>
    /// <seealso cref="DataXmlReader"/>
    /// <seealso cref="DataXmlReader.Create(System.IO.TextReader, System.Func&lt;DataXmlReaderSettings>)"/>
    public class DataXmlReaderSettings
    {
        #region Fields

        /// <summary>
        /// This is static, so one factory is shared by every settings instance in the application
        /// domain.
        /// </summary>
        private static Func<IDataBindingsSerializer> _DefaultBindingsSerializerFactory;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataXmlReaderSettings"/> class.
        /// </summary>
        /// <capability group="DataObjectCustomWriters;0">
        /// <para>
        /// Please see the intro topic for the <see cref="DataXmlReaderSettings"/> class for additional details
        /// on how to use this constructor.
        /// </para>
        /// </capability>
        public DataXmlReaderSettings()
            : this(DataXmlFormat.ModelsXml)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataXmlReaderSettings"/> class.
        /// </summary>
        /// <param name="format">Specifies the requested format.</param>
        /// <capability group="DataObjectCustomWriters;0">
        /// <para>
        /// Please see the intro topic for the <see cref="DataXmlReaderSettings"/>
        /// class for additional details on how to use this constructor.
        /// Note that setting your format to <see cref="DataXmlFormat.Any"/> opts to
        /// use the format specified in the XML itself.
        /// </para>
        /// </capability>
        public DataXmlReaderSettings(DataXmlFormat format)
        {
            // The parameterless constructor passes ModelsXml here. DataXmlFormat.Any means the
            // reader uses the format stated in the XML itself.
            Format = format;

            // The factory is read only once, when the instance is constructed. Changing
            // DefaultBindingsSerializerFactory later does not affect settings that already exist.
            // A null factory leaves BindingsSerializer null until it is set explicitly.
            BindingsSerializer = DefaultBindingsSerializerFactory != null ?
                DefaultBindingsSerializerFactory() : null;
        }
        #endregion Constructor

        #region Propertie(s)

        /// <summary>
        /// Gets or sets a factory lambda method which will return
        /// a reusable <see cref="IDataBindingsSerializer"/> instance with a static set of visuals 
        /// to concrete type mappings cached.
        /// </summary>
        public static Func<IDataBindingsSerializer> DefaultBindingsSerializerFactory
        {
            get
            {
                return _DefaultBindingsSerializerFactory;
            }
            set
            {
                // Assigning null turns off the default, and instances created afterwards start
                // without a bindings serializer.
                _DefaultBindingsSerializerFactory = value;
            }
        }

        /// <summary>
        /// Gets or sets a custom reader which the
        /// <see cref="DataXmlReader"/> should use. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// You can use this to define how your own custom data gets read.
        /// </para>
        /// </remarks>
        public IDataCustomReader CustomReader
        {
            get;
            set;
        }

        /// <summary>
        /// The external document or documents.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Is easier to set an array than load a list.")]
        public DataDocument[] ExternalDocuments
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the format to use when reading.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This will typically be based on what is available.
        /// </para>
        /// </remarks>
        public DataXmlFormat Format
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an <see cref="IDataReferenceCollector"/>
        /// to use as new referenced documents are collected.
        /// </summary>
        public IDataReferenceCollector ReferenceCollector
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bindings serializer used
        /// to map visuals to logic. 
        /// </summary>
        public IDataBindingsSerializer BindingsSerializer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a migration provider that can be used to 
        /// find the context needed to promote a DataObject.
        /// </summary>
        public IDataDocumentProvider DocumentProvider
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a migration manager that will manage
        /// which types of documents are migrated on reading.
        /// </summary>
        public DataMigrationManager MigrationManager
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether
        /// to force a revision number migration
        /// </summary>
        public bool ForceMigrationCheck
        {
            get;
            set;
        }

        #endregion Propertie(s)

        #region Method(s)
        #region Public

        /// <summary>
        /// Creates a new copy of this instance.
        /// </summary>
        /// <returns>A new copy of this instance.</returns>
        public DataXmlReaderSettings Clone()
        {
            // The object initializer runs after the parameterless constructor, so the default
            // factory is invoked first and its result is then replaced by this instance's
            // BindingsSerializer, even when that value is null. The array, reader, collector and
            // serializer are shared by reference with this instance, not duplicated, so changing
            // an element of ExternalDocuments affects both copies.
            return new DataXmlReaderSettings()
            {
                CustomReader = this.CustomReader,
                ExternalDocuments = this.ExternalDocuments,
                Format = this.Format,
                ReferenceCollector = this.ReferenceCollector,
                BindingsSerializer = this.BindingsSerializer,
                DocumentProvider = this.DocumentProvider,
                MigrationManager = this.MigrationManager,
                ForceMigrationCheck = this.ForceMigrationCheck
            };
        }
        #endregion Public
        #endregion Method(s)
    }
}
