/*
 * Reads and writes an object's member by name through reflection, preferring a property and using
 * a field only when no property matches.
 */
using System.Reflection;

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>
	/// Helper methods for reading and writing object members by name.
	/// </summary>
	internal static class ReflectionExtensions
	{
		/// <summary>
		/// Non-public members match too, and names match in any case, e.g. "amount" finds Amount.
		/// </summary>
		internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;

		internal static object GetProperty(this object obj, string propertyName)
		{
			var objType = obj == null ? null : obj.GetType();
			var prop = objType == null ? null : objType.GetProperty(propertyName, Flags);
			var valueByProperty = prop == null ? null : prop.GetValue(obj, null);
			var field = objType == null || prop != null ? null : objType.GetField(propertyName, Flags);
			var valueByField = field == null ? null : field.GetValue(obj);

			// A null object, a missing member and a member holding null all return null alike.
			return valueByProperty ?? valueByField;
		}

		internal static void SetProperty(this object obj, string propertyName, object propertyValue)
		{
			var objType = obj == null ? null : obj.GetType();
            PropertyInfo prop = objType == null ? null : objType.GetProperty(propertyName, Flags);
            FieldInfo field = objType == null || prop != null ? null : objType.GetField(propertyName, Flags);

            // When obj is null or neither member exists, nothing is set and no error is raised.
            if (prop != null)
            {
                prop.SetValue(obj, propertyValue, null);
            }

            if (field != null)
            {
                field.SetValue(obj, propertyValue);
            }
		}
	}
}
