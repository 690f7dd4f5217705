using System;
using System.Collections.Generic;
using System.IO;

namespace Infragistics.Reports
{
	/// <summary>
	/// This is the API exposed to the report for export the report on the REST server
	/// </summary>
	public interface IServerExporter : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="ReportDataSource"/>s.
        /// </summary>
        /// <value>The report data sources.</value>
        IEnumerable<DataSourceValue> DataSources
        {
            // Data sources supplied to the report for this export.
            get; 
            set;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        IEnumerable<ParameterValue> Parameters
        {
            // Parameter values applied during the export.
            get; 
            set;
        }

        /// <summary>
        /// Gets the embedded fonts.
        /// </summary>
        /// <value>The embedded fonts.</value>
        IEnumerable<EmbeddedFont> EmbeddedFonts
        {
            // Fonts embedded into the exported output.
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method for exporting the report. The rendering is executed in synchronous manner
        /// </summary>
        /// <param name="targetStream">Output stream to which the result is written.</param>
        /// <param name="renderingFormat">Preferred format.</param>
        void Export(Stream targetStream, string renderingFormat);

        /// <summary>
        /// Gets the available formats.
        /// </summary>
        /// <value>The available formats.</value>
        IEnumerable<string> AvailableFormats
        {
            get;
        }
        #endregion
    }
}
