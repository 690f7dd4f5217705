namespace Infragistics.Reports.Engine
{
	#region Using Directives

	using System;
	using System.Runtime.Serialization;

	#endregion // Using Directives

	/// <summary>
	///		Represents an error that occurs during exporting the component.
	/// </summary>
	[Serializable()]
	public class ExportComponentsException : Exception
	{
		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.ExportComponentsException"/> class.
		/// </summary>
		public ExportComponentsException()
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.ExportComponentsException"/> class.
		/// </summary>
		/// <param name="message">
		///		The message to be used for displaying.
		/// </param>
		public ExportComponentsException(string message)
			:
			base(message)
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.ExportComponentsException"/> class.
		/// </summary>
		/// <param name="message">
		///		The message to be used for displaying.
		/// </param>
		/// <param name="exception">
		///		A nested exception.
		/// </param>
		public ExportComponentsException(string message, Exception exception)
			:
			base(message, exception)
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.ExportComponentsException"/> class.
		/// </summary>
		/// <param name="info">
		///		The serialization info.
		///	</param>
		/// <param name="context">
		///		The streaming context.
		/// </param>
		protected ExportComponentsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// void 
		}
	}
}
