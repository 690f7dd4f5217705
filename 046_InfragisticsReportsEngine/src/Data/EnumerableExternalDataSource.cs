/*
 * Pairs a data source name with its data, presenting sequences that fail the generic check as
 * IEnumerable<object> through EnumerableAdapter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine.Data
{
    internal class EnumerableExternalDataSource : IExternalDataSource
    {
    	private readonly string _dataSourceName;
        private readonly IEnumerable _data;

        internal EnumerableExternalDataSource(string dataSourceName, IEnumerable data)
        {
        	_dataSourceName = dataSourceName;

        	// data must not be null, since its runtime type is read here. Only a runtime type that
        	// is itself a constructed IEnumerable<> is stored as given; any other, such as a
        	// List<int>, is wrapped.
        	var dataType = data.GetType();
        	if (dataType.IsGenericType && dataType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
        	{
        		_data = data;
        	}
        	else
        	{
        		_data = new EnumerableAdapter(data);
        	}
        }

    	#region IExternalDataSource Members

    	public string DataSourceName
    	{
    		get { return _dataSourceName; }
    	}

    	public IEnumerable Data
    	{
    		get { return _data; }
    	}

    	#endregion
    }

	internal class EnumerableAdapter : IEnumerable<object>
	{
		private readonly IEnumerable _data;

		public EnumerableAdapter(IEnumerable data)
		{
			_data = data;
		}

		#region IEnumerable<object> Members

		public IEnumerator<object> GetEnumerator()
		{
			// Each element is cast to object as it is enumerated, so value types are boxed.
			return ((IEnumerable)_data).Cast<object>().GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _data.GetEnumerator();
		}

		#endregion
	}
}
