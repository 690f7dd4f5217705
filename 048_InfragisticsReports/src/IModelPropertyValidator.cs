/*
 * Checks a named property value in the context of a report, giving a bool result and an error
 * message.
 */
namespace Infragistics.Reports
{
	internal interface IModelPropertyValidator
	{
		bool Validate(string propertyName, object value,Report report, out string errorMessage);
	}
}
