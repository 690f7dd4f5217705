// Stands in for engine and client types of the reports assembly that no file of the first commit
// holds (events, exceptions, callbacks, rectangles, connection strings, page settings data, report
// source, export document contracts); written for real from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.Reports.Client;
using Infragistics.Reports.Controls;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>A rectangle in pixels; Right and Bottom follow Left/Top plus Width/Height.</summary>
	internal class Rectangle
	{
		public double Left { get; set; }
		public double Top { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }

		public double Right
		{
			get { return this.Left + this.Width; }
			set { this.Width = value - this.Left; }
		}

		public double Bottom
		{
			get { return this.Top + this.Height; }
			set { this.Height = value - this.Top; }
		}

		public void ResizeBy(double width, double height)
		{
			this.Width += width;
			this.Height += height;
		}
	}

	/// <summary>A named connection string with its provider.</summary>
	[Serializable]
	public class ConnectionStringData
	{
		public string Name { get; set; }
		public string ConnectionString { get; set; }
		public string ProviderName { get; set; }

		public override string ToString()
		{
			return this.Name + ": " + this.ConnectionString;
		}
	}

	/// <summary>A page finished by the processor.</summary>
	internal class PageAvailableEventArgs : EventArgs
	{
		public PageAvailableEventArgs(int pageNumber, bool lastPage, Exception error) : this(null, pageNumber, lastPage, error) { }

		public PageAvailableEventArgs(Page page, int pageNumber, bool lastPage, Exception error)
		{
			this.Page = page;
			this.PageNumber = pageNumber;
			this.LastPage = lastPage;
			this.Error = error;
		}

		public Page Page { get; private set; }
		public int PageNumber { get; private set; }
		public bool LastPage { get; private set; }
		public Exception Error { get; private set; }
	}

	/// <summary>A fragment finished by the processor.</summary>
	internal class FragmentAvailableEventArgs : EventArgs
	{
		public FragmentAvailableEventArgs(Fragment fragment, int position, bool lastFragment, Exception error)
		{
			this.Fragment = fragment;
			this.Position = position;
			this.LastFragment = lastFragment;
			this.Error = error;
		}

		public Fragment Fragment { get; private set; }
		public int Position { get; private set; }
		public bool LastFragment { get; private set; }
		public Exception Error { get; private set; }
	}

	/// <summary>Progress of a control the displacement managers have finished.</summary>
	internal class FinishedControlInfo
	{
		public double AccumulatedInstanceProgress { get; set; }
		public System.Windows.Rect InstanceRect { get; set; }
	}

	/// <summary>What an export tells its caller: the completion callback and the progress notifier.</summary>
	internal class ExportCallback
	{
		public IAsyncReportProcessorAction<Stream> CompletedCallback { get; set; }
		public IReportExporterEventsNotifier Notifier { get; set; }
	}

	/// <summary>A rendering surface (PDF, XPS...) that an export writes to.</summary>
	internal interface IDocument
	{
		IDictionary<string, string> ExportPreferences { get; set; }
		void Initialize(IBitmapRenderingService bitmapRenderingService, string renderingFormat, IReportItemRendererFactory factory, Report reportDefinition, IEnumerable<EmbeddedFont> embeddedFonts, IReportExporterEventsNotifier notifier);
		void Export(Stream targetStream);
	}

	/// <summary>
	/// Metadata of a rendering surface part: its formats and its report visitor type. Public, as
	/// MEF builds its metadata views only over public interfaces (like IItemRendererMetadata).
	/// </summary>
	public interface IRenderingSurfaceMetadata
	{
		string[] Platform { get; }
		Type ReportVisitor { get; }
	}

	/// <summary>An error raised to the engine's callers, with the engine errors behind it.</summary>
	[Serializable]
	public class EngineException : Exception
	{
		private readonly List<EngineError> _errors = new List<EngineError>();

		public EngineException(string message) : base(message) { }
		public EngineException(string message, Exception innerException) : base(message, innerException) { }

		public IEnumerable<EngineError> Errors { get { return _errors; } }
		public string Detail { get; set; }

		public void AddError(EngineError error) { _errors.Add(error); }
		public void AddErrorRange(IEnumerable<EngineError> errors) { _errors.AddRange(errors); }
	}

	/// <summary>An error inside the engine, carrying engine errors up to the processor.</summary>
	[Serializable]
	public class InternalEngineException : Exception
	{
		private readonly List<EngineError> _errors = new List<EngineError>();

		public InternalEngineException() { }
		public InternalEngineException(string message) : base(message) { }
		public InternalEngineException(string message, Exception innerException) : base(message, innerException) { }
		public InternalEngineException(EngineError error) : this(error.Message, error) { }
		public InternalEngineException(string message, EngineError error) : base(message) { _errors.Add(error); }
		protected InternalEngineException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		public IEnumerable<EngineError> Errors { get { return _errors; } }

		public void AddError(EngineError error) { _errors.Add(error); }
	}

	[Serializable]
	public class ValidationException : EngineException
	{
		public ValidationException(string message) : base(message) { }
	}

	[Serializable]
	public class ReportStorageException : EngineException
	{
		public ReportStorageException(string message) : base(message) { }
	}

	[Serializable]
	public class SessionExpiredException : EngineException
	{
		public SessionExpiredException(string message) : base(message) { }
		public SessionExpiredException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>A callback object for the asynchronous processor calls.</summary>
	internal class AsyncReportProcessorAction<T> : IAsyncReportProcessorAction<T>
	{
		public Action<T> Result { get; set; }
		public Action<Exception> AsyncError { get; set; }
	}

	/// <summary>A cancelation flag owned by one operation.</summary>
	internal class LocalCancelationProvider : ICancelationProvider
	{
		public bool Canceled { get; set; }
	}
}

namespace Infragistics.Reports.Engine.Data
{
	[Serializable]
	public class MissingSqlParameterException : Exception
	{
		public string ParameterName { get; set; }
	}

	[Serializable]
	public class ConnectionStringNotFoundException : Exception
	{
	}
}

namespace Infragistics.Reports.Client
{
	/// <summary>The end of a processor call, with the error it failed with (if any).</summary>
	internal class ReportProcessorEventArgs : EventArgs
	{
		public ReportProcessorEventArgs(Exception error)
		{
			this.Error = error;
		}

		public Exception Error { get; private set; }
	}

	/// <summary>Page settings a client asks for, as plain data (sizes in pixels).</summary>
	[Serializable]
	public class PageSettingsData
	{
		public double Width { get; set; }
		public double Height { get; set; }
		public bool IsLandscape { get; set; }
		public double LeftMargin { get; set; }
		public double TopMargin { get; set; }
		public double RightMargin { get; set; }
		public double BottomMargin { get; set; }
		public bool IsMirrored { get; set; }

		public double OrientedWidth { get { return this.IsLandscape ? this.Height : this.Width; } }
		public double OrientedHeight { get { return this.IsLandscape ? this.Width : this.Height; } }

		internal PageSettings ToPageSettings()
		{
			return new PageSettings
			{
				Landscape = this.IsLandscape,
				PaperSize = new PaperSize { Width = new Measure(this.Width), Height = new Measure(this.Height) },
				Margin = new Margin
				{
					Left = new Measure(this.LeftMargin),
					Top = new Measure(this.TopMargin),
					Right = new Measure(this.RightMargin),
					Bottom = new Measure(this.BottomMargin),
					Mirrored = this.IsMirrored,
				},
			};
		}
	}

	/// <summary>Where a report definition comes from: a URI or a report already loaded.</summary>
	[Serializable]
	public class ReportSource
	{
		public Uri Uri { get; set; }

		[NonSerialized]
		private Report _report;
		internal Report Report { get { return _report; } set { _report = value; } }
	}
}
