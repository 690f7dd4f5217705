using System;
using System.Runtime.Serialization;
using Infragistics.Controls.Reports;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Exceptions from GarnoZoReportViewer
	/// </summary>
	[Serializable()]
	public sealed class UltraReportViewerException : Exception
	{
		/// <summary>
		/// Constructor for default Exception.
		/// </summary>
		public UltraReportViewerException() : base() { }

		/// <summary>
		/// Constructor for Exception with message.
		/// </summary>
		public UltraReportViewerException(string message) : base(message) { }

		/// <summary>
		/// Constructor for Exception with message and inner exception
		/// </summary>
		public UltraReportViewerException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Copies the message and inner exception of the viewer exception rather than wrapping it,
		/// so that exception itself is not kept as the inner exception.
		/// </summary>
		internal UltraReportViewerException(ReportViewerException reportViewerException)
			: base(reportViewerException.Message, reportViewerException.InnerException)
		{			
		}

		/// <summary>
		/// Needed so the serializable exception can be rebuilt when deserialized; private is enough
		/// because the class is sealed.
		/// </summary>
		private UltraReportViewerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
