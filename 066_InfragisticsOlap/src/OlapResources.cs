/*
 * Looks up localized messages by resource name; the constants hold the names used with GetString,
 * and the lookup itself is forwarded to SR.GetString.
 */
using Infragistics;

namespace Infragistics.Olap
{
	public static class OlapResources
	{
		public const string NotSupportedObjectTypeStringConstant = "NotSupportedObjectType";
		public const string MissingConstructorStringConstant = "MissingConstructor";
		public const string ClassRequiredStringConstant = "ClassRequired";
		public const string WrongCubeStringConstant = "WrongCube";

		public static string GetString(string resourceName)
		{
			return global::SR.GetString(resourceName);
		}
	}
}
