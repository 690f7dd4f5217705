/*
 * Holds resource-name keys for XMLA messages and forwards lookups to SR, which returns the first
 * match among its resource managers or null.
 */
using System.Text;

namespace Infragistics.Olap.Xmla
{
	public static class XmlaResources
	{
		public const string UnableToSetCookieContainerStringConstant = "UnableToSetCookieContainer";

		public const string NullElementExceptionStringConstant = "NullElementException";

		public const string NullElementExceptionWithTagStringConstant = "NullElementExceptionWithTag";

		public static string GetString( string resourceName )
		{
			return global::SR.GetString( resourceName );
		}
	}
}
