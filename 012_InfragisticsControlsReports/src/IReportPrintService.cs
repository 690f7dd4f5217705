using System;
using Infragistics.Reports.Client;
using Engine = Infragistics.Reports.Engine;
using PrintDialog = System.Windows.Controls.PrintDialog;
using System.Printing;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring methods for printing the report.
    /// </summary>
    internal interface IReportPrintService
    {
        /// <summary>
        /// Shows <see cref="PrintDialog" /> and for the chosen settings starts printing.
        /// </summary>
        /// <param name="pageSettingsData">Object containing page settings settings.</param>
        void PrintWithDialog(PageSettingsData pageSettingsData);

        /// <summary>
        /// Stops the printing.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Occurs when the report has been sent to the printer.
        /// </summary>
        event EventHandler<PrintServiceStartedEventArgs> PrintStarted;

        /// <summary>
        /// Occurs when the report printing has been completed.
        /// </summary>
        event EventHandler<PrintServiceFinishedEventArgs> PrintFinished;

        /// <summary>
        /// Occurs when the page is ready.
        /// </summary>
        event EventHandler<PrintServicePageReadyEventArgs> PageReady;

        /// <summary>
        /// Occurs when the process of preparing before printing is started.
        /// </summary>
        event EventHandler<PrintServicePreparingStartedEventArgs> PreparingStarted;

        /// <summary>
        /// Occurs when the process of preparing before printing is finished.
        /// </summary>
        event EventHandler<PrintServicePreparingFinishedEventArgs> PreparingFinished;

        /// <summary>
        /// Occurs when the print dialog is opened.
        /// </summary>
        event EventHandler<EventArgs> PrintDialogOpened;

        /// <summary>
        /// Occurs when the print dialog is closed.
        /// </summary>
        event EventHandler<PrintServicePrintDialogClosedEventArgs> PrintDialogClosed;

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="pageSettingsData">Settings given to viewer (to safely change them).</param>
        /// <param name="printTicket">A PrintTicket that defines attributes such as orientation or intended media size for the PrintQueue.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PageSettingsData pageSettingsData, PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="pageSettingsData">Settings given to viewer (to safely change them).</param>
        /// <param name="paperSettings">The paper settings.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PageSettingsData pageSettingsData, PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);
    }
}
