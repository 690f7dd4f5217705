/*
 * Turns report items and data regions into data processing schemes and data sources through the
 * schema and data source managers. Sources resolved for data regions are cached by their id, so
 * later calls can look them up by id or drop them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    [EngineService(typeof(IPlanner))]
    internal class Planner : ServiceModelFacade<IPlanner>, IPlanner
    {
        #region Private Memebers

        /// <summary>
        /// Holds the data sources resolved by GetDataSourceFor(IDataRegion), keyed by
        /// ReportDataSourceId; entries stay until removed by id or cleared.
        /// </summary>
        private readonly Dictionary<Guid, IReportDataSource> _resolvedDataSources = new Dictionary<Guid, IReportDataSource>();

        #endregion Private Memebers

        [ImportingConstructor]
        internal Planner(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
            // Fixed to true at construction, since the setter is private and nothing else in the
            // class assigns it.
            this.SerializeDataSources = true;
        }

        #region Private Members

        public bool SerializeDataSources { get; private set; }

        #endregion Private Members

        #region IPlanner Implementation

        public IDataProcessingScheme GetDataProcessingSchemeFor(ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");

            return this.SchemaManager.GetSchema(reportItem);
        }

        public IReportDataSource GetDataSourceFor(DataSource dataSource)
        {
            return this.DataSourceManager.GetReportDataSource(dataSource);
        }

        public IReportDataSource GetDataSourceFor(IDataRegion dataRegion)
        {
            DataContract.NotNull(dataRegion, "dataRegion");

            // Copies the region's context, grouping, sort order and filters into a new scheme for
            // the data source manager.
            var reportDataSource = this.DataSourceManager.GetDataSource(new DataProcessingScheme()
                                         {
                                             DataContext = dataRegion.DataContext,
                                             GroupBy = dataRegion.GroupBy,
                                             OrderBy = dataRegion.OrderBy,
                                             Where = dataRegion.Where
                                         });
            // Indexer assignment replaces any earlier source with the same id instead of throwing
            // on a duplicate key.
            this._resolvedDataSources[reportDataSource.ReportDataSourceId] = reportDataSource;

            return reportDataSource;
        }

        /// <summary>
        /// Only sources resolved through GetDataSourceFor(IDataRegion) can be found here; an
        /// unknown id throws.
        /// </summary>
        public IReportDataSource GetDataSourceById(Guid dataSourceId)
        {
            if (this._resolvedDataSources.ContainsKey(dataSourceId))
            {
                return this._resolvedDataSources[dataSourceId];
            }

            throw new InternalEngineException(SR.DataSourceNotFoundErrorMsg);
        }

        public void RemoveDataSourceFor(IDataRegion dataRegion)
        {
        }

        /// <summary>
        /// An unknown id is ignored, so removing the same id twice is harmless.
        /// </summary>
        public void RemoveDataSourceById(Guid dataSourceId)
        {
            if (this._resolvedDataSources.ContainsKey(dataSourceId))
            {
                this._resolvedDataSources.Remove(dataSourceId);
            }
        }

        public void RemoveAllDataSources()
        {
            this._resolvedDataSources.Clear();
        }

        #endregion IPlanner Implementation
    }
}
