using System;
using System.Collections.Generic;
using System.IO;
using System.Printing;
using Engine = Infragistics.Reports.Engine;

using Infragistics.Reports;
using Infragistics.Reports.Client;
namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Declares the properties and methods for the viewer controller dealing with all the report rendering manipulations.
    /// </summary>
    internal interface IViewerStateMachine
    {
        /// <summary>
        /// Gets or sets a value indicating whether report is ready to be rendered.
        /// </summary>
        bool IsVisualReady { get; set; }
        
        /// <summary>
        /// Gets a value indicating whether the report is being exported.
        /// </summary>
        bool IsExporting { get; }

        /// <summary>
        /// Gets a value indicating whether the report is being printed.
        /// </summary>
        bool IsPrinting { get; }
        
        /// <summary>
        /// Gets or sets the report definition output uri.
        /// </summary>
        Uri DefinitionUri { get; set; }

        /// <summary>
        /// Sets the report definition output stream.
        /// </summary>
        Stream DefinitionStream { set; }

        /// <summary>
        /// Gets or sets the report server uri.
        /// </summary>
        Uri ServerUri { get; set; }

        /// <summary>
        /// Gets or sets the report definition.
        /// </summary>
        Report ReportDefinition { get; set; }
        
        /// <summary>
        /// Gets or sets the external data sources used by report.
        /// </summary>
        IEnumerable<DataSource> DataSources { get; set; }

        /// <summary>
        /// Gets or sets the selected parameter values.
        /// </summary>
        IDictionary<string, string> SelectedParameterValues { get; set; }

        /// <summary>
        /// Gets or sets the report processing mode.
        /// </summary>
        Engine.ReportProcessingMode ProcessingMode { get; set; }
        
        /// <summary>
        /// Gets the total number of report pages.
        /// </summary>
        int TotalPages { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the settings should be changed.
        /// </summary>
        bool ChangingSettingsDemarcationFlag { get; set; }

        /// <summary>
        /// Gets or sets the page settings of current report.
        /// </summary>
        PageSettingsData CurrentPageSettingsData { get; set; }

        /// <summary>
        /// Applies the auto render.
        /// </summary>
        void ApplyAutoRender();
        
        /// <summary>
        /// Renders report definition.
        /// </summary>
        /// <param name="firstRender">Indicates if first render wasn't finished yet.</param>
        /// <param name="selectedParameterValues">The selected parameter values.</param>
        void Render(bool firstRender, IDictionary<string, string> selectedParameterValues);

        /// <summary>
        /// Repaginates the report.
        /// </summary>
        /// <param name="pageSettingsData">The new (current) page settings data used to re-render the report.</param>
        void Repaginate(PageSettingsData pageSettingsData);
        
        /// <summary>
        /// Exports report definition to stream.
        /// </summary>
        /// <param name="targetStream">Output stream for report definition.</param>
        /// <param name="renderingFormat">Format of report definition that will be rendered.</param>
        /// <param name="viewboxFactory">Object that will generate viewbox instances for single report pages.</param>
        void Export(Stream targetStream, string renderingFormat, IViewboxFactory viewboxFactory, IEnumerable<EmbeddedFont> embeddedFonts);
        
        /// <summary>
        /// Prints the report using Print Dialog.
        /// </summary>
        void PrintWithDialog();

        /// <summary>
        /// Cancels the printing.
        /// </summary>
        void CancelPrinting();
        
        /// <summary>
        /// Cancels the operation (either printing or export to Pdf).
        /// </summary>
        void CancelExport();

        /// <summary>
        /// Cancels the loaded report.
        /// </summary>
        void Cancel();
    
        /// <summary>
        /// Gets or sets the rendering engine factory.
        /// </summary>
        IRenderingEngineFactory RenderingEngineFactory { get; set; }
        
        /// <summary>
        /// Checks if error occurred.
        /// </summary>
        /// <param name="ex">Exception containing error message.</param>
        /// <returns>True if error occurred; otherwise false.</returns>
        bool CheckIfErrorOccurred(Exception ex);

        /// <summary>
        /// Checks if error occurred.
        /// </summary>
        /// <param name="ex">Exception containing error message.</param>
        /// <param name="stopProcessing">Flag determining if processing of report should be stopped now.</param>
        /// <returns>True if error occurred; otherwise false.</returns>
        bool CheckIfErrorOccurred(Exception ex, bool stopProcessing);

        /// <summary>
        /// Gets rid of all allocated resources - currently loaded report, compiled assemblies, points to external 
        /// resources.
        /// </summary>
        void ClosePreview();

        /// <summary>
        /// Gets the data used to fill the values of parameters.
        /// </summary>
        /// <param name="selectedParameterValues">The selected parameter values.</param>
        /// <param name="isCascadeReload">if set to <c>true</c> means that we are reloading the parameters - because of cascading parameter. </param>
        void GetParametersValues(IDictionary<string, string> selectedParameterValues, bool isCascadeReload);

        /// <summary>
        /// Notifies that the parameters are ready.
        /// </summary>
        /// <param name="selectedParameterValues">The selected parameter values.</param>
        void ParametersReady(IDictionary<string, string> selectedParameterValues);

        /// <summary>
        /// Determines whether this instance can navigate. 
        /// If this method return false the navigation is handled internally.
        /// </summary>
        bool CanNavigate();

        /// <summary>
        /// Notifies that the current page changed.
        /// </summary>
        /// <param name="actualPage">The actual page.</param>
        /// <param name="newPage">The new page.</param>
        void CurrentPageChanged(int actualPage, int newPage);

        /// <summary>
        /// Handles closing of the error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ErrorClosed(object sender, EventArgs e);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="printTicket">A PrintTicket that defines attributes such as orientation or intended media size for the PrintQueue.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="paperSettings">The paper settings.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);

    }
}
