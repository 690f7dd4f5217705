namespace Infragistics.Win.GarnoZoReportViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using Infragistics.Controls.Reports;
    using Infragistics.Reports;

    /// <summary>
    /// A control that allows standard display and navigation operations for Ultra reports.
    /// </summary>
    [ToolboxBitmap(typeof(UltraReportViewer), "Icon.png"), Designer("Infragistics.Win.GarnoZoReportViewer.Design.UltraReportViewerDesigner, Fensarix.Win.GarnoZoReportViewer.v14.2.Design, Version=14.2.20142.1025, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    public sealed partial class UltraReportViewer : UserControl
    {
        #region Static

        /// <summary>
        /// The type initializer.
        /// </summary>
        static UltraReportViewer()
        {
            // Register the DynamicDesignerProvider on top of the provider for all types.
            TypeDescriptionProvider originalProvider = TypeDescriptor.GetProvider(typeof(object));
            // Runs once per AppDomain, before the first use of this type. Because the provider is
            // added for typeof(object), it changes type description lookups for every type in the
            // process, not just this control. The existing provider is read first and handed to
            // the new one, so the new one is built over whatever provider was already in place.
            TypeDescriptor.AddProvider(new DynamicDesignerProvider(originalProvider), typeof(object));
        }

        /// <summary>
        /// Gets an enumeration of available export formats.
        /// </summary>
        public static IEnumerable<string> AvailableExportFormats
        {
            get
            {
                // Static and forwarded to XamReportViewer, so it can be read without creating this
                // control or its WPF host.
                return Infragistics.Controls.Reports.XamReportViewer.AvailableExportFormats;
            }
        }

        #endregion // Static

        #region Events

        /// <summary>
        /// Occurs when an exception is raised inside viewer.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("RenderingErrorDescription"), Browsable(true)]
        public event EventHandler<Infragistics.Reports.ErrorEventArgs> RenderingError;

        /// <summary>
        /// Occurs when the <see cref="ZoomScale"/> property value changes.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ZoomScaleEventDescription"), Browsable(true)]
        public event EventHandler<EventArgs> ZoomScaleChanged;

        /// <summary>
        /// Occurs when viewer requests report processing.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ReportProcessingRequestedEventDescription"), Browsable(true)]
        public event EventHandler<EventArgs> ReportProcessingRequested;

        /// <summary>
        /// Occurs when an exception is raised during parameters processing.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ReportParametersProcessingErrorEventDescription"), Browsable(true)]
        public event EventHandler<Infragistics.Reports.ErrorEventArgs> ReportParametersProcessingError;

        /// <summary>
        /// Occurs when viewer requests report to be processed with new parameters.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ReportParametersSubmitEventDescription"), Browsable(true)]
        public event EventHandler<EventArgs> ReportParametersSubmit;

        /// <summary>
        /// Occurs when export operation is started.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ExportStartedEventDescription"), Browsable(true)]
        public event EventHandler<EventArgs> ExportStarted;

        /// <summary>
        /// Occurs when export operation is completed.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ExportCompletedEventDescription"), Browsable(true)]
        public event EventHandler<ExportCompletedEventArgs> ExportCompleted;

        /// <summary>
        /// Occurs when export operation is canceled.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ExportCanceledEventDescription"), Browsable(true)]
        public event EventHandler<ExportCanceledEventArgs> ExportCanceled;

        /// <summary>
        /// Occurs when export progress is changed.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ExportProgressEventDescription"), Browsable(true)]
        public event EventHandler<ExportProgressEventArgs> ExportProgress;

        /// <summary>
        /// Occurs when report processing is started.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ProcessingStartedEventDescription"), Browsable(true)]
        public event EventHandler<ProcessingStartedEventArgs> ProcessingStarted;

        /// <summary>
        /// Occurs when report processing is advanced.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ProcessingProgressEventDescription"), Browsable(true)]
        public event EventHandler<ProcessingProgressEventArgs> ProcessingProgress;

        /// <summary>
        /// Occurs when report processing is canceled.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ProcessingCanceledEventDescription"), Browsable(true)]
        public event EventHandler<ProcessingCanceledEventArgs> ProcessingCanceled;

        /// <summary>
        /// Occurs when report processing is completed.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("ProcessingCompletedEventDescription"), Browsable(true)]
        public event EventHandler<ProcessingCompletedEventArgs> ProcessingCompleted;

        /// <summary>
        /// Occurs when viewer is printing.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("PrintStartedEventDescription"), Browsable(true)]
        public event EventHandler<EventArgs> PrintStarted;

        /// <summary>
        /// Occurs when viewer has finished printing.
        /// </summary>
        [LocalizedCategory("ViewerEvents"), LocalizedDescription("PrintFinishedEventDescription"), Browsable(true)]
        public event EventHandler<PrintFinishedEventArgs> PrintFinished;

        #endregion // Events

        #region Private members
        /// <summary>
        /// Guards only the Parameters property.
        /// </summary>
        private readonly object _lock = new object();
        private readonly XamReportViewerWrapper _wrapper;
        private readonly Infragistics.Controls.Reports.XamReportViewer _viewer;
        private readonly ToolBarSettings _toolBarSettings;
        private ViewerRenderSettingsBase _renderSettings;
        private ItemCollection<Parameter> _parameters;
        private PageMargin _pageMargin;

        #endregion // Private members

        #region Public members

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraReportViewer"/> class.
        /// </summary>
        public UltraReportViewer()
        {
            // Must run first. It creates ViewerElementHost, which is given the wrapper as its
            // child just below.
            this.InitializeComponent();

            this._wrapper = new XamReportViewerWrapper();
            // The inner viewer comes from the wrapper, so both readonly fields refer to the same
            // WPF tree hosted in ViewerElementHost.
            this._viewer = this._wrapper.Viewer;
            this.ViewerElementHost.Child = this._wrapper;

            // Only ReportViewerException is translated into UltraReportViewerException. Any other
            // exception from setup reaches the caller as is, and no control is constructed.
            try
            {
                // Gives the inner viewer its own toolbar settings object before the
                // ToolBarSettings wrapper is built over the viewer further down.
                this._viewer.ToolBarSettings = new Infragistics.Controls.Reports.ToolBarSettings();

                // Every inner event is subscribed so it can be re-raised from this control. None
                // of these subscriptions are removed anywhere in this class.
                this._viewer.RenderingError += this.OnRenderingError;
                this._viewer.ZoomScaleChanged += this.OnZoomScaleChanged;
                this._viewer.ExportStarted += this.OnExportStarted;
                this._viewer.ExportProgress += this.OnExportProgress;
                this._viewer.ExportCanceled += this.OnExportCanceled;
                this._viewer.ExportCompleted += this.OnExportCompleted;
                this._viewer.ReportProcessingRequested += this.OnReportProcessingRequested;
                this._viewer.ReportParametersProcessingError += this.OnReportParametersProcessingError;
                this._viewer.ReportParametersSubmit += this.OnReportParametersSubmit;
                this._viewer.ProcessingStarted += this.OnProcessingStarted;
                this._viewer.ProcessingProgress += this.OnProcessingProgress;
                this._viewer.ProcessingCanceled += this.OnProcessingCanceled;
                this._viewer.ProcessingCompleted += this.OnProcessingCompleted;
                this._viewer.PrintStarted += this.OnPrintStarted;
                this._viewer.PrintFinished += this.OnPrintFinished;

                // Seeds the margin from the viewer's own value. Because _pageMargin is still null,
                // the setter does not return early and writes the same thickness back to the
                // viewer.
                this.PageMargin = new PageMargin() { InternalThickness = this._viewer.PageMargin };

                this._viewer.IsWindowsFormsContext = true;

                // These are the default render settings. The setter also pushes their
                // ViewerRenderSettings into the inner viewer.
                this.RenderSettings = new ClientRenderSettings();

                this._toolBarSettings = new ToolBarSettings(this._viewer);

                // ParameterAdded adds straight into _viewer.Parameters, so this collection has to
                // exist before the Parameters setter below runs.
                this._viewer.Parameters = new Infragistics.Controls.Reports.ParameterCollection();
                // Starts empty, so nothing is replayed. From here on, every Add or Remove is
                // mirrored into the viewer by ParameterAdded and ParameterRemoved.
                this.Parameters = new ItemCollection<Parameter>();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets merged dictioanry that allows to set the custom resource file for the viewer control.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("MergedDictionaryDescription"), Browsable(true)]
        [Editor("Infragistics.Win.GarnoZoReportViewer.Design.ResourcesTypeEditor, Fensarix.Win.GarnoZoReportViewer.v14.2.Design", typeof(UITypeEditor))]
        public Uri MergedDictionary
        {
            get
            {
                if (this._wrapper == null)
                {
                    return null;
                }

                return this._wrapper.MergedDictionaries;
            }

            set
            {
                if (this._wrapper != null)
                {
                    this._wrapper.MergedDictionaries = value;
                    // Redraws the host so the new resources show at once.
                    this.ViewerElementHost.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether viewer control should be rendered right after report has been loaded.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("AutoRenderDescription"), Browsable(true)]
        public bool AutoRender
        {
            get
            {
                return this._viewer.AutoRender;
            }

            set
            {
                this._viewer.AutoRender = value;
            }
        }

        /// <summary>
        /// Gets or sets values specifying how a report will be presented.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("RenderSettingsDescription"), Browsable(true)]
        [Editor("Infragistics.Win.GarnoZoReportViewer.Design.RenderSettingsTypeEditor, Fensarix.Win.GarnoZoReportViewer.v14.2.Design", typeof(UITypeEditor))]
        public ViewerRenderSettingsBase RenderSettings
        {
            get
            {
                return this._renderSettings;
            }

            set
            {
                // Null is allowed and clears the inner viewer's settings as well. The getter
                // returns this outer object, not the inner one.
                this._renderSettings = value;

                // Update inner settings.
                this._viewer.RenderSettings = this._renderSettings == null ? null : this._renderSettings.ViewerRenderSettings;
            }
        }

        /// <summary>
        /// Gets or sets page margin settings.
        /// </summary>
        public PageMargin PageMargin
        {
            get
            {
                return this._pageMargin;
            }

            set
            {
                // Null is rejected here. Unlike RenderSettings, a margin is always required.
                Infragistics.Reports.DataContract.NotNull(value, "value");

                // An equal margin returns early and leaves the viewer untouched. That covers the
                // same object, or another object with the same InternalThickness. In the second
                // case the old instance is kept, so the getter goes on returning the previous
                // object rather than the one just assigned. The first assignment always gets
                // through because _pageMargin starts as null.
                if (this._pageMargin != null && 
                    ((object)this._pageMargin == (object)value || this._pageMargin.InternalThickness == value.InternalThickness))
                {
                    return;
                }

                this._pageMargin = value;
                this._viewer.PageMargin = this._pageMargin.InternalThickness;
            }
        }

        /// <summary>
        /// Specifies the current page in the viewer.
        /// </summary>
        [Browsable(false), LocalizedCategory("SettingsCategory"), LocalizedDescription("CurrentPageDescription")]
        public int CurrentPage
        {
            get
            {
                return this._viewer.CurrentPage;
            }

            set
            {
                this._viewer.CurrentPage = value;
            }
        }

        /// <summary>
        /// Specifies whether the parameters pane is visible.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("IsParameterPaneVisibleDescription"), Browsable(true)]
        public bool IsParametersPaneVisible
        {
            get
            {
                return this._viewer.IsParametersPaneVisible;
            }

            set
            {
                this._viewer.IsParametersPaneVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets how a report will be sized in viewer.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("PageFitDescription"), Browsable(true)]
        public Infragistics.Controls.Reports.PageFit PageFit
        {
            get
            {
                // Only FullPage and PageWidth are passed through. Any other value, including
                // undefined enum values, comes back as None.
                switch (this._viewer.PageFit)
                {
                    case Infragistics.Controls.Reports.PageFit.FullPage:
                        return Infragistics.Controls.Reports.PageFit.FullPage;

                    case Infragistics.Controls.Reports.PageFit.PageWidth:
                        return Infragistics.Controls.Reports.PageFit.PageWidth;

                    default:
                        return Infragistics.Controls.Reports.PageFit.None;
                }
            }

            set
            {
                // Mirrors the getter: anything other than FullPage or PageWidth is stored as None.
                // A round trip therefore only preserves these three values.
                switch (value)
                {
                    case Infragistics.Controls.Reports.PageFit.FullPage:
                        this._viewer.PageFit = Infragistics.Controls.Reports.PageFit.FullPage;
                        break;

                    case Infragistics.Controls.Reports.PageFit.PageWidth:
                        this._viewer.PageFit = Infragistics.Controls.Reports.PageFit.PageWidth;
                        break;

                    default:
                        this._viewer.PageFit = Infragistics.Controls.Reports.PageFit.None;
                        break;
                }
            }
        }

        #region Parameters

        /// <summary>
        /// Gets or sets parameters used in client report.
        /// </summary>
        /// <remarks>
        /// Parameters can be auto-generated from datasource via CreateDefaultParameterizationSource method and GenerateParametersFromParameterizationSource method.
        /// </remarks>
        [Browsable(false), LocalizedCategory("SettingsCategory"), LocalizedDescription("ParametersDescription")]
        public ItemCollection<Parameter> Parameters
        {
            get
            {
                // The lock covers only reading or swapping the collection reference. The returned
                // collection itself is not guarded, so items added through it are added outside
                // the lock.
                lock (this._lock)
                {
                    return this._parameters;
                }
            }

            set
            {
                lock (this._lock)
                {
                    if (this._parameters != null)
                    {
                        // Clear runs while the handlers are still attached, so any removals it
                        // reports reach ParameterRemoved and leave the viewer. It also empties the
                        // caller's old collection object, not just this control's reference to it.
                        this._parameters.Clear();
                        this._parameters.ItemAdded -= this.ParameterAdded;
                        this._parameters.ItemRemoved -= this.ParameterRemoved;
                    }

                    this._parameters = value;

                    if (this._parameters != null)
                    {
                        this._parameters.ItemAdded += this.ParameterAdded;
                        this._parameters.ItemRemoved += this.ParameterRemoved;

                        if (this._parameters.Count > 0)  // Update _viewer to include parameters.
                        {
                            // Items already in the new collection raised ItemAdded before this
                            // control subscribed. They are replayed by hand so the viewer gets
                            // them too.
                            foreach (var item in this._parameters)
                            {
                                ParameterAdded(this, new ItemCollectionEventArgs<Parameter>(item));
                            }
                        }
                    }
                }
            }
        }

        #endregion // Parameters

        /// <summary>
        /// Gets or sets zoom scale used by the <see cref="Infragistics.Controls.Reports.PageFit.None"/> page fit mode.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("ZoomScaleDescription"), Browsable(true)]
        public int ZoomScale
        {
            get
            {
                return this._viewer.ZoomScale;
            }

            set
            {
                this._viewer.ZoomScale = value;
            }
        }

        /// <summary>
        /// Gets an object that allows custimization of viewer's toolbar.
        /// </summary>
        [LocalizedCategory("SettingsCategory"), LocalizedDescription("ToolbarSettingsDescription"), Browsable(true)]
        public ToolBarSettings ToolBarSettings
        {
            get
            {
                return this._toolBarSettings;
            }
        }

        #endregion

        /// <summary>
        /// Renders the report.
        /// </summary>
        public void RenderReport()
        {
            this._viewer.RenderReport();
        }

        /// <summary>
        /// Refreshes the user interface of the viewer without process the report.
        /// </summary>
        public void RefreshReport()
        {
            this._viewer.Refresh();
        }

        /// <summary>
        /// Repaginates the report.
        /// </summary>
        /// <param name="pageSettings">The current page settings.</param>
        public void Repaginate(PageSettings pageSettings)
        {
            // Checked here so a null fails before ViewerPageSettings is read.
            Infragistics.Reports.DataContract.NotNull(pageSettings, "pageSettings");

            this._viewer.Repaginate(pageSettings.ViewerPageSettings);
        }

        /// <summary>
        /// Cancels processing and viewer.
        /// </summary>
        public void Cancel()
        {
            this._viewer.Cancel();
        }

        /// <summary>
        /// Cancels export operation.
        /// </summary>
        public void CancelExport()
        {
            this._viewer.CancelExport();
        }

        #region Navigation

        /// <summary>
        /// Goes to the report first page.
        /// </summary>
        public void MoveToFirstPage()
        {
            // Navigation translates ReportViewerException into UltraReportViewerException, so
            // callers only need to catch one type. FitToPage, FitToWidth, RenderReport,
            // RefreshReport, Cancel and CancelExport do not translate, and pass inner exceptions
            // through unchanged.
            try
            {
                this._viewer.MoveToFirstPage();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Goes to the report last page.
        /// </summary>
        public void MoveToLastPage()
        {
            try
            {
                this._viewer.MoveToLastPage();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Moves to the report previous page.
        /// </summary>
        public void MoveToPreviousPage()
        {
            try
            {
                this._viewer.MoveToPreviousPage();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Goes to the report next page.
        /// </summary>
        public void MoveToNextPage()
        {
            try
            {
                this._viewer.MoveToNextPage();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Fits to full page.
        /// </summary>
        public void FitToPage()
        {
            this._viewer.FitToPage();            
        }

        /// <summary>
        /// Fits to page width.
        /// </summary>
        public void FitToWidth()
        {
            this._viewer.FitToWidth();
        }

        #endregion // Navigation

        #region Export

        /// <summary>
        /// Exports the report to rendering format.
        /// </summary>
        /// <param name="targetStream">The stream to which export the report.</param>
        /// <param name="renderingFormat">The name of rendering format.</param>
        public void Export(System.IO.Stream targetStream, string renderingFormat)
        {
            try
            {
                // Same translation for export. The stream and format name are not checked here and
                // go to the viewer as given.
                this._viewer.Export(targetStream, renderingFormat);
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Creates a client exporter based on a definition source.
        /// </summary>
        /// <param name="definitionUri">Compiled definition source to be used for exporting.</param>
        /// <returns><see cref="IClientExporter"/> associated with passed in definition uri.</returns>
        public IClientExporter CreateExporter(Uri definitionUri)
        {
            // Goes through the inner viewer and is not wrapped, so its exceptions reach the caller
            // unchanged.
            return ViewerControl.CreateExporter(definitionUri);
        }

        /// <summary>
        /// Creates a client exporter based on a definition stream.
        /// </summary>
        /// <param name="definitionStream">Compiled definition stream to be used for exporting.</param>
        /// <returns><see cref="IClientExporter"/> associated with passed in definition stream.</returns>
        public IClientExporter CreateExporter(System.IO.Stream definitionStream)
        {
            return ViewerControl.CreateExporter(definitionStream);
        }

        /// <summary>
        /// Creates a service exporter.
        /// </summary>
        /// <param name="definitionUri">Service definition uri.</param>
        /// <param name="serviceEndpointDefinitionUri">Service endpoint definition uri.</param>
        /// <returns>Service exporter.</returns>
        public IClientExporter CreateExporter(Uri definitionUri, Uri serviceEndpointDefinitionUri)
        {
            return ViewerControl.CreateExporter(definitionUri, serviceEndpointDefinitionUri);
        }

        #endregion // Export

        #region Print

        /// <summary>
        /// Displays the Print dialog and prints the report.
        /// </summary>
        public void PrintWithDialog()
        {
            try
            {
                this._viewer.PrintWithDialog();
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Prints the report with specified paper settings.
        /// </summary>
        /// <param name="paperSettings">The page setup for printing.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="range">A value indicating whether to print all pages or a range of pages.</param>
        public void Print(PaperSettings paperSettings, string printerName, PageRange range)
        {
            // All three arguments are required. The checks run before any conversion, so a null
            // fails here rather than inside ToViewerPaperSettings or ToViewerPageRange.
            Infragistics.Reports.DataContract.NotNull(paperSettings, "paperSettings");
            Infragistics.Reports.DataContract.NotNull(printerName, "printerName");
            Infragistics.Reports.DataContract.NotNull(range, "range");

            try
            {
                // This overload always passes false for displayPrintDialogOnConflict, so
                // conflicting settings never bring up the Print dialog.
                this._viewer.Print(paperSettings.ToViewerPaperSettings(), printerName, range.ToViewerPageRange(), false);
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        /// <summary>
        /// Prints the report with specified paper settings.
        /// </summary>
        /// <param name="paperSettings">The page setup for printing.</param>
        /// <param name="printerName">The name of the printer to use.</param>
        /// <param name="range">A value indicating whether to print all pages or a range of pages.</param>
        /// <param name="displayPrintDialogOnConflict">If there are conflicts between settings, whether to display Print Dialog.</param>
        public void Print(PaperSettings paperSettings, string printerName, PageRange range, bool displayPrintDialogOnConflict)
        {
            Infragistics.Reports.DataContract.NotNull(paperSettings, "paperSettings");
            Infragistics.Reports.DataContract.NotNull(printerName, "printerName");
            Infragistics.Reports.DataContract.NotNull(range, "range");

            try
            {
                this._viewer.Print(
                    paperSettings.ToViewerPaperSettings(), 
                    printerName, 
                    range.ToViewerPageRange(), 
                    displayPrintDialogOnConflict);
            }
            catch (Infragistics.Controls.Reports.ReportViewerException x)
            {
                throw new UltraReportViewerException(x);
            }
        }

        #endregion

        /// <summary>
        /// Obtains actual page settings for the current report page.
        /// </summary>
        /// <returns>Page settings associated with current report page.</returns>
        public PageSettings GetCurrentPageSettings()
        {
            // The region decides the unit: metric regions get millimetres, others inches. The unit
            // is computed before the null check, so RegionInfo is read even when there is no page
            // data.
            var unit = this._viewer.RegionInfo.IsMetric ? Unit.Millimeter : Unit.Inch;
            var rawPageSettings = PageSettings.InPoints(this._viewer.CurrentPageSettingsData);
            // Callers get null, not an empty PageSettings, when the viewer reports no current page
            // data.
            if (rawPageSettings == null)
            {
                return null;
            }
            
            var pageSettings = new PageSettings();
            pageSettings.PageOrientation = rawPageSettings.IsLandscape ? PageOrientation.Landscape : PageOrientation.Portrait;

            // Raw margins are taken as points and converted afterwards. With 72 pt to the inch, a
            // 36 pt margin becomes 0.5 in, or 12.7 mm.
            var marginMeasures = new MarginSettings()
            {
                LeftMargin = new Measure(rawPageSettings.LeftMargin, Unit.Point),
                TopMargin = new Measure(rawPageSettings.TopMargin, Unit.Point),
                RightMargin = new Measure(rawPageSettings.RightMargin, Unit.Point),
                BottomMargin = new Measure(rawPageSettings.BottomMargin, Unit.Point),
                Mirrored = rawPageSettings.IsMirrored
            };

            // Convert first, then round, so the rounding applies to the values callers see. For
            // example, 10 pt in millimetres becomes 3.53 rather than 3.5277….
            marginMeasures.ConvertMeasuresTo(unit);
            marginMeasures.RoundMeasuresTo(2);
            pageSettings.MarginSettings = marginMeasures;

            // The paper size is matched from the raw width and height before any conversion. It is
            // then converted and rounded the same way as the margins.
            pageSettings.PaperSize = PaperSize.GetPaperSizeByDimensions(rawPageSettings.Width, rawPageSettings.Height);
            pageSettings.PaperSize.ConvertMeasuresTo(unit);
            pageSettings.PaperSize.RoundMeasuresTo(2);

            return pageSettings;
        }

        #endregion // Public members

        #region Internal members

        /// <summary>
        /// Exposes the inner viewer to this assembly. The CreateExporter overloads go through it.
        /// </summary>
        internal Infragistics.Controls.Reports.XamReportViewer ViewerControl
        {
            get { return this._viewer; }
        }

        #endregion // Internal members

        #region Private members

        #region Event handlers

        /// <summary>
        /// Keeps the viewer's collection in step with Parameters by adding the inner
        /// ViewerParameter of each new item.
        /// </summary>
        private void ParameterAdded(object sender, ItemCollectionEventArgs<Parameter> e)
        {
            this._viewer.Parameters.Add(e.Item.ViewerParameter);
        }

        private void ParameterRemoved(object sender, ItemCollectionEventArgs<Parameter> e)
        {
            // Removal matches on e.Item.ViewerParameter. It only takes effect if that property
            // returns the same object that was added.
            this._viewer.Parameters.Remove(e.Item.ViewerParameter);
        }

        /// <summary>
        /// Each forwarder re-raises the inner event with this control as sender. The event
        /// arguments are passed on unchanged.
        /// </summary>
        private void OnRenderingError(object sender, Infragistics.Reports.ErrorEventArgs e)
        {
            if (this.RenderingError != null)
            {
                this.RenderingError(this, e);
            }
        }

        private void OnZoomScaleChanged(object sender, EventArgs e)
        {
            if (this.ZoomScaleChanged != null)
            {
                this.ZoomScaleChanged(this, e);
            }
        }

        private void OnExportStarted(object sender, EventArgs e)
        {
            if (this.ExportStarted != null)
            {
                this.ExportStarted(this, e);
            }
        }

        private void OnExportProgress(object sender, ExportProgressEventArgs e)
        {
            if (this.ExportProgress != null)
            {
                this.ExportProgress(this, e);
            }
        }

        private void OnExportCanceled(object sender, ExportCanceledEventArgs e)
        {
            if (this.ExportCanceled != null)
            {
                this.ExportCanceled(this, e);
            }
        }

        private void OnExportCompleted(object sender, ExportCompletedEventArgs e)
        {
            if (this.ExportCompleted != null)
            {
                this.ExportCompleted(this, e);
            }
        }

        private void OnReportProcessingRequested(object sender, EventArgs e)
        {
            if (this.ReportProcessingRequested != null)
            {
                this.ReportProcessingRequested(this, e);
            }
        }

        private void OnReportParametersProcessingError(object sender, Infragistics.Reports.ErrorEventArgs e)
        {
            if (this.ReportParametersProcessingError != null)
            {
                this.ReportParametersProcessingError(this, e);
            }
        }

        private void OnReportParametersSubmit(object sender, EventArgs e)
        {
            if (this.ReportParametersSubmit != null)
            {
                this.ReportParametersSubmit(this, e);
            }
        }
        
        private void OnProcessingStarted(object sender, ProcessingStartedEventArgs e)
        {
            if (this.ProcessingStarted != null)
            {
                this.ProcessingStarted(this, e);
            }
        }

        private void OnProcessingProgress(object sender, ProcessingProgressEventArgs e)
        {
            if (this.ProcessingProgress != null)
            {
                this.ProcessingProgress(this, e);
            }
        }

        private void OnProcessingCanceled(object sender, ProcessingCanceledEventArgs e)
        {
            if (this.ProcessingCanceled != null)
            {
                this.ProcessingCanceled(this, e);
            }
        }

        private void OnProcessingCompleted(object sender, ProcessingCompletedEventArgs e)
        {
            if (this.ProcessingCompleted != null)
            {
                this.ProcessingCompleted(this, e);
            }
        }

        private void OnPrintFinished(object sender, Infragistics.Controls.Reports.PrintFinishedEventArgs e)
        {
            if (this.PrintFinished != null)
            {
                // The inner arguments are rewrapped. When Error is set, the new args carry only
                // the error and Canceled is dropped. Otherwise they carry only the Canceled flag.
                this.PrintFinished(this, e.Error == null ? new PrintFinishedEventArgs(e.Canceled) : new PrintFinishedEventArgs(e.Error));
            }
        }

        private void OnPrintStarted(object sender, EventArgs e)
        {
            if (this.PrintStarted != null)
            {
                this.PrintStarted(this, e);
            }
        }

        #endregion // Event handlers

        #endregion // Private members
    }
}
