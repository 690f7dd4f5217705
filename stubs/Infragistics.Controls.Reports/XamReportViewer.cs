// Stand-in for the report viewer control XamReportViewer (the control class and its template,
// which the first commit does not hold). It carries the members that ViewerStateMachine, the
// WinForms wrapper (059) and the bindings use: it drives ViewerStateMachine, raises the viewer's
// events, holds the toolbar/visual state as plain values and shows the rendered page as content.
// It exports to the formats the stand-in export documents write (PDF, XLS, XLSX); CreateExporter
// returns the plain ClientExporter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Reports.Primitives;
using Infragistics.Controls.Reports.ViewModel;
using Infragistics.Models.Presentation;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Page = Infragistics.Reports.Instance.Page;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Shows a report and lets the user navigate, print and export it.
    /// </summary>
    public class XamReportViewer : ContentControl
    {
        internal delegate void GoToErrorStateDelegate(bool hideReport);
        internal delegate void LoadErrorStateDelegate(ErrorState error);

        private static readonly string[] ExportFormats = new[] { "PDF", "XLS", "XLSX" };

        private readonly ViewerStateMachine _stateMachine;
        private readonly ReportParametersViewModel _parametersViewModel;
        private readonly DataRenderer _renderer;
        private ViewerRenderSettings _renderSettings;
        private Report _reportDefinition;
        private int _currentPage;
        private bool _changingPage;
        private int _zoomScale = 100;

        public XamReportViewer()
        {
            this._renderer = new DataRenderer();
            this._renderer.AddStyles(ViewerBindings.DataTypeInstance);
            this.RenderForPrinting = page => this._renderer.Render(page, this, false);

            this.AutoRender = true;
            this.IsParametersPaneVisible = true;
            this.PageFit = PageFit.None;
            this.ToolBarSettings = new ToolBarSettings();
            this.Parameters = new ParameterCollection();
            this.CurrentState = "Empty";

            this._parametersViewModel = new ReportParametersViewModel();
            this._parametersViewModel.ParametersProcessingFinished += this.ParametersProcessingFinished;
            this._parametersViewModel.SubmitClicked += this.ParametersSubmitClicked;
            this._parametersViewModel.ParametersNeedToReload += this.ParametersNeedToReload;

            this._stateMachine = new ViewerStateMachine(this);
            this.Loaded += (s, e) => this._stateMachine.IsVisualReady = true;
        }

        #region Events

        public event EventHandler<Infragistics.Reports.ErrorEventArgs> RenderingError;
        public event EventHandler<EventArgs> ZoomScaleChanged;
        public event EventHandler<EventArgs> ReportProcessingRequested;
        public event EventHandler<Infragistics.Reports.ErrorEventArgs> ReportParametersProcessingError;
        public event EventHandler<EventArgs> ReportParametersSubmit;
        public event EventHandler<EventArgs> ExportStarted;
        public event EventHandler<ExportCompletedEventArgs> ExportCompleted;
        public event EventHandler<ExportCanceledEventArgs> ExportCanceled;
        public event EventHandler<ExportProgressEventArgs> ExportProgress;
        public event EventHandler<ProcessingStartedEventArgs> ProcessingStarted;
        public event EventHandler<ProcessingProgressEventArgs> ProcessingProgress;
        public event EventHandler<ProcessingCanceledEventArgs> ProcessingCanceled;
        public event EventHandler<ProcessingCompletedEventArgs> ProcessingCompleted;
        public event EventHandler<EventArgs> PrintStarted;
        public event EventHandler<PrintFinishedEventArgs> PrintFinished;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the names of the formats a report can be exported to.
        /// </summary>
        public static IEnumerable<string> AvailableExportFormats
        {
            get { return ExportFormats; }
        }

        public bool AutoRender { get; set; }

        public bool IsParametersPaneVisible { get; set; }

        public PageFit PageFit { get; set; }

        public System.Windows.Thickness PageMargin { get; set; }

        public ToolBarSettings ToolBarSettings { get; set; }

        public ParameterCollection Parameters { get; set; }

        public RegionInfo RegionInfo
        {
            get { return RegionInfo.CurrentRegion; }
        }

        public int ZoomScale
        {
            get
            {
                return this._zoomScale;
            }

            set
            {
                if (this._zoomScale == value)
                {
                    return;
                }

                this._zoomScale = value;
                this.ZoomScaleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the shown page. A change goes to the state machine, which fetches the page;
        /// changes the state machine makes while it fetches are only stored.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return this._currentPage;
            }

            set
            {
                if (this._currentPage == value)
                {
                    return;
                }

                int actualPage = this._currentPage;
                this._currentPage = value;
                // Page 0 means no page is shown; only a real page is fetched.
                if (!this._changingPage && value >= 1)
                {
                    this._changingPage = true;
                    try
                    {
                        this._stateMachine.CurrentPageChanged(actualPage, value);
                    }
                    finally
                    {
                        this._changingPage = false;
                    }
                }
            }
        }

        public ViewerRenderSettings RenderSettings
        {
            get
            {
                return this._renderSettings;
            }

            set
            {
                if (this._renderSettings != null)
                {
                    this._renderSettings.DataReady -= this.RenderSettingsDataReady;
                }

                this._renderSettings = value;
                if (value != null)
                {
                    value.DataReady += this.RenderSettingsDataReady;
                }

                this.ApplyRenderSettings();
            }
        }

        public PageSettingsData CurrentPageSettingsData
        {
            get { return this._stateMachine.CurrentPageSettingsData; }
        }

        public bool IsWindowsFormsContext { get; set; }

        internal Report ReportDefinition
        {
            get
            {
                return this._reportDefinition;
            }

            set
            {
                this._reportDefinition = value;
                this._stateMachine.ReportDefinition = value;
            }
        }

        internal Func<Page, RenderedObject> RenderForPrinting { get; private set; }

        internal string CurrentState { get; private set; }

        internal string PreviousState { get; private set; }

        internal ErrorState ErrorState { get; private set; }

        internal bool IsToolbarEnabled { get; private set; }

        internal bool AreNavigationButtonsEnabled { get; private set; }

        internal bool AreExportButtonsEnabled { get; private set; }

        internal bool AreZoomButtonsEnabled { get; private set; }

        internal int TotalPages { get; private set; }

        internal double ExportProgressValue { get; private set; }

        internal int PrintedPage { get; private set; }

        #endregion

        #region Public methods

        public void RenderReport()
        {
            this._stateMachine.Render(true, this.GetParameterValuesFromBinding());
        }

        public void Refresh()
        {
            this.RefreshInternal();
        }

        public void Repaginate(PageSettingsData pageSettingsData)
        {
            this._stateMachine.Repaginate(pageSettingsData);
        }

        public void Cancel()
        {
            this._stateMachine.Cancel();
        }

        public void CancelExport()
        {
            this._stateMachine.CancelExport();
        }

        public void MoveToFirstPage()
        {
            this.CurrentPage = 1;
        }

        public void MoveToLastPage()
        {
            this.CurrentPage = this._stateMachine.TotalPages;
        }

        public void MoveToPreviousPage()
        {
            if (this.CurrentPage > 1)
            {
                this.CurrentPage--;
            }
        }

        public void MoveToNextPage()
        {
            if (this.CurrentPage < this._stateMachine.TotalPages)
            {
                this.CurrentPage++;
            }
        }

        public void FitToPage()
        {
            this.PageFit = PageFit.FullPage;
        }

        public void FitToWidth()
        {
            this.PageFit = PageFit.PageWidth;
        }

        public void Export(Stream targetStream, string renderingFormat)
        {
            this._stateMachine.Export(targetStream, renderingFormat, null, null);
        }

        public IClientExporter CreateExporter(Uri definitionUri)
        {
            return new ClientExporter(definitionUri, null, null);
        }

        public IClientExporter CreateExporter(Stream definitionStream)
        {
            return new ClientExporter(null, definitionStream, null);
        }

        public IClientExporter CreateExporter(Uri definitionUri, Uri serviceEndpointDefinitionUri)
        {
            return new ClientExporter(definitionUri, null, serviceEndpointDefinitionUri);
        }

        public void PrintWithDialog()
        {
            this._stateMachine.PrintWithDialog();
        }

        public void Print(PaperSettings paperSettings, string printerName, PageRange range, bool displayPrintDialogOnConflict)
        {
            PrintQueue printer = new LocalPrintServer().GetPrintQueue(printerName);
            this._stateMachine.Print(paperSettings, printer, range, displayPrintDialogOnConflict);
        }

        #endregion

        #region Members used by the state machine

        internal void ApplyAutoRender()
        {
            this._stateMachine.ApplyAutoRender();
        }

        internal bool HasValidSettings()
        {
            return this._reportDefinition != null ||
                (this._renderSettings != null && this._renderSettings.IsRequiredConfigurationSet() && this._renderSettings.IsRequiredDataSource());
        }

        internal IDictionary<string, string> GetParameterValuesFromBinding()
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (this.Parameters != null)
            {
                foreach (ReportParameter parameter in this.Parameters.Where(p => !string.IsNullOrEmpty(p.ParameterName)))
                {
                    values[parameter.ParameterName] = parameter.ParameterValue == null ? null : Convert.ToString(parameter.ParameterValue, CultureInfo.InvariantCulture);
                }
            }

            return values;
        }

        internal void CheckForReportParameters(bool firstTime, bool isCascadeReload)
        {
            IDictionary<string, string> boundValues = this.GetParameterValuesFromBinding();
            this._parametersViewModel.BindedParameterValues = boundValues;
            this._parametersViewModel.ForceHideParametersPane = !this.IsParametersPaneVisible;
            if (firstTime)
            {
                this._parametersViewModel.Reset();
            }

            this._stateMachine.GetParametersValues(firstTime ? boundValues : this._parametersViewModel.SelectedParameterValues, isCascadeReload);
        }

        internal void LoadParametersViewModel(IEnumerable<Infragistics.Reports.Engine.Parameter> parameters)
        {
            this._parametersViewModel.LoadReportParameters(parameters);
        }

        internal void RefreshInternal()
        {
            this._stateMachine.Render(false, this._parametersViewModel.SelectedParameterValues);
        }

        internal void Render(Page page, bool loadingPage)
        {
            RenderedObject rendered = this._renderer.Render(page, this, false);
            this.Content = rendered.Representation;
            if (loadingPage)
            {
                this.SetVisualState("Loaded");
            }
        }

        internal void ClearPageContainer()
        {
            this.Content = null;
        }

        internal void SetVisualState(string state)
        {
            this.PreviousState = this.CurrentState;
            this.CurrentState = state;
            VisualStateManager.GoToState(this, state, true);
        }

        internal void LoadErrorState(ErrorState error)
        {
            this.ErrorState = error;
        }

        internal void DisableToolbar()
        {
            this.IsToolbarEnabled = false;
        }

        internal void EnableToolBarNavigationButtons()
        {
            this.IsToolbarEnabled = true;
            this.AreNavigationButtonsEnabled = true;
        }

        internal void DisableToolBarNavigationButtons()
        {
            this.AreNavigationButtonsEnabled = false;
        }

        internal void EnableToolBarExportButtons()
        {
            this.IsToolbarEnabled = true;
            this.AreExportButtonsEnabled = true;
        }

        internal void DisableToolBarExportButtons()
        {
            this.AreExportButtonsEnabled = false;
        }

        internal void EnableToolBarZoomButtons()
        {
            this.IsToolbarEnabled = true;
            this.AreZoomButtonsEnabled = true;
        }

        internal void DisableToolBarZoomButtons()
        {
            this.AreZoomButtonsEnabled = false;
        }

        internal void UpdateToolBarCurrentPage(int pageNumber)
        {
            this._changingPage = true;
            try
            {
                this.CurrentPage = pageNumber;
            }
            finally
            {
                this._changingPage = false;
            }
        }

        internal void UpdateToolBarTotalPages(int totalPages)
        {
            this.TotalPages = totalPages;
        }

        internal void SetExportProgress(double progress)
        {
            this.ExportProgressValue = progress;
        }

        internal void ReportPrintProgress(int pageNumber, int totalPages)
        {
            this.PrintedPage = pageNumber;
            this.TotalPages = totalPages;
        }

        internal bool NotifyRenderingError(Infragistics.Reports.ErrorEventArgs e)
        {
            this.RenderingError?.Invoke(this, e);
            return e.Handled;
        }

        internal void NotifyReportProcessingRequested()
        {
            this.ReportProcessingRequested?.Invoke(this, EventArgs.Empty);
        }

        internal void NotifyReportParametersProcessingError(Exception error)
        {
            this.ReportParametersProcessingError?.Invoke(this, new Infragistics.Reports.ErrorEventArgs(error));
        }

        internal void NotifyExportStarted()
        {
            this.ExportStarted?.Invoke(this, EventArgs.Empty);
        }

        internal void NotifyExportProgress(int elementsProcessed, int totalElements, bool isSaving)
        {
            this.ExportProgress?.Invoke(this, new ExportProgressEventArgs(elementsProcessed, totalElements, isSaving));
        }

        internal void NotifyExportCanceled(Exception error, Stream stream)
        {
            this.ExportCanceled?.Invoke(this, new ExportCanceledEventArgs { Error = error, Stream = stream });
        }

        internal void NotifyExportCompleted(ExportCompletedEventArgs e)
        {
            this.ExportCompleted?.Invoke(this, e);
        }

        internal void NotifyProcessingStarted(bool isRepaginating)
        {
            this.ProcessingStarted?.Invoke(this, new ProcessingStartedEventArgs(isRepaginating));
        }

        internal void NotifyProcessingProgress(bool isRepaginating, int pagesProcessed)
        {
            this.ProcessingProgress?.Invoke(this, new ProcessingProgressEventArgs(isRepaginating, pagesProcessed));
        }

        internal void NotifyProcessingCanceled(bool isRepaginating, Exception error)
        {
            this.ProcessingCanceled?.Invoke(this, new ProcessingCanceledEventArgs(isRepaginating, error));
        }

        internal void NotifyProcessingCompleted(bool isRepaginating, int totalPages)
        {
            this.ProcessingCompleted?.Invoke(this, new ProcessingCompletedEventArgs(isRepaginating, totalPages));
        }

        internal void NotifyPrintStarted(EventArgs e)
        {
            this.PrintStarted?.Invoke(this, e);
        }

        internal void NotifyPrintFinished(PrintFinishedEventArgs e)
        {
            this.PrintFinished?.Invoke(this, e);
        }

        #endregion

        #region Private methods

        private void ApplyRenderSettings()
        {
            var client = this._renderSettings as ClientRenderSettings;
            var server = this._renderSettings as ServerRenderSettings;

            this._stateMachine.ChangingSettingsDemarcationFlag = true;
            if (client != null)
            {
                this._stateMachine.DefinitionUri = client.DefinitionUri;
                this._stateMachine.DefinitionStream = client.DefinitionStream;
                this._stateMachine.DataSources = client.DataSources;
            }
            else if (server != null)
            {
                this._stateMachine.DefinitionUri = server.DefinitionUri;
                this._stateMachine.ServerUri = server.ServiceEndpointUri;
            }

            this._stateMachine.ChangingSettingsDemarcationFlag = false;
        }

        private void RenderSettingsDataReady(object sender, EventArgs e)
        {
            this._stateMachine.ApplyAutoRender();
        }

        private void ParametersProcessingFinished(object sender, ParametersEventArgs e)
        {
            // Without a pane to fill in, the report goes on with the bound and default values.
            if (!e.ReportContainsParameters)
            {
                this._stateMachine.ParametersReady(this._parametersViewModel.SelectedParameterValues);
            }
        }

        private void ParametersSubmitClicked(object sender, ParametersValidationEventArgs e)
        {
            if (e.ValidationErrors.Any())
            {
                return;
            }

            this.ReportParametersSubmit?.Invoke(this, EventArgs.Empty);
            this._stateMachine.ParametersReady(this._parametersViewModel.SelectedParameterValues);
        }

        private void ParametersNeedToReload(object sender, EventArgs e)
        {
            this.CheckForReportParameters(false, true);
        }

        #endregion
    }
}
