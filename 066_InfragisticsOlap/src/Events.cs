/*
 * Completion arguments for four asynchronous OLAP operations, each carrying either a query result
 * or a schema along with the error, cancellation flag and user state kept by
 * AsyncCompletedEventArgs. Three of them guard Result with RaiseExceptionIfNecessary, so reading
 * it after a failed or cancelled operation throws instead of returning a value.
 */
using System;
using System.ComponentModel;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
	public class ExecuteCommandCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly IResult _result;

		public ExecuteCommandCompletedEventArgs(IResult result, Exception exception, bool canceled, Object userState)
			: base(exception, canceled, userState)
		{
			this._result = result;
		}

		/// <summary>
		/// Returned as stored, without the error or cancellation check the other three classes
		/// perform.
		/// </summary>
		public IResult Result { get { return this._result; } }
	}

	public class DiscoverCommandCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly IResult _result;

		public DiscoverCommandCompletedEventArgs(IResult result, Exception exception, bool canceled, Object userState)
			: base(exception, canceled, userState)
		{
			this._result = result;
		}

		public IResult Result 
		{
			get 
			{
				// Throws a TargetInvocationException wrapping Error when one is set, or
				// InvalidOperationException when Cancelled is true.
				RaiseExceptionIfNecessary();
				return this._result; 
			}
		}
	}

	public class LoadSchemaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly ISchema _schema;

		public LoadSchemaCompletedEventArgs(ISchema schema, Exception exception, bool canceled, Object userState)
			: base(exception, canceled, userState)
		{
			this._schema = schema;
		}

		public ISchema Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return this._schema;
			}
		}
	}

	public class LoadCubesCompletedEventArgs : AsyncCompletedEventArgs
	{
		private readonly ISchema _schema;

		public LoadCubesCompletedEventArgs(ISchema schema, Exception exception, bool canceled, Object userState)
			: base(exception, canceled, userState)
		{
			this._schema = schema;
		}

		public ISchema Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return this._schema;
			}
		}
	}
}
