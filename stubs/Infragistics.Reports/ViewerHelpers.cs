// Stands in for helpers of the reports assembly that no file of the first commit holds and that the
// viewers call: running work on the viewer's UI thread, and handing RIA Services data (read by
// reflection, no RIA assembly is referenced) to the engine as an external data source.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Threading;

namespace Infragistics.Reports
{
	/// <summary>Runs actions on the dispatcher of the viewer (at once when there is none or when already on its thread).</summary>
	internal static class UiThreadHelper
	{
		public static Dispatcher UiThreadDispatcher { get; set; }

		/// <summary>Runs the action on the UI thread; an exception it throws is rethrown as the one the wrapper returns.</summary>
		public static void DoInUiThread(Action action, Func<Exception, Exception> exceptionWrapper)
		{
			Action run = () =>
			{
				try { action(); }
				catch (Exception ex)
				{
					Exception wrapped = exceptionWrapper(ex);
					if (wrapped == ex)
						throw;
					throw wrapped;
				}
			};
			Dispatcher dispatcher = UiThreadDispatcher;
			if (dispatcher == null || dispatcher.CheckAccess())
				run();
			else
				dispatcher.BeginInvoke(run);
		}
	}
}

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>The data of a RIA Services client object (a load operation's Entities, a domain data source's Data).</summary>
	internal class RiaServicesReflectionBasedExternalDataSource : IExternalDataSource
	{
		private const string RiaClientNamespace = "System.ServiceModel.DomainServices.Client";
		private static readonly string[] DataPropertyNames = { "Entities", "Data" };

		private readonly object _source;

		public RiaServicesReflectionBasedExternalDataSource(string dataSourceName, object source)
		{
			this.DataSourceName = dataSourceName;
			_source = source;
		}

		public string DataSourceName { get; private set; }

		public IEnumerable Data
		{
			get
			{
				return DataPropertyNames.Select(n => _source.GetType().GetProperty(n))
					.Where(p => p != null).Select(p => p.GetValue(_source, null)).OfType<IEnumerable>().FirstOrDefault();
			}
		}

		/// <summary>Whether the type (or a base type) belongs to the RIA Services client.</summary>
		public static bool IsRiaServicesDataSource(Type type)
		{
			for (; type != null; type = type.BaseType)
				if (type.Namespace != null && type.Namespace.StartsWith(RiaClientNamespace, StringComparison.Ordinal))
					return true;
			return false;
		}
	}
}
