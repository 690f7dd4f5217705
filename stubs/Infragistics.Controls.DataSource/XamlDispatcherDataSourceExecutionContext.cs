// Written for the missing XamlDispatcherDataSourceExecutionContext of this assembly: the execution context that
// BaseDataSource builds on its Dispatcher.
using System;
using System.Windows.Threading;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// Runs data source actions on the thread of a dispatcher.
	/// </summary>
	public class XamlDispatcherDataSourceExecutionContext : IDataSourceExecutionContext
	{
		private readonly Dispatcher _dispatcher;

		public XamlDispatcherDataSourceExecutionContext(Dispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public void Execute(Action action)
		{
			if (_dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				_dispatcher.BeginInvoke(action);
			}
		}

		public void EnqueueAction(Action action)
		{
			_dispatcher.BeginInvoke(action);
		}
	}
}
