/*
 * Steps through a fixed, ordered list of item processors, one processing call at a time. Next runs
 * the current processor within the given boundaries and reports the produced item and its status
 * to a callback. It advances only when that processor reports Finished, so a processor that needs
 * more room is called again on the next step. Restart resets every processor and returns to the
 * first one.
 */
using System;
using System.Collections.Generic;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    using ReportItem = Infragistics.Reports.Instance.ReportItem;

    internal class ProcessingCursor : IProcessingCursor
    {
        internal ProcessingCursor(IEnumerable<IReportItemProcessor> processors)
        {
            DataContract.NotNull(processors, "processors");

            // ToArray takes a snapshot, so later changes to the source sequence do not affect the
            // cursor.
            this.Processors = processors.ToArray();
        }

        #region Implementation of IProcessingCursor

        public ProcessingStatus ProcessingStatus
        {
            get
            {
                // Past the last processor there is no current processor, and the cursor reports
                // Finished.
                return this.CurrentProcessor == null ? ProcessingStatus.Finished : this.CurrentProcessor.ProcessingStatus;
            }
        }

        public int Count
        {
            get
            {
                return this.Processors.Length;
            }
        }

        public bool HasMore
        {
            get
            {
                return this.CurrentPosition < this.Processors.Length;
            }
        }

        /// <summary>
        /// Throws through the precondition when HasMore is false. The processor's status is read
        /// after ProcessItem, so the callback sees the status that item produced.
        /// </summary>
        public void Next(Rectangle boundaries, Action<ReportItem, ProcessingStatus> stepAction)
        {
            DataContract.NotNull(stepAction, "stepAction");
            DataContract.Precondition(() => this.CurrentProcessor != null, SR.InvalidProcessingCursorLocation);

            stepAction(this.CurrentProcessor.ProcessItem(boundaries), this.CurrentProcessor.ProcessingStatus);

            //increase position only if current processor has finished
            if (this.CurrentProcessor.ProcessingStatus == ProcessingStatus.Finished)
                this.CurrentPosition++;
        }

        public void Restart()
        {
            // A cursor in mid-processing cannot be restarted; only Started or Finished are
            // allowed.
            DataContract.Precondition(() => this.ProcessingStatus == ProcessingStatus.Started || this.ProcessingStatus == ProcessingStatus.Finished, SR.CannotRestartUnfinishedProccessingcursor);
            Array.ForEach(this.Processors, p => p.Restart());
            this.CurrentPosition = 0;
        }

        #endregion

        #region Private Properties

        protected IReportItemProcessor[] Processors
        {
            get;
            set;
        }

        protected int CurrentPosition
        {
            get;
            set;
        }

        public IReportItemProcessor CurrentProcessor
        {
            // Returns null once the position passes the end; it is non-null exactly when HasMore
            // is true.
            get { return this.CurrentPosition >= this.Processors.Length ? null : this.Processors[this.CurrentPosition]; }
        }

        #endregion
    }
}
