/*
 * Defines the event arguments that report processing and export hand to their listeners:
 * processing started, progress, completed and canceled, errors, and export progress, completed and
 * canceled. Every constructor is internal, so subscribers can read these objects but only this
 * assembly can create them. The four processing arguments share a base that records whether the
 * run is a repagination.
 */
namespace Infragistics.Reports
{
    using System;
    using System.IO;

    /// <summary>
    /// IsRepaginating is fixed at construction and is read-only to subscribers, because its setter
    /// is private.
    /// </summary>
    public abstract class ProcessingEventArgs : EventArgs
    {
        internal ProcessingEventArgs(bool isRepaginating)
        {
            this.IsRepaginating = isRepaginating;
        }

        public bool IsRepaginating { get; private set; }
    }

    public sealed class ProcessingCanceledEventArgs : ProcessingEventArgs
    {
        internal ProcessingCanceledEventArgs(bool isRepaginating, Exception error)
            : base(isRepaginating)
        {
            this.Error = error;
        }

        /// <summary>
        /// Error holds whatever exception the constructor received; nothing here checks it for
        /// null.
        /// </summary>
        public Exception Error { get; private set; }
    }

    public sealed class ProcessingStartedEventArgs : ProcessingEventArgs
    {
        internal ProcessingStartedEventArgs(bool isRepaginating)
            : base(isRepaginating)
        { }
    }

    public sealed class ProcessingProgressEventArgs : ProcessingEventArgs
    {
        internal ProcessingProgressEventArgs(bool isRepaginating, int pagesProcessed)
            : base(isRepaginating)
        {
            this.PagesProcessed = pagesProcessed;
        }

        /// <summary>
        /// Unlike the other values in this file, PagesProcessed has a public setter, so any handler
        /// can change it after construction.
        /// </summary>
        public int PagesProcessed { get; set; }
    }

    public sealed class ProcessingCompletedEventArgs : ProcessingEventArgs
    {
        internal ProcessingCompletedEventArgs(bool isRepaginating, int totalPages)
            : base(isRepaginating)
        {
            this.TotalPages = totalPages;
        }

        public int TotalPages { get; set; }
    }

    public sealed class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(Exception exception)
        {
            this.Error = exception;
        }

        public Exception Error { get; private set; }

        /// <summary>
        /// Handled is the only flag a subscriber can write; IsFatal can be set only from inside
        /// this assembly.
        /// </summary>
        public bool IsFatal { get; internal set; }

        public bool Handled { get; set; }
    }

    public sealed class ExportCompletedEventArgs : EventArgs
    {
        internal ExportCompletedEventArgs()
        {
        }

        public Stream Stream { get; internal set; }

        public string Format { get; internal set; }

        /// <summary>
        /// Error is internal here, so subscribers see only Stream and Format, whereas the canceled
        /// arguments expose their Error publicly.
        /// </summary>
        internal Exception Error { get; set; }
    }

    public sealed class ExportCanceledEventArgs : EventArgs
    {
        internal ExportCanceledEventArgs()
        { }

        public Stream Stream { get; internal set; }

        public Exception Error { get; internal set; }
    }

    public sealed class ExportProgressEventArgs : EventArgs
    {
        /// <summary>
        /// All three values are stored as given; nothing checks that ElementsProcessed stays within
        /// TotalElements.
        /// </summary>
        internal ExportProgressEventArgs(int elementsProcessed, int totalElements, bool isSaving)
        {
            this.ElementsProcessed = elementsProcessed;
            this.TotalElements = totalElements;
            this.IsSaving = isSaving;
        }

        public int ElementsProcessed { get; private set; }

        public int TotalElements { get; private set; }

        public bool IsSaving { get; private set; }
    }
}
