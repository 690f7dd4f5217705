namespace Infragistics.Reports.Engine.Data
{
	#region Using Directives

	using System;
	using System.Runtime.Serialization;

	#endregion // Using Directives

	/// <summary>
	///		A specialized exception thrown in the <i>Data Engine</i> when a data source path cannot
	///		be made absolute. The data source path is <i>"unknown"</i>.
	/// </summary>
	/// <seealso cref="Infragistics.Reports.Engine.InternalEngineException"/>
	[Serializable()]
	public class UnknownDataSourceException : InternalEngineException
	{
		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.Data.UnknownDataSourceException"/> class.
		/// </summary>
		public UnknownDataSourceException()
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.Data.UnknownDataSourceException"/> class.
		/// </summary>
		/// <param name="message">
		///		The message to be used for displaying.
		/// </param>
		public UnknownDataSourceException(string message) : base (message)
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.Data.UnknownDataSourceException"/> class.
		/// </summary>
		/// <param name="message">
		///		The message to be used for displaying.
		/// </param>
		/// <param name="exception">
		///		A nested exception.
		/// </param>
		public UnknownDataSourceException(string message, Exception exception) : base (message, exception)
		{
			// void
		}

		/// <summary>
		///		Creates a new instance of the <see cref="Infragistics.Reports.Engine.Data.UnknownDataSourceException"/> class.
		/// </summary>
		/// <param name="info">
		///		The serialization info.
		///	</param>
		/// <param name="context">
		///		The streaming context.
		/// </param>
		protected UnknownDataSourceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// void 
		}
	}
}
