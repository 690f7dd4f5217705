/*
 * Carries the outcome of a report download to event handlers: the downloaded report and any error,
 * both set once at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
    internal class ReportDownloadCompletedEventArgs : EventArgs
    {
        public ReportDownloadCompletedEventArgs(Report report, Exception error)
        {
            Report = report;
            Error = error;
        }

        public Report Report { get; private set; }
        public Exception Error { get; private set; }
    }
}
