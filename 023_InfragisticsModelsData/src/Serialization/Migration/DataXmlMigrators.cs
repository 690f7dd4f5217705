using System;
using System.Xml;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

namespace Infragistics.Models.Data.Serialization.Migration
{
    /// <summary>
    /// A class that allows data serialized at one version to be migrated to a later version of data.
    /// </summary>
    public abstract class DataXmlReaderMigrator : IDataXmlReaderMigrator, IDataXmlMigrator
    {
        /// <summary>
        /// Instantiates a new <see cref="DataXmlReaderMigrator"/>.
        /// </summary>
        /// <param name="typeName">The type that the migrator supports.</param>
        /// <param name="sourceVersion">The version of data that is supported by the migrator.</param>
        /// <param name="targetVersion">The version of data that will be the output of the migrator.</param>
        protected DataXmlReaderMigrator(string typeName, string sourceVersion, string targetVersion)
        {
            // These three values are the key the manager uses: TypeName picks the entry,
            // SourceVersion is the lookup key, and TargetVersion becomes the next version to look
            // up.
            TypeName = typeName;
            SourceVersion = sourceVersion;
            TargetVersion = targetVersion;
        }

        /// <summary>
        /// Migrates the data from one version to a specific version, making assumptions about semantics.
        /// </summary>
        /// <param name="source">The source XML reader positioned on the root element of the object to be migrated.</param>
        /// <param name="provider">The provider from which external documents can be retrieved.</param>
        /// <returns>An XML reader that contains the migrated data.</returns>
        public abstract XmlReader Migrate(XmlReader source, IDataDocumentProvider provider);

        /// <summary>
        /// Gets the type that the migrator applies to.
        /// </summary>
        public string TypeName { get; private set; }
        /// <summary>
        /// Gets the asserted version of the data that the migrator supports as input.
        /// </summary>
        public string SourceVersion { get; private set; }
        /// <summary>
        /// Gets the target version that the migrator promises data will be migrated to.
        /// </summary>
        public string TargetVersion { get; private set; }
    }

    /// <summary>
    /// A class that can migrate data from one version to another using <see cref="XDocument"/> objects.
    /// </summary>
    public abstract class DataXmlDomMigrator : IDataXmlDomMigrator, IDataXmlMigrator
    {
        /// <summary>
        /// Instantiates a new <see cref="DataXmlDomMigrator"/>.
        /// </summary>
        /// <param name="typeName">The type that the migrator supports.</param>
        /// <param name="sourceVersion">The version of data that is supported by the migrator.</param>
        /// <param name="targetVersion">The version of data that will be the output of the migrator.</param>
        protected DataXmlDomMigrator(string typeName, string sourceVersion, string targetVersion)
        {
            // The same keying rules apply as for reader migrators; the two kinds can be chained
            // freely for one type.
            TypeName = typeName;
            SourceVersion = sourceVersion;
            TargetVersion = targetVersion;
        }

        /// <summary>
        /// Migrates the data by manipulating its LINQ to XML DOM representation.
        /// </summary>
        /// <param name="source">The source as a <see cref="XDocument"/> contraining the serialized content.</param>
        /// <param name="provider">The provider from which external documents can be retrieved.</param>
        /// <returns>A <see cref="XDocument"/> that performs any migration to bring the data to its target version.</returns>
        public abstract XDocument Migrate(XDocument source, IDataDocumentProvider provider);

        /// <summary>
        /// Gets the type that the migrator applies to.
        /// </summary>
        public string TypeName { get; private set; }
        /// <summary>
        /// Gets the asserted version of the data that the migrator supports as input.
        /// </summary>
        public string SourceVersion { get; private set; }
        /// <summary>
        /// Gets the target version that the migrator promises data will be migrated to.
        /// </summary>
        public string TargetVersion { get; private set; }
    }

    /// <summary>
    /// Provides a subset of the DataXmlReader's services.
    /// </summary>
    public class DataMigrationServices : IDataDocumentProvider
    {
        /// <summary>
        /// This object is handed to a delegate migrator and only gives read access to the
        /// document's namespace declarations and its document provider.
        /// </summary>
        private readonly IDataDocumentProvider _provider;
        private readonly Dictionary<string, XNamespace> _namespaces;
        private readonly XNamespace _defaultNamespace;

        /// <summary>
        /// Instantiates a new <see cref="DataMigrationServices"/> object.
        /// </summary>
        /// <param name="provider">An <see cref="IDataDocumentProvider"/> that can supply external objects.</param>
        /// <param name="namespaces">A namespace to assembly name map.</param>
        /// <param name="defaultNamespace">The default XML namespace of the document.</param>
        public DataMigrationServices(IDataDocumentProvider provider, Dictionary<string, XNamespace> namespaces, XNamespace defaultNamespace)
        {
            _provider = provider;
            _namespaces = namespaces;
            _defaultNamespace = defaultNamespace;
        }

        /// <summary>
        /// Gets the default namespace of the serialized data.
        /// </summary>
        public XNamespace DefaultNamespace
        {
            get { return _defaultNamespace; }
        }

        /// <summary>
        /// Indexes an XML namespace by assembly name/namespace key that appears in the serialized data.
        /// </summary>
        /// <param name="namespaceName">The assembly name/namespace key.</param>
        /// <returns>The XML namespace registered for the key.</returns>
        public XNamespace this[string namespaceName]
        {
            // The dictionary indexer throws KeyNotFoundException when the key was not declared on
            // the document's root element.
            get { return _namespaces[namespaceName]; }
        }

        /// <summary>
        /// Gets the external document.
        /// </summary>
        /// <param name="id">The identifier of the document.</param>
        /// <param name="version">The required version of the document.</param>
        /// <returns>An open stream.</returns>
        public Stream GetDocument(Guid id, string version)
        {
            // Forwards straight to the provider given at construction; if that provider is null
            // this call fails.
            return _provider.GetDocument(id, version);
        }
    }
}
