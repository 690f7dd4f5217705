/*
 * Runs the post-processing pass over one report item at a time. Bindings are resolved again with
 * the evaluation context flagged as post-processing. When the item declares data requirements and
 * a loader type, the loader is created by reflection and given the data sources it names. Those
 * sources are also collected in SerializedDataSources across all items. PostProcessingRequired
 * accumulates over the items, but only while the session's processing was unfinished at
 * construction.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Infragistics.Reports.Instance;

#endregion Using directives

namespace Infragistics.Reports.Engine
{
    using ReportItem = Infragistics.Reports.Instance.ReportItem;

    internal class PostProcessorVisitor : ServiceModelFacade<IPostProcessor>, IPostProcessor
    {
        #region Constructor

        public PostProcessorVisitor(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
            // Captured once, so later changes to the session's flag do not affect this instance.
            this.processingFinished = ReportSession.ProcessingFinished;
        }

        #endregion Constructor

        #region Public Methods

        public void PostProcessReportItem(ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");

            // Uses OR-assignment, so once any item needs post-processing, the flag stays true for
            // the rest of this instance's life.
            this.PostProcessingRequired |= reportItem.RequiresPostProcessing && !this.processingFinished;

            // The flag is raised only for the duration of binding resolution and lowered again
            // right after it.
            this.EvaluationContext.IsInPostProcessingStep = true;
            this.BindingManager.ResolveBindings(reportItem, true);
            this.EvaluationContext.IsInPostProcessingStep = false;

            var dataRequirementProperties = ReportItem.GetDataRequirementsProperties(reportItem);
            var loaderTypeString = ReportItem.GetDataStoreLoaderTypeString(reportItem);
            // The loader is skipped when either string is null or empty. Type.GetType returns null
            // for a name it cannot resolve, which also skips the loader.
            var loaderType = string.IsNullOrEmpty(dataRequirementProperties) || string.IsNullOrEmpty(loaderTypeString) ? null : Type.GetType(loaderTypeString);
            if (loaderType != null)
            {
                // The loader type needs a public parameterless constructor. A type that does not
                // implement IDataStoreLoader throws InvalidOperationException.
                var loader = Activator.CreateInstance(loaderType) as IDataStoreLoader;
                if (loader == null)
                    throw new InvalidOperationException(SR.InvalidDataStoreLoaderTypeErrorMsg);

                var separators = new[] { '#' };
                var loaderSeparators = new[] { ';' };
                // Entries are separated by '#'. Within an entry, the first ';' field is a data
                // source id and the second is the key the loader sees.
                var properties = dataRequirementProperties.Split(separators);
                var dataRequirents = new Dictionary<string, System.Collections.IEnumerable>();
                foreach (var property in properties)
                {
                    var values = property.Split(loaderSeparators);
                    // An entry with an empty first field, such as the one after a trailing '#', is
                    // skipped.
                    if (string.IsNullOrEmpty(values[0]))
                        continue;
                    var dataSourceId = new Guid(values[0]);
                    var dataSource = this.SerializedDataManager.GetDataSource(dataSourceId);
                    // The same source is stored under its key for the loader and under its id in
                    // SerializedDataSources; a repeated key or id overwrites the earlier entry.
                    dataRequirents[values[1]] = serializedDataSources[dataSourceId] = dataSource;
                }

                loader.LoadDataRequirements(reportItem, dataRequirents);
            }
        }

        #endregion Public Methods

        #region Members

        private readonly bool processingFinished;
        private readonly IDictionary<Guid, byte[]> serializedDataSources = new Dictionary<Guid, byte[]>();

        #endregion Members

        #region Public Properties

        public IDictionary<Guid, byte[]> SerializedDataSources
        {
            get
            {
                return this.serializedDataSources;
            }
        }

        public bool PostProcessingRequired { get; private set; }

        #endregion Public Properties
    }
}
