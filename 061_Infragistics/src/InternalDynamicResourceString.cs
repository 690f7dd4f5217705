using System.Text;
using System.Globalization;
using Infragistics.Shared;
using System.Resources;

/// <summary>
/// This is an internal implementation of DynamicResourceString. We need this
/// class because the GetStringFromResource method will get a string from 
/// the resource manager, which is internal to Resources.
/// </summary>
internal class InternalDynamicResourceString : DynamicResourceString
{
	internal InternalDynamicResourceString( ResourceCustomizer customizer, CultureInfo cultureInfo, string resourceName, object[] args ) : base( customizer, cultureInfo, resourceName, args )
	{
	}

	/// <summary>
	/// Skips formatting by passing no args, and still applies customizations through SR.GetString.
	/// </summary>
	protected override string GetStringFromResource( string resourceName, CultureInfo culture )
	{
		return SR.GetString(culture, resourceName);
	}
}
