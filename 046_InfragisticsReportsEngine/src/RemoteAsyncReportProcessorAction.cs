namespace Infragistics.Reports.Engine
{
    using System;

    /// <summary>
    /// Derives from MarshalByRefObject, so the engine domain calls back into the caller's domain
    /// through a proxy instead of receiving a copy.
    /// </summary>
    internal class RemoteAsyncReportProcessorAction<T> : MarshalByRefObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteAsyncReportProcessorAction{T}" /> class.
        /// </summary>
        public RemoteAsyncReportProcessorAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteAsyncReportProcessorAction{T}" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public RemoteAsyncReportProcessorAction(IAsyncReportProcessorAction<T> action)
        {
            // A null action leaves both delegates null, so both Invoke methods become no-ops.
            if (action == null)
            {
                return;
            }

            if (action.AsyncError != null)
            {
                this.AsyncError = action.AsyncError;
            }

            if (action.Result != null)
            {
                this.Result = action.Result;
            }
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public Action<T> Result { get; set; }

        /// <summary>
        /// Invokes the result.
        /// </summary>
        /// <param name="param">The parameter.</param>
        public virtual void InvokeResult(T param)
        {
            // If no Result delegate is set, the result is silently dropped.
            if (this.Result != null)
            {
                this.Result.Invoke(param);
            }
        }

        /// <summary>
        /// Gets or sets the async error.
        /// </summary>
        /// <value>
        /// The async error.
        /// </value>
        public Action<Exception> AsyncError { get; set; }

        /// <summary>
        /// Invokes the async error.
        /// </summary>
        /// <param name="exc">The exception.</param>
        public void InvokeAsyncError(Exception exc)
        {
            // If no AsyncError delegate is set, the exception is silently dropped rather than
            // rethrown.
            if (this.AsyncError != null)
            {
                this.AsyncError.Invoke(exc);
            }
        }
    }
}
