namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Returns processed information for PageBreak report item.
    /// </summary>
    internal class PageBreakProcessor : IReportItemProcessor
    {
        #region .ctor

        /// <summary>
        /// Initializes a new instance of <see cref="PageBreakProcessor"/> class.
        /// </summary>
        /// <param name="item">The pagebreak.</param>
        /// <param name="host">The host.</param>
        internal PageBreakProcessor(PageBreak item, IControlProcessorHost host)
        {
            Infragistics.Reports.DataContract.NotNull(item, "item");
            Infragistics.Reports.DataContract.NotNull(host, "host");

            this.Definition = item;
        }

        #endregion .ctor

        #region Implementation of IReportItemProcessor

        #region ProcessingStatus

        public ProcessingStatus ProcessingStatus { get; private set; }

        #endregion ProcessingStatus

        #region Report ReportItemDefinition

        public Infragistics.Reports.ReportItem ReportItemDefinition
        {
            get { return this.Definition; }
        }
        
        #endregion ReportItemDefinition

        #region PrepareControl

        /// <summary>
        /// Processes a PageBreak.
        /// </summary>
        /// <param name="boundaries">The boundaries of the Report Item's container. These boundaries
        /// determine the area in which a report item can be placed.</param>
        /// <returns>Processed PageBreak.</returns>
        public Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            Infragistics.Reports.DataContract.NotNull(boundaries, "boundaries");
            
            // Status is set before the instance is built; no step after it can fail.
            this.ProcessingStatus = ProcessingStatus.Finished;
            
            // Only the top is taken from the boundaries; a page break has no horizontal extent or
            // size. Visible is forced true whatever the definition says.
            var instance = new Infragistics.Reports.Instance.PageBreak(this.Definition)
                               {
                                   PositionYInPx = boundaries.Top,
                                   Visible = true
                               };

            // Stop here, do not try resolving bindings. Nothing to resolve anyway.
            return instance;
        }

        #endregion PrepareControl

        #region Cancel

        /// <summary>
        /// Cancel and Restart are no-ops because processing is a single step with no host work.
        /// </summary>
        public void Cancel() { }

        #endregion Cancel

        #region Restart

        public void Restart() { }

        #endregion Restart

        #endregion Implementation of IReportItemProcessor

        #region Factory method

        /// <summary>
        /// Registers this factory for PageBreak definitions.
        /// </summary>
        [ControlProcessorFactory(typeof(Infragistics.Reports.PageBreak))]
        internal static IReportItemProcessor PageBreakProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new PageBreakProcessor((PageBreak)item, host);
        }

        #endregion Factory Method

        #region Private Properties

        private Infragistics.Reports.PageBreak Definition { get; set; }
        
        #endregion Private Properties
    }
}
