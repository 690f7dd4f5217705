/*
 * Wraps another report item processor and, once that processor reports Complete, attaches
 * data-store information to the produced instance. It creates the requirements type with the
 * instance and builds one "id;expression#" entry per requirement. When the planner serializes data
 * sources and a requirement names one, that source is serialized with only the required fields,
 * stored under the entry's new id, and removed from the planner. The instance is then marked with
 * the deserialization flag, the loader type name and the joined entries. Cancel and the read-only
 * properties delegate to the inner processor, and Restart is not supported.
 */
namespace Infragistics.Reports.Engine {
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Infragistics.Reports;
    using Infragistics.Reports.Engine.Data;
    using Infragistics.Reports.Instance;

    internal class ReportItemProcessorDataStorageProxy : IReportItemProcessor {
        private readonly IReportItemProcessor _reportItemProcessor;
        private readonly Type _dataStoreRequirementsType;
        private readonly Type _dataStoreLoaderType;
        private readonly IPlanner _planner;
        private readonly ISerializedDataSourcesManager _serializedDataSourcesManager;
        /// <summary>
        /// Reassigned on every completed ProcessItem call, so it holds the requirements object for
        /// the latest completed instance.
        /// </summary>
        private IDataStoreRequirements _dataStoreRequirements;

        public ReportItemProcessorDataStorageProxy(
            IReportItemProcessor reportItemProcessor,
            Type dataStoreRequirementsType,
            Type dataStoreLoaderType,
            IPlanner planner,
            ISerializedDataSourcesManager serializedDataSourcesManager) {
            _reportItemProcessor = reportItemProcessor;
            _dataStoreRequirementsType = dataStoreRequirementsType;
            _dataStoreLoaderType = dataStoreLoaderType;
            _planner = planner;
            _serializedDataSourcesManager = serializedDataSourcesManager;
        }

        public Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries) {
            try {
                var instance = _reportItemProcessor.ProcessItem(boundaries);
                // Status is read after processing. An incomplete result is returned without any
                // data-store properties.
                if (ProcessingStatus == ProcessingStatus.Complete) {
                    // The requirements type needs a constructor taking the instance. If it does
                    // not implement IDataStoreRequirements, the as cast yields null and the
                    // instance is returned unchanged.
                    _dataStoreRequirements = Activator.CreateInstance(_dataStoreRequirementsType, instance) as IDataStoreRequirements;
                    if (_dataStoreRequirements != null) {
                        var dataStorageRequirements = _dataStoreRequirements.GetDataRequirements();
                        var dataRequirementsBuilder = new StringBuilder();
                        foreach (DataStoreRequirement requirement in dataStorageRequirements) {
                            // A new id is generated for every requirement, but it refers to stored
                            // bytes only when the source was serialized.
                            var id = Guid.NewGuid();
                            if (_planner.SerializeDataSources && requirement.ReportDataSourceId != Guid.Empty) {
                                var dataSource = _planner.GetDataSourceById(requirement.ReportDataSourceId);
                                using (var dsMemoryStream = new MemoryStream()) {
                                    DataSourceSerializerHelper.Serialize(dsMemoryStream, dataSource, requirement.RequiredFields);
                                    // GetBuffer returns the whole internal buffer, which can be
                                    // longer than the data written. Copying Length bytes trims it:
                                    // 300 bytes written into a 512-byte buffer give a 300-byte
                                    // array.
                                    var buffer = dsMemoryStream.GetBuffer();
                                    var serializedDataSource = new byte[dsMemoryStream.Length];
                                    Array.Copy(buffer, serializedDataSource, serializedDataSource.Length);
                                    _serializedDataSourcesManager.AddDataSource(id, serializedDataSource);
                                }
                                // The source is removed only after its bytes are stored, so the
                                // planner no longer holds it.
                                _planner.RemoveDataSourceById(requirement.ReportDataSourceId);
                            }
                            // For example, two requirements give "g1;exprA#g2;exprB#", with a
                            // trailing '#' after the last entry.
                            dataRequirementsBuilder.Append(id);
                            dataRequirementsBuilder.Append(";");
                            dataRequirementsBuilder.Append(requirement.Expression);
                            dataRequirementsBuilder.Append("#");
                        }
                        // These three properties are set even when there are no requirements, in
                        // which case the requirements string is empty.
                        Infragistics.Reports.Instance.ReportItem.SetRequiresDeserialization(instance, _planner.SerializeDataSources);
                        Infragistics.Reports.Instance.ReportItem.SetDataStoreLoaderTypeString(instance, _dataStoreLoaderType.FullName);
                        Infragistics.Reports.Instance.ReportItem.SetDataRequirementsProperties(instance, dataRequirementsBuilder.ToString());
                    }
                }
                return instance;
            } catch (InternalEngineException) {
                // Engine exceptions pass through unwrapped so they are not wrapped twice.
                throw;
            } catch (Exception e) {
                var error = new ReportItemProcessorEngineError(_reportItemProcessor.ReportItemDefinition);
                throw new InternalProcessorException(error.Message, e);
            }
        }

        public void Cancel() {
            _reportItemProcessor.Cancel();
        }

        public void Restart() {
            // Always throws, so callers must never restart through this wrapper.
            throw new NotSupportedException();
        }

        public Infragistics.Reports.ReportItem ReportItemDefinition {
            get { return _reportItemProcessor.ReportItemDefinition; }
        }

        public ProcessingStatus ProcessingStatus {
            get {
                return _reportItemProcessor.ProcessingStatus; 
            }
        }
    }
}
