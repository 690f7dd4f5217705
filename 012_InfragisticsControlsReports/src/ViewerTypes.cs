using System;
using System.Collections.ObjectModel;
using Infragistics.Reports;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// The pages to print: all pages, or the pages From..To (1-based, inclusive).
    /// </summary>
    public sealed class PageRange
    {
        /// <summary>
        /// Initializes a range of all pages.
        /// </summary>
        public PageRange()
        {
            this.IsAllPages = true;
        }

        /// <summary>
        /// Initializes the range From..To.
        /// </summary>
        public PageRange(int from, int to)
        {
            this.From = from;
            this.To = to;
        }

        /// <summary>
        /// Gets whether all pages are printed.
        /// </summary>
        public bool IsAllPages { get; private set; }

        /// <summary>
        /// Gets the first page.
        /// </summary>
        public int From { get; private set; }

        /// <summary>
        /// Gets the last page.
        /// </summary>
        public int To { get; private set; }
    }

    /// <summary>
    /// The paper and orientation to print on.
    /// </summary>
    public sealed class PaperSettings
    {
        /// <summary>
        /// Gets or sets the page orientation.
        /// </summary>
        public PageOrientation PageOrientation { get; set; }

        /// <summary>
        /// Gets or sets the paper size.
        /// </summary>
        internal PaperSize PaperSize { get; set; }
    }

    /// <summary>
    /// A report parameter value set on the viewer.
    /// </summary>
    public class ReportParameter
    {
        /// <summary>
        /// Gets or sets the name of the report parameter.
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object ParameterValue { get; set; }
    }

    /// <summary>
    /// The parameters set on the viewer.
    /// </summary>
    public class ParameterCollection : ObservableCollection<ReportParameter>
    {
    }

    /// <summary>
    /// An error raised by the viewer.
    /// </summary>
    [Serializable]
    public class ReportViewerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewerException"/> class.
        /// </summary>
        public ReportViewerException()
        {
        }

        /// <summary>
        /// Initializes a new instance with a message.
        /// </summary>
        public ReportViewerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance with a message and the exception that caused it.
        /// </summary>
        public ReportViewerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Event data of the viewer's PrintFinished event.
    /// </summary>
    public class PrintFinishedEventArgs : EventArgs
    {
        internal PrintFinishedEventArgs(Exception error)
        {
            this.Error = error;
        }

        internal PrintFinishedEventArgs(bool canceled)
        {
            this.Canceled = canceled;
        }

        /// <summary>
        /// Gets the error that ended printing, if any.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Gets whether printing was canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }

    internal class PrintServiceStartedEventArgs : EventArgs
    {
    }

    internal class PrintServiceFinishedEventArgs : EventArgs
    {
        public PrintServiceFinishedEventArgs(Exception error)
        {
            this.Error = error;
        }

        public PrintServiceFinishedEventArgs(bool canceled)
        {
            this.Canceled = canceled;
        }

        public bool Canceled { get; private set; }

        public Exception Error { get; private set; }
    }

    internal class PrintServicePageReadyEventArgs : EventArgs
    {
        public PrintServicePageReadyEventArgs(int pageNumber, int totalPages)
        {
            this.PageNumber = pageNumber;
            this.TotalPages = totalPages;
        }

        public int PageNumber { get; private set; }

        public int TotalPages { get; private set; }
    }

    /// <summary>
    /// A page made available by a processing session; the session tells whether it is still the current one.
    /// </summary>
    internal class ProcessingSessionPageAvailableEventArgs : Infragistics.Reports.Engine.PageAvailableEventArgs
    {
        public ProcessingSessionPageAvailableEventArgs(IProcessingSessionStateMachine processingSession, Infragistics.Reports.Engine.PageAvailableEventArgs e)
            : base(e.Page, e.PageNumber, e.LastPage, e.Error)
        {
            this.ProcessingSession = processingSession;
        }

        public IProcessingSessionStateMachine ProcessingSession { get; private set; }
    }

    /// <summary>
    /// The error reported by the report server.
    /// </summary>
    [Serializable]
    public class ReportServerException : Infragistics.Reports.Engine.EngineException
    {
        /// <summary>
        /// Initializes a new instance with a message.
        /// </summary>
        public ReportServerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance with a message and the exception that caused it.
        /// </summary>
        public ReportServerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace Infragistics.Controls.Reports.ViewModel
{
    /// <summary>
    /// What the viewer's error template shows.
    /// </summary>
    public class ErrorState
    {
        /// <summary>
        /// Initializes a new instance from the exception that occurred.
        /// </summary>
        public ErrorState(Exception exception)
        {
            this.Exception = exception;
            this.Message = exception.Message;
            this.Details = exception.InnerException != null ? exception.InnerException.Message : null;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the message shown.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the message of the inner exception, if any.
        /// </summary>
        public string Details { get; private set; }
    }
}
