using System.Reflection;
using System.Text;

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>
	/// Base class for dynamically generated data records.
	/// The base class implements ToString() method (to include all the properties values)
	/// to help the debugging/testing of data binding.
	/// </summary>
	public abstract class DynamicClassBase
	{
		/// <summary>
		/// Returns string representation of the object (with all its properties).
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// simple ToString implementation - iterate through all public properties and
			// put names and string values into the result string builder

			PropertyInfo [] pis = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			// Lists every public instance property as Name: "value", separated by commas.
			for (int i = 0; i < pis.Length; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				sb.Append(pis[i].Name);
				sb.Append(": \"");
				sb.Append(pis[i].GetValue(this, null));
				sb.Append("\"");
			}
			sb.Append("}");

			return sb.ToString();
		} // ToString
	} // DynamicClassBase
} // Infragistics.Reports.Engine.Data
