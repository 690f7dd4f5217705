using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Printing;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Infragistics.Models.Presentation;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Instance;
using Infragistics.Reports.Logging;
using PageRange = Infragistics.Controls.Reports.PageRange;
using Page = Infragistics.Reports.Instance.Page;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// One instance holds per-job state in fields, so only one print job should run at a time.
    /// </summary>
    internal class ReportPrintService : IReportPrintService
    {
        #region Private members
        readonly Infragistics.Reports.Logging.ILogger _log;

        readonly IReportProcessor _reportProcessor;
        readonly PrintDialog _printDialog;
        readonly Func<Page, RenderedObject> _renderingFunction;

        private bool _printCancelled;
        private bool _scale;
        private bool _overridePrinterSettings;
        private double _printableAreaHeight;
        private double _printableAreaWidth;
        private string _pageRange;
        private ReportToPrint _reportToPrint;
        private PageMediaSize _originalPageMediaSize;
        private System.Printing.PageOrientation? _originalPageOrientation;
        #endregion //Private members

        #region Events

        #region PrintStarted
        /// <summary>
        /// Occurs when the user prints the report.
        /// </summary>
        public event EventHandler<PrintServiceStartedEventArgs> PrintStarted;
        #endregion //PrintStarted

        #region PrintFinished
        /// <summary>
        /// Occurs when the reports is finished printing the report.
        /// </summary>
        public event EventHandler<PrintServiceFinishedEventArgs> PrintFinished;
        #endregion //PrintFinished

        #region PageReady
        /// <summary>
        /// Occurs when data for the next page is available.
        /// </summary>
        public event EventHandler<PrintServicePageReadyEventArgs> PageReady;
        #endregion //PageReady

        #region PreparingStarted
        /// <summary>
        /// Occurs when the the Print Service start preparing the next page to print.
        /// </summary>
        public event EventHandler<PrintServicePreparingStartedEventArgs> PreparingStarted;
        #endregion //PreparingStarted

        #region PreparingFinished
        /// <summary>
        /// Occurs when the the Print Service finish preparing the next page to print.
        /// </summary>
        public event EventHandler<PrintServicePreparingFinishedEventArgs> PreparingFinished;
        #endregion //PreparingFinished

        #region PrintDialogOpened
        /// <summary>
        /// Occurs when the Print dialog is opened.
        /// </summary>
        public event EventHandler<EventArgs> PrintDialogOpened;
        #endregion //PrintDialogOpened

        #region PrintDialogClosed
        /// <summary>
        /// Occurs when the Print dialog is closed.
        /// </summary>
        public event EventHandler<PrintServicePrintDialogClosedEventArgs> PrintDialogClosed;
        #endregion //PrintDialogClosed

        #endregion //Events

        #region Constructors

        public ReportPrintService(IReportProcessor reportProcessor, Func<Page, RenderedObject> renderingFunction)
        {
            DataContract.NotNull(reportProcessor, "reportProcessor");
            DataContract.NotNull(renderingFunction, "renderingFunction");

            this._reportProcessor = reportProcessor;
            this._renderingFunction = renderingFunction;
            // Page range selection is enabled in the dialog, because PrintWithDialog reads the
            // user's page range from it.
            this._printDialog = new PrintDialog() { UserPageRangeEnabled = true };
            this._log = LogManager.GetLogger(new[] { "Viewer", "Print" });
        }

        #endregion //Constructors



        #region Public methods
        #region PrintWithDialog
        
        ////
		////    VibSectionStart ReportPrintService_PrintWithDialog
		////
		////        <maml:para>
		////        The Print dialog is opened in WPF, if the user accepts the dialog the report is printed.
		////        </maml:para>
		////

        /// <summary>
        /// Opens the Print dialog and prints the pages in the specified range using the mode specified in the Print dialog if the user accepts the dialog.
        /// </summary>
        /// <param name="pageSettingsData">Information relevant for deciding the target size of the output rendered object.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Will be refactored.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all exceptions.")]
        public void PrintWithDialog(PageSettingsData pageSettingsData)
        {
            try
            {
                // State from a previous job is reset, because the same instance, dialog and flags
                // are reused for every print.
                this._printCancelled = false;
                this._scale = false;
                this._overridePrinterSettings = false;

                this.RaisePrintDialogOpened();

                if (!this._printDialog.ShowDialog().GetValueOrDefault())
                {
                    this.RaisePrintDialogClosed(true);
                    return;
                }

                this.RaisePrintDialogClosed(false);

                this.RaisePrintStartedEvent();
                // These values are captured after the dialog closes, because the user's printer
                // and paper choice determines the printable area.
                this._printableAreaHeight = this._printDialog.PrintableAreaHeight;
                this._printableAreaWidth = this._printDialog.PrintableAreaWidth;

                if (this._printDialog.PageRangeSelection == System.Windows.Controls.PageRangeSelection.UserPages)
                {
                    // The range string uses the form "from-to". "*" requests all pages. The
                    // invariant culture keeps the digits ASCII whatever the UI culture is.
                    this._pageRange = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", this._printDialog.PageRange.PageFrom, this._printDialog.PageRange.PageTo);
                }
                else
                {
                    this._pageRange = "*";
                }

                Measure printablePageWidth, printablePageHeight, selectedPapperWidth, selectedPapperHeight;
                printablePageWidth = new Measure(this._printDialog.PrintableAreaWidth, Unit.Pixels);
                printablePageHeight = new Measure(this._printDialog.PrintableAreaHeight, Unit.Pixels);
                selectedPapperWidth = new Measure(pageSettingsData.OrientedWidth, Unit.Pixels);
                selectedPapperHeight = new Measure(pageSettingsData.OrientedHeight, Unit.Pixels);

                // The comparison uses the dialog's printable area, which excludes hardware
                // margins, against the report's oriented paper size. A printer with nonzero
                // margins can therefore report a mismatch even when the paper is the same.
                if (!Utilities.MeasurePaperEqualsTolerance(printablePageWidth, printablePageHeight, selectedPapperWidth, selectedPapperHeight))
                {
                    var result = MessageBox.Show(
                        SR.PageSettingsPrinterPaperSizeConfirmationMsg,
                        SR.PageSettingsConfirmationTitle,
                        MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.Yes);

                    // Yes scales the report into the printable area. No forces the report's paper
                    // onto the printer ticket. Cancel ends the job before any page is requested.
                    // Closing the box is treated as Yes, because Yes is the default result.
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            this._scale = true;
                            break;
                        case MessageBoxResult.No:
                            this._overridePrinterSettings = true;
                            break;
                        case MessageBoxResult.Cancel:
                            this.RaisePrintFinishedEvent(true);
                            return;
                        default:
                            break;
                    }
                }

                // The report is built before ModifyPrinterPageSettings runs, so it uses the
                // printable area measured with the printer's original paper.
                this._reportToPrint = new ReportToPrint(pageSettingsData, this._renderingFunction, this._scale, this._printableAreaHeight, this._printableAreaWidth);

                if (this._overridePrinterSettings)
                {
                    this.ModifyPrinterPageSettings(pageSettingsData);
                }

                // Fetching pages can be slow, so it runs on the thread pool to keep the UI
                // responsive. All completion paths marshal back to the UI thread.
                ThreadPool.QueueUserWorkItem(GetPagesDoWork);
            }
            catch (Exception ex)
            {
                // Any failure before the background work starts is reported through PrintFinished
                // instead of being thrown to the caller.
                this._log.Error("Error ocurred before getting pages", ex);
                this.RaisePrintFinishedEvent(ex);
            }
        }
        #endregion //PrintWithDialog

        #region Print

        /// <summary>
        /// Print the pages in the specified range using the supplied printTicket and printer if they are in conflict the method uses the Print dialog to resolve the conflict.
        /// </summary>
        /// <param name="pageSettingsData">Information relevant for deciding the target size of the output rendered object.</param>
        /// <param name="printTicket">Specifies the settings to be used for the printing device.</param>
        /// <param name="printer">The printer that is supplied by user to use for printing.</param>
        /// <param name="range">The page range that is requested by the user to be printed.</param>
        /// <param name="displayPrintDialogOnConflict">Determines whether to display the Print dialog when there is a conflict.</param>
        public void Print(PageSettingsData pageSettingsData, PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            this.PrintHelper(pageSettingsData, printTicket, printer, range, displayPrintDialogOnConflict);
        }

        /// <summary>
        /// Print the pages in the specified range using the supplied PaperSettings and printer if they are in conflict the method uses the Print dialog to resolve the conflict.
        /// </summary>
        /// <param name="pageSettingsData">Information relevant for deciding the target size of the output rendered object.</param>
        /// <param name="paperSettings">Object containing settings for paper like Preferred page size and page orientation.</param>
        /// <param name="printer">The printer that is supplied by user to use for printing.</param>
        /// <param name="range">The page range that is requested by the user to be printed.</param>
        /// <param name="displayPrintDialogOnConflict">Determines whether to display the Print dialog when there is a conflict.</param>
        public void Print(PageSettingsData pageSettingsData, PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            // The ticket is built from the default ticket of the queue that will actually print,
            // so the dialog's queue is used when no printer is given.
            PrintTicket printTicket = CreatePrintTicketFromPaperSettings(paperSettings, printer ?? this._printDialog.PrintQueue);
            this.PrintHelper(pageSettingsData, printTicket, printer, range, displayPrintDialogOnConflict);
        }
        #endregion  //Print

        #region Cancel
        ////
		////    VibSectionStart ReportPrintService_Cancel
		////
		////        <maml:para>
		////        Cancels the printing operation.
		////        </maml:para>
		////
        /// <summary>
        /// Cancels the printing operation.
        /// </summary>
        public void Cancel()
        {
            // This only sets a flag. Work already in progress notices it at the next page or the
            // next event.
            this._printCancelled = true;
        }
        #endregion //Cancel

        #endregion //Public methods

        #region Private methods

        /// <summary>
        /// Returns the print ticket to string. 
        /// </summary>
        private static string GetPrintTicketXmlString(PrintTicket printTicket)
        {
            StringBuilder result = new StringBuilder();
            XmlReader re = XmlReader.Create(printTicket.GetXmlStream());
            while (re.Read())
            {
                result.AppendLine(re.ReadOuterXml());
            }

            return result.ToString();
        }

        /// <summary>
        /// Create PrintTicket from paper settings
        /// </summary>
        private static PrintTicket CreatePrintTicketFromPaperSettings(PaperSettings paperSettings, PrintQueue printer)
        {
            // The default ticket is cloned so that changes here never alter the queue's own
            // default ticket.
            var printTicket = printer.DefaultPrintTicket.Clone();

            switch (paperSettings.PageOrientation)
            {
                case PageOrientation.Portrait:
                    printTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
                    break;
                case PageOrientation.Landscape:
                    printTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                    break;
            }

            // set page media size
            double pageWidth = paperSettings.PaperSize.Width.InPixels;
            double pageHeight = paperSettings.PaperSize.Height.InPixels;

            // A zero or negative size leaves the printer's default media size in place.
            if (pageWidth > 0 && pageHeight > 0)
            {
                printTicket.PageMediaSize = new PageMediaSize(PageMediaSizeName.Unknown, pageWidth, pageHeight);
            }

            // prefer the first printer media size that matches the paper settings
            foreach (PageMediaSize capability in printer.GetPrintCapabilities().PageMediaSizeCapability)
            {
                if (capability.Width != null && capability.Height != null)
                {
                    var capabilityWidth = new Measure(capability.Width.Value, Unit.Pixels);
                    var capabilityHeight = new Measure(capability.Height.Value, Unit.Pixels);

                    if (Utilities.MeasurePaperEqualsTolerance(capabilityWidth, capabilityHeight, paperSettings.PaperSize.Width, paperSettings.PaperSize.Height))
                    {
                        printTicket.PageMediaSize = capability;
                        break;
                    }
                }
            }

            return printTicket;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "It's ok this way.")]
        private void PrintHelper(PageSettingsData pageSettingsData, PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict)
        {
            try
            {
                this._printCancelled = false;
                this._scale = false;
                this._overridePrinterSettings = false;

                // A null printer means the dialog's current queue is used. A supplied printer is
                // assigned to the dialog, because later steps read PrintableArea and PrintQueue
                // from the dialog.
                if (printer == null)
                {
                    printer = this._printDialog.PrintQueue;
                }
                else
                {
                    this._printDialog.PrintQueue = printer;
                }

                ////
		        ////    VibSectionStart PrintTicketValidation
		        ////
		        ////        <maml:para>
		        ////          To ensure that we will print regardless of the paper size applied, 
		        ////          we merge and validate the printer's `UserPrintTicket` with custom `PrintTicket`. 
		        ////        </maml:para>
		        ////        <maml:para>
		        ////          If there is a conflict(i.e. `ConflictStatus.ConflictResolved`), 
		        ////          `Print` method displays the `Print` dialog box if the method's parameter `displayPrintDialogOnConflict` 
		        ////          is set to `true`, otherwise the print ticket is used to configure the printer and print is invoked. 
		        ////        </maml:para>
		        ////

                var validationResult = printer.MergeAndValidatePrintTicket(this._printDialog.PrintQueue.UserPrintTicket, printTicket);

                switch (validationResult.ConflictStatus)
                {
                    case ConflictStatus.ConflictResolved:
                        this._log.WarnFormatted("Custom Print Ticket:{0}{1}", Environment.NewLine, GetPrintTicketXmlString(printTicket));
                        this._log.WarnFormatted("Printer Print Ticket:{0}{1}", Environment.NewLine, GetPrintTicketXmlString(this._printDialog.PrintQueue.UserPrintTicket));
                        this._log.WarnFormatted("Validated Print Ticket:{0}{1}", Environment.NewLine, GetPrintTicketXmlString(validationResult.ValidatedPrintTicket));

                        // The validated ticket, not the requested one, is applied, so the printer
                        // only ever receives settings it reported it can honour.
                        this._printDialog.PrintTicket = validationResult.ValidatedPrintTicket;

                        // When the dialog is not shown, the validated ticket is used as is, even
                        // though some requested settings may have been changed by the validation.
                        if (displayPrintDialogOnConflict)
                        {
                            this.RaisePrintDialogOpened();

                            if (!_printDialog.ShowDialog().GetValueOrDefault())
                            {
                                this.RaisePrintDialogClosed(true);
                                return;
                            }

                            this.RaisePrintDialogClosed(false);
                        }

                        break;
                    case ConflictStatus.NoConflict:
                        this._printDialog.PrintTicket = validationResult.ValidatedPrintTicket;
                        break;
                }

                this.RaisePrintStartedEvent();

                if (range.IsAllPages)
                {
                    this._printDialog.PageRangeSelection = System.Windows.Controls.PageRangeSelection.AllPages;
                    this._pageRange = "*";
                }
                else
                {
                    this._printDialog.PageRangeSelection = System.Windows.Controls.PageRangeSelection.UserPages;
                    this._printDialog.PageRange = new System.Windows.Controls.PageRange(range.From, range.To);
                    this._pageRange = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", range.From, range.To);
                }

                // Scale to page only if the printable area is different from the paper area imposed from the PageSettings
                if (Math.Truncate(this._printDialog.PrintableAreaWidth).Equals(Math.Truncate(pageSettingsData.OrientedWidth))
                    && Math.Truncate(this._printDialog.PrintableAreaHeight).Equals(Math.Truncate(pageSettingsData.OrientedHeight)))
                {
                    this._scale = false;
                }
                else
                {
                    this._scale = true;
                }

                // The printable area is read after the ticket and queue are applied, so it
                // reflects the validated paper.
                this._printableAreaHeight = this._printDialog.PrintableAreaHeight;
                this._printableAreaWidth = this._printDialog.PrintableAreaWidth;
                this._reportToPrint = new ReportToPrint(pageSettingsData, this._renderingFunction, this._scale, this._printableAreaHeight, this._printableAreaWidth);

                ThreadPool.QueueUserWorkItem(GetPagesDoWork);
            }
            catch (Exception ex)
            {
                this._log.Error("Error ocurred before gettings pages", ex);
                this.RaisePrintFinishedEvent(ex);
            }
        }

        private void DoPrint()
        {
            // The report definition name is used as the job description shown in the print queue.
            this._printDialog.PrintDocument(
                this._reportToPrint.Document.DocumentPaginator,
                this._reportProcessor.ReportDefinition.Name);

            this.RaisePrintFinishedEvent(false);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all exceptions.")]
        private void GetPagesDoWork(object sender)
        {
            // The worker reports either Result with the page sequence or AsyncError. Each path
            // ends by raising PrintFinished on the UI thread, unless the job was cancelled.
            var worker = new AsyncReportProcessorAction<IEnumerable<Page>>();

            worker.Result = (pages) =>
                {
                    try
                    {
                        foreach (Page page in pages)
                        {
                            // The flag is checked once per page as pages arrive. Cancelling stops
                            // adding pages and skips DoPrint, so nothing is sent to the printer.
                            if (this._printCancelled)
                            {
                                // The finish event is raised on the UI thread so that handlers can
                                // touch controls. The return leaves the page loop at once.
                                UiThreadHelper.DoInUiThread(() => this.RaisePrintFinishedEvent(true), x => x);
                                return;
                            }

                            this._reportToPrint.AddPage(page);
                        }

                        // PrintDialog and the rendered document are used on the UI thread, so
                        // printing is marshalled there. This callback may run on a worker thread.
                        UiThreadHelper.DoInUiThread(this.DoPrint, x => x);
                    }
                    catch (Exception ex)
                    {
                        this._log.Error("Error printing the retrieved pages.", ex);
                        UiThreadHelper.DoInUiThread(() => this.RaisePrintFinishedEvent(ex), theEx => theEx);
                    }
                };

            // Errors from page retrieval itself arrive here, separate from errors raised while
            // adding or printing pages.
            worker.AsyncError = (ex) =>
                {
                    this._log.Error("Error retrieving pages.", ex);
                    UiThreadHelper.DoInUiThread(() => this.RaisePrintFinishedEvent(ex), theEx => theEx);
                };

            this._reportProcessor.GetPageRange(this._pageRange, worker);
        }

        /// <summary>
        /// This method is used to handle different paper size settings, from/to physical/virtual printers like OneNote.
        /// </summary>
        /// <param name="currentPageSettingsData">current settings</param>
        private void ModifyPrinterPageSettings(PageSettingsData currentPageSettingsData)
        {
            // The ticket's current size and orientation are stored before they are overwritten.
            // RestorePrinterSettings puts them back when the job finishes, so the override affects
            // only this print.
            this._originalPageMediaSize = this._printDialog.PrintTicket.PageMediaSize;
            this._originalPageOrientation = this._printDialog.PrintTicket.PageOrientation;

            // Try to find a corresponding size to report settings and set it as PageMediaSize
            foreach (PageMediaSize capability in this._printDialog.PrintQueue.GetPrintCapabilities().PageMediaSizeCapability)
            {
                if (capability.Width != null && capability.Height != null)
                {
                    var capabilityWidth = new Measure(capability.Width.Value, Unit.Pixels);
                    var capabilityHeight = new Measure(capability.Height.Value, Unit.Pixels);
                    var reportWidth = new Measure(currentPageSettingsData.Width, Unit.Pixels);
                    var reportHeight = new Measure(currentPageSettingsData.Height, Unit.Pixels);

                    // The capability is compared with the report's unoriented Width and Height,
                    // not the oriented values. Orientation is applied separately afterwards, so a
                    // landscape report still matches a portrait-listed paper size.
                    if (Utilities.MeasurePaperEqualsTolerance(capabilityWidth, capabilityHeight, reportWidth, reportHeight))
                    {
                        // Only the first matching capability is used. If none matches, the printer
                        // keeps its own paper size and only the orientation below is forced.
                        this._printDialog.PrintTicket.PageMediaSize = capability;
                        break;
                    }
                }
            }

            // force the orientation of the paper
            this._printDialog.PrintTicket.PageOrientation = currentPageSettingsData.IsLandscape ? System.Printing.PageOrientation.Landscape : System.Printing.PageOrientation.Portrait;
        }

        private void RaisePrintStartedEvent()
        {
            // Every raise method returns early once the job is cancelled.
            if (this._printCancelled)
            {
                return;
            }

            if (this.PrintStarted != null)
            {
                this.PrintStarted(this, new PrintServiceStartedEventArgs());
            }
        }

        private void RaisePrintFinishedEvent(bool cancelled)
        {
            // Once Cancel has set the flag, this returns before anything else, so neither
            // RestorePrinterSettings nor PrintFinished runs for a cancelled job.
            if (this._printCancelled)
            {
                return;
            }

            this.RestorePrinterSettings();

            if (this.PrintFinished != null)
            {
                this.PrintFinished(this, new PrintServiceFinishedEventArgs(cancelled));
            }
        }

        private void RaisePrintFinishedEvent(Exception error)
        {
            if (this._printCancelled)
            {
                return;
            }

            this.RestorePrinterSettings();

            if (this.PrintFinished != null)
            {
                this.PrintFinished(this, new PrintServiceFinishedEventArgs(error));
            }
        }

        private void RaisePrintDialogOpened()
        {
            if (this._printCancelled)
            {
                return;
            }

            if (this.PrintDialogOpened != null)
            {
                this.PrintDialogOpened(this, new EventArgs());
            }
        }

        private void RaisePrintDialogClosed(bool cancelled)
        {
            if (this._printCancelled)
            {
                return;
            }

            if (this.PrintDialogClosed != null)
            {
                this.PrintDialogClosed(this, new PrintServicePrintDialogClosedEventArgs(cancelled));
            }
        }

        private void RestorePrinterSettings()
        {
            // Settings are put back only when ModifyPrinterPageSettings ran for this job.
            // Otherwise the original fields may be left over from an earlier job and must not be
            // applied.
            if (this._overridePrinterSettings == false)
            {
                return;
            }

            this._printDialog.PrintTicket.PageMediaSize = this._originalPageMediaSize;
            this._printDialog.PrintTicket.PageOrientation = this._originalPageOrientation;
        }
        #endregion //Private methods
    }
}
