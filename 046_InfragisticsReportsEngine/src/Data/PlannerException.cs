using System;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>
	/// An exception type used to indicate that a data planner graph has encountered an issue in process.
	/// </summary>
	[Serializable()]
	public class PlannerException : InternalEngineException
	{
		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		public PlannerException()
			: base()
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <param name="message">The message associated with the exception</param>
		public PlannerException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructs an instance of this class.
		/// </summary>
		/// <param name="message">The message associated with the exception</param>
		/// <param name="exception">An inner exception to be wrapped by this new exception instance</param>
		public PlannerException(string message, Exception exception)
			: base(message, exception)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info">A SerializationInfo instance</param>
		/// <param name="context">A StreamingContext instance.</param>
		protected PlannerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
