// Stands in for the string resources (SR) of this assembly, absent from the first commit:
// the keys the code reads, each with a plain message made from its name and arguments.
namespace Infragistics.Models.Presentation
{
	internal static class SR
	{
		public static string BoundElementNotFound(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Bound element not found: {0}", arg0); }
		public static string CannotDefineMultipleBindingEntriesForTheSameType { get { return "Cannot define multiple binding entries for the same type."; } }
		public static string FrameworkElementAlreadyAttachedOrTagged { get { return "Framework element already attached or tagged."; } }
		public static string FrameworkElementNotAttachedToPart { get { return "Framework element not attached to part."; } }
		public static string InvalidVisualRepresentationInArgument(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Invalid visual representation in argument: {0} {1}", arg0, arg1); }
		public static string MappingAlreadyDefinedForUIElement(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Mapping already defined for uielement: {0}", arg0); }
		public static string MappingNotStoredInRenderedElement { get { return "Mapping not stored in rendered element."; } }
		public static string ObjectCannotBeRenderItMustBeADataObject(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Object cannot be render it must be adata object: {0}", arg0); }
		public static string StyleNotDefined(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Style not defined: {0} {1}", arg0, arg1); }
	}
}
