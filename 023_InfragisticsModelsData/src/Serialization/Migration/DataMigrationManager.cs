using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
#if !WINDOWS_PHONE
using Windows = System.Windows;
#endif

namespace Infragistics.Models.Data.Serialization.Migration
{
    /// <summary>
    /// Handles mapping between incompatable versions of data being persisted.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The <see cref="DataMigrationManager"/> is used to help resolve issues that occur as the <see cref="DataObject"/>s are persisted
    /// between versions.  Because changes to schema are often necessary in a version change the <see cref="DataMigrationManager"/>
    /// supports the registering <see cref="IDataXmlMigrator"/> instances that return compatable formats that can be serialized back
    /// into the <see cref="DataObject"/>.
    /// </p>
    /// <p class="body"> 
    /// As data is registered with the <see cref="DataMigrationManager"/> it contains mutiple possible routes to migrate the data from
    /// one format to another.  When the data is migrated using the <see cref="DataMigrationManager"/> any number of individual
    /// version migrations may be applied until the resulting format matces the expected format.
    /// </p>
    /// </remarks>
    public class DataMigrationManager
    {
        /// <summary>
        /// Represents a valid version value that will automatically migrate the data until it reaches the last known
        /// version.
        /// </summary>
        /// <remarks>
        /// Any values passed to the <c>toVersion</c> the <see cref="Migrate(XmlReader, IDataDocumentProvider, string, string, string)"/>
        /// method will trigger a migration until the most recently registered version is reached.
        /// </remarks>
        public const string LastVersion = "";

        /// <summary>
        /// A value that can be passed to <see cref="Register(string, string, string, Action&lt;XDocument, DataMigrationServices&gt;)"/>
        /// to indicate that the migration is valid for any type which is useful for bulk changes such as XML namespaces.
        /// </summary>
        public const string AnyType = "";

        private readonly IDictionary<string, RegistryEntry> _mappers = new Dictionary<string, RegistryEntry>();

        /// <summary>
        /// Migrates the data to the <see cref="LastVersion"/>.
        /// </summary>
        /// <param name="reader">The input reader for the DOM.</param>
        /// <param name="provider">The provider that is able to locate data.</param>
        /// <param name="typeName">The name of the type being migrated.</param>
        /// <param name="fromVersion">The migration registered to migrate from this version to the last version and all applicable values in betweend.</param>
        /// <returns>An XML reader containing the data in the <see cref="LastVersion"/>.</returns>
        public XmlReader Migrate( XmlReader reader, IDataDocumentProvider provider, string typeName, string fromVersion )
        {
            return this.Migrate( reader, provider, typeName, fromVersion, LastVersion );
        }

        /// <summary>
        /// Migrates the data to a specific version using registered migrators.
        /// </summary>
        /// <param name="reader">The input reader for the DOM.</param>
        /// <param name="provider">The provider that is able to locate data.</param>
        /// <param name="typeName">The name of the type being migrated.</param>
        /// <param name="fromVersion">The original version 'from' value.</param>
        /// <param name="toVersion">The goal of the migration as the 'to' version value.</param>
        /// <returns>An XML reader containing the data in the <c>toVersion</c>.</returns>
        public XmlReader Migrate( XmlReader reader, IDataDocumentProvider provider, string typeName, string fromVersion, string toVersion )
        {
            RegistryEntry entry;

            if ( this._mappers.TryGetValue( typeName, out entry ) || this._mappers.TryGetValue( AnyType, out entry ) )
            {
                string version = fromVersion;

                XmlReader currentReader = reader;
                XDocument currentDocument = null;

                while ( version != toVersion )
                {
                    IDataXmlMigrator migrator;
                    if ( !entry.TryGet( version, out migrator ) )
                    {
                        if ( toVersion == LastVersion && version != fromVersion )
                        {
                            break;
                        }

                        throw new MigrationException( MigrationError.NoAvailableMigrationPath, SR.NoAvailableMigrationPathFromTo( version, toVersion, fromVersion ) );
                    }

                    var domMigrator = migrator as IDataXmlDomMigrator;
                    if ( domMigrator != null )
                    {
                        if ( currentDocument == null )
                        {
                            currentDocument = XDocument.Load( currentReader );
                            currentReader = null;
                        }

                        currentDocument = domMigrator.Migrate( currentDocument, provider );
                    }
                    else
                    {
                        var readerMigrator = migrator as IDataXmlReaderMigrator;

                        if ( currentReader == null )
                        {
                            currentReader = currentDocument.CreateReader();
                            currentDocument = null;
                        }

                        currentReader = readerMigrator.Migrate( currentReader, provider );
                    }

                    version = migrator.TargetVersion;
                }

                return currentReader ?? currentDocument.CreateReader();
            }

            throw new MigrationException( MigrationError.NoAvailableMigrationPath, SR.NoAvailableMigrationPathFromTo( fromVersion, toVersion, fromVersion ) );
        }

        /// <summary>
        /// Registers an <see cref="IDataXmlDomMigrator"/> for reuse.
        /// </summary>
        /// <param name="mapper">Mapper object to registry.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We only allow specific subtypes of the xml migrator")]
        public void Register( IDataXmlReaderMigrator mapper )
        {
            this.Register( (IDataXmlMigrator)mapper );
        }

        /// <summary>
        /// Registers an <see cref="IDataXmlReaderMigrator"/> for reuse.
        /// </summary>
        /// <param name="mapper">Mapper object to registry.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We only allow specific subtypes of the xml migrator")]
        public void Register( IDataXmlDomMigrator mapper )
        {
            this.Register( (IDataXmlMigrator)mapper );
        }

        /// <summary>
        /// Registers an action as an <see cref="IDataXmlDomMigrator"/> that can work with the <see cref="XDocument"/> only.
        /// </summary>
        /// <param name="typeName">The type name that the migrator supports.</param>
        /// <param name="fromVersion">The version that the data to be migrated comes from.</param>
        /// <param name="toVersion">The intended output version from the migration.</param>
        /// <param name="migrator">A delegate that performs the migration on the given document.</param>
        public void Register( string typeName, string fromVersion, string toVersion, Action<XDocument, DataMigrationServices> migrator )
        {
            this.Register( (IDataXmlDomMigrator)new DataXmlDomMigratorByDelegate( typeName, fromVersion, toVersion, migrator ) );
        }

        /// <summary>
        /// Registers an XSLT resource as an <see cref="IDataXmlReaderMigrator"/> that will be used to migrate content.
        /// </summary>
        /// <param name="typeName">The type name that the migrator supports.</param>
        /// <param name="fromVersion">The version that the data to be migrated comes from.</param>
        /// <param name="toVersion">The intended output version from the migration.</param>
        /// <param name="xsltResourceName">Name of the embedded XSLT resource containing the transformer.</param>
        /// <param name="xsltResourceAssembly">Assembly containing the embedded XSLT transformer.</param>
        public void Register( string typeName, string fromVersion, string toVersion, string xsltResourceName, Assembly xsltResourceAssembly )
        {
            this.Register( (IDataXmlReaderMigrator)new DataXmlReaderMigratorXslt( typeName, fromVersion, toVersion, xsltResourceName, xsltResourceAssembly ) );
        }

        private void Register( IDataXmlMigrator mapper )
        {
            RegistryEntry entry;

            if ( !this._mappers.TryGetValue( mapper.TypeName, out entry ) )
            {
                this._mappers.Add( mapper.TypeName, new RegistryEntry( mapper ) );
            }
            else
            {
                entry.Add( mapper );
            }
        }

        private struct RegistryEntry
        {
            private readonly string _typeName;
            
            private readonly Dictionary<string, IDataXmlMigrator> _migrators;

            public RegistryEntry( IDataXmlMigrator migrator )
            {
                _typeName = migrator.TypeName;
                _migrators = new Dictionary<string, IDataXmlMigrator>();
                this.Add( migrator );
            }

            public void Add( IDataXmlMigrator migrator )
            {
                _migrators.Add( migrator.SourceVersion, migrator );
            }

            public bool TryGet( string sourceVersion, out IDataXmlMigrator migrator )
            {
                return _migrators.TryGetValue( sourceVersion, out migrator );
            }
        }

        class DataXmlReaderMigratorXslt : DataXmlReaderMigrator
        {
            private XslCompiledTransform _transform;
            private string _resourceName;
            private Assembly _resourceAssembly;

            public DataXmlReaderMigratorXslt( string typeName, string sourceVersion, string targetVersion, string resourceName, Assembly resourceAssembly )
                : base( typeName, sourceVersion, targetVersion )
            {
                _resourceName = resourceName;
                _resourceAssembly = resourceAssembly;
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Will be dispoed by reader")]
            public override XmlReader Migrate( XmlReader source, IDataDocumentProvider provider )
            {
                if (_transform == null)
                {
                	_transform = new XslCompiledTransform();
					_transform.Load( XmlReader.Create( _resourceAssembly.GetManifestResourceStream( _resourceName ) ) );
                }

                MemoryStream stream = new MemoryStream();
                XmlWriter writer = XmlWriter.Create( stream );
                
                _transform.Transform( source, writer );

                stream.Seek( 0, SeekOrigin.Begin );
                return XmlReader.Create( stream );
            }
        }

        class DataXmlDomMigratorByDelegate : DataXmlDomMigrator
        {
            private Action<XDocument, DataMigrationServices> _migrator;

            public DataXmlDomMigratorByDelegate( string typeName, string sourceVersion, string targetVersion, Action<XDocument, DataMigrationServices> migrator ) : base( typeName, sourceVersion, targetVersion )
            {
                _migrator = migrator;
            }

            public override XDocument Migrate( XDocument source, IDataDocumentProvider provider )
            {
                Dictionary<string, XNamespace> namespaces = new Dictionary<string, XNamespace>();
                XNamespace defaultNamespace = null;

                foreach (var declaration in source.Root.Attributes().Where(a => a.IsNamespaceDeclaration))
                {
                    XNamespace xmlNamespace = declaration.Name.Namespace;

                    XNamespace ns = XNamespace.Get(declaration.Value);
                    string key = GetNamespaceKey(declaration);
                    namespaces.Add(key, ns);

                    if (xmlNamespace == XNamespace.None)
                    {
                        defaultNamespace = ns;
                    }
                }

                _migrator(source, new DataMigrationServices(provider, namespaces, defaultNamespace));
                return source;
            }

            private static string GetNamespaceKey(XAttribute attribute)
            {
                string result;
                string value = attribute.Value;
                int indexOfAssembly = value.LastIndexOf(";assembly=", StringComparison.Ordinal);
                if (indexOfAssembly == -1)
                {
                    indexOfAssembly = value.Length;
                }

                int indexOfFirstColon = value.IndexOf(':');
                if (indexOfFirstColon != -1)
                {
                    result = value.Substring(indexOfFirstColon + 1, indexOfAssembly - indexOfFirstColon - 1);
                }
                else
                {
                    result = value.Substring(0, indexOfAssembly);
                }

                return result;
            }
        }
    }
}
