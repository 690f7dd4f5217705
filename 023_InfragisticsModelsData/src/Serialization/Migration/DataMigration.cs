using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Infragistics.Models.Data.Serialization.Migration 
{
    /// <summary>
    /// Provides easy access to the built-in migration manager instance.
    /// </summary>
    public static class DataMigration
    {
        /// <summary>
        /// A single shared manager, so every registration made through this class is visible to
        /// every later migration in the process.
        /// </summary>
        private static readonly DataMigrationManager _Manager = new DataMigrationManager();
        
        /// <summary>
        /// Retrieves the default <see cref="DataMigrationManager"/>.
        /// </summary>
        public static DataMigrationManager DefaultManager
        {
            get { return _Manager; }
        }

        /// <summary>
        /// Registers a new <see cref="IDataXmlDomMigrator"/> to be available when migrating data.
        /// </summary>
        /// <param name="migrator">The migrator instance to register.</param>
        public static void Register( IDataXmlDomMigrator migrator )
        {
            // Registering a second migrator for the same type and source version throws from the
            // manager's dictionary, because each version step may have only one migrator.
            _Manager.Register( migrator );
        }

        /// <summary>
        /// Registers a new <see cref="IDataXmlReaderMigrator"/> to be available when migrating data.
        /// </summary>
        /// <param name="migrator">The migrator instance to register.</param>
        public static void Register( IDataXmlReaderMigrator migrator )
        {
            _Manager.Register( migrator );
        }

        /// <summary>
        /// Registers an action that can migrate serialized data as a <see cref="System.Xml.Linq.XDocument"/>.
        /// </summary>
        /// <param name="typeName">The name of the type whose data will be migrated by the action.</param>
        /// <param name="fromVersion">The version of the data to be migrated by the action.</param>
        /// <param name="toVersion">The version returned the the migration action after it has been migrated.</param>
        /// <param name="migrator">
        /// The delegate that will migrate data as <see cref="System.Xml.Linq.XDocument"/> objects.
        /// </param>
        public static void Register( string typeName, string fromVersion, string toVersion, Action<XDocument, DataMigrationServices> migrator )
        {
            // The delegate is wrapped in a migrator that works on the whole document, so the data
            // is loaded into memory for this step.
            _Manager.Register( typeName, fromVersion, toVersion, migrator );
        }

        /// <summary>
        /// Registers an XSLT resource that will support migration of data stored in
        /// an xml format.
        /// </summary>
        /// <param name="typeName">The name of the type whose data will be migrated by the action.</param>
        /// <param name="fromVersion">The version of the data to be migrated by the action.</param>
        /// <param name="toVersion">The version returned the the migration action after it has been migrated.</param>
        /// <param name="xsltResourceName">Name of the embedded XSLT resource containing the transformer.</param>
        /// <param name="xsltResourceAssembly">Assembly containing the embedded XSLT transformer.</param>
        public static void Register( string typeName, string fromVersion, string toVersion, string xsltResourceName, Assembly xsltResourceAssembly )
        {
            // The stylesheet is loaded from the assembly resource the first time this step runs,
            // not at registration, so a wrong resource name only shows up during migration.
            _Manager.Register( typeName, fromVersion, toVersion, xsltResourceName, xsltResourceAssembly );
        }

        /// <summary>
        /// Convenience method that migrates data from one version to another using registered migrators 
        /// using an <see cref="XmlReader"/> as the data source.
        /// </summary>
        /// <param name="reader">The source data as an xml reader.</param>
        /// <param name="provider">The <see cref="IDataDocumentProvider"/> where data can be retrieved in the event that the 
        /// required migrator can only handle data from a different external source.</param>
        /// <param name="typeName">The name of the type of the data being migrated.</param>
        /// <param name="fromVersion">The version of the data being migrated.</param>
        /// <param name="toVersion">The version of the data after it has been migrated.</param>
        /// <returns>The migrated data as an xml reader.</returns>
        public static XmlReader Migrate( XmlReader reader, IDataDocumentProvider provider, string typeName, string fromVersion, string toVersion )
        {
            // Throws MigrationException when no registered migrator is found for the type or for
            // some version along the way.
            return _Manager.Migrate( reader, provider, typeName, fromVersion, toVersion );
        }

        /// <summary>
        /// Convenience method that migrates data from one version to another using registered migrators 
        /// using a stream as the data source.
        /// </summary>
        /// <param name="source">The source data as a stream.</param>
        /// <param name="provider">The <see cref="IDataDocumentProvider"/> where data can be retrieved in the event that the 
        /// required migrator can only handle data from a different external source.</param>
        /// <param name="typeName">The name of the type of the data being migrated.</param>
        /// <param name="fromVersion">The version of the data being migrated.</param>
        /// <param name="toVersion">The version of the data after it has been migrated.</param>
        /// <returns>
        /// The migrated data as an xml reader.
        /// </returns>
        public static XmlReader Migrate( Stream source, IDataDocumentProvider provider, string typeName, string fromVersion, string toVersion ) 
        {
            // The reader created here is never disposed by this method, so the caller still owns
            // the stream and must keep it open until the returned reader has been consumed.
            return Migrate( XmlReader.Create( source ), provider, typeName, fromVersion, toVersion );
        }
    }
}
