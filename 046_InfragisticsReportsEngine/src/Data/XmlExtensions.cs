using System.Xml.Linq;

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>
	/// Helper methods for serializing/deserializing objects into XML.
	/// </summary>
	internal static class XmlExtensions
	{
		/// <summary>
		/// Returns the new child so callers can keep building under it.
		/// </summary>
		internal static XElement AddElement(this XElement parent, string elementTag)
		{
			var result = new XElement(elementTag);
			parent.Add(result);

			return result;
		}
	}
}
