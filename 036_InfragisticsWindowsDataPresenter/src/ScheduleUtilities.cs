/*
 * Static helpers: a dictionary setter that creates the map only when a non-null value must be
 * stored, string lookups passed through to SR.GetString, and a filter that copies non-null
 * arguments into a new array.
 */
using System.Collections.Generic;
using System.Text;

using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	internal class ScheduleUtilities
	{
		internal static Dictionary<TKey, TValue> AddEntryHelper<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, TValue value)
		{
			// A null value leaves the map untouched, so a null map is returned as null.
			if (null != value)
			{
				if (null == map)
					map = new Dictionary<TKey, TValue>();

				map[key] = value;
			}

			return map;
		}

		internal static string GetString(string name)
		{
			return SR.GetString(name);
		}

		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		internal static T[] GetNonNullValues<T>(params T[] values)
			where T : class
		{
			// Order is kept: (a, null, b) yields [a, b].
			var buf = new List<T>();

			for (int i = 0; i < values.Length; i++)
			{
				T value = values[i]; 
				if ( null != value )
					buf.Add( value );
			}

			return buf.ToArray();
		}
	} 

}
