/*
 * Disposable client-side exporter contract. It exposes the report definition as a URI and as a
 * stream, a service endpoint URI, and settable data source and parameter values. ExportAsync
 * writes to a target stream in a named rendering format, and a Cancel method plus started,
 * progress, completed and canceled events go with it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Reports
{
    public interface IClientExporter : IDisposable
    {
        #region Events

        event EventHandler<EventArgs> ExportStarted;

        event EventHandler<ExportCompletedEventArgs> ExportCompleted;

        event EventHandler<ExportCanceledEventArgs> ExportCanceled;

        event EventHandler<ExportProgressEventArgs> ExportProgress;

        #endregion Events

        #region Properties

        Uri DefinitionUri
        { 
            get;
        }

		Stream DefinitionStream
        {
            get;
        }

        Uri ServiceEndpointUri
        {
            get;
        }

        IEnumerable<DataSourceValue> DataSources
        {
            get;
            set;
        }

        IEnumerable<ParameterValue> Parameters
        {
            get;
            set;
        }
		#endregion

		#region Methods

		void ExportAsync(Stream targetStream, string renderingFormat);

        void Cancel();

		/// <summary>
		/// Format names that can be passed to ExportAsync as renderingFormat.
		/// </summary>
		IEnumerable<string> AvailableFormats
		{
			get;
		}

		#endregion
	}
}
