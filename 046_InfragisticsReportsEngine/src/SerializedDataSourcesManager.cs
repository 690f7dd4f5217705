using System.ComponentModel.Composition;

using System;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// This class deals with the restoration and storing of the serialized data sources.
    /// </summary>
    [EngineService(typeof(ISerializedDataSourcesManager))]
    internal class SerializedDataSourcesManager : ServiceModelFacade<ISerializedDataSourcesManager>, ISerializedDataSourcesManager
    {
        /// <summary>
        /// The storage module name
        /// </summary>
        private const string ModuleName = "DATA";

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializedDataSourcesManager"/> class.
        /// </summary>
        /// <param name="serviceModel">The service model.</param>
        [ImportingConstructor]
        public SerializedDataSourcesManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
        }

        #region ISerializedDataSourcesManager Members
        /// <summary>
        ///  Adds the data source to the user session storage.
        /// </summary>
        /// <param name="dataSourceId">The data source id.</param>
        /// <param name="serializedDataSource">The serialized data source.</param>
        public void AddDataSource(Guid dataSourceId, byte[] serializedDataSource)
        {
            // Each data source is stored under its Guid in string form, so saving the same id
            // again replaces the earlier bytes.
            this.ReportStorage.Save(
                ModuleName,
                dataSourceId.ToString(),
                serializedDataSource);
        }

        /// <summary>
        ///  Gets the data source.
        /// </summary>
        /// <param name="dataSourceId">The data source id.</param>
        /// <returns>The restored data source object.</returns>
        public byte[] GetDataSource(Guid dataSourceId)
        {
            // The key must be formatted the same way as in AddDataSource, or the stored data
            // source cannot be found.
            return this.ReportStorage.Restore<byte[]>(ModuleName, dataSourceId.ToString());
        }

        #endregion
    }
}
