using Infragistics.Reports.Output;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// The status is used to show the sync of the coroutine with its callee
    /// </summary>
    internal enum ProcessingStatus
    {
        /// <summary>
        /// Waiting means the callee has not yet produced a result, and the coroutine must resume
        /// later.
        /// </summary>
        NotStarted, Finished, Waiting, Error,
        Processed,
        ReportItemTooBig,
        Suspended,
        Aborted,
        Default,
        Idle,
        None,
        Complete,
        Ready,
        Started,
    }
}
