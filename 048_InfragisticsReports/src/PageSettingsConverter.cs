using System;
using System.ComponentModel;

namespace Infragistics.Reports
{
	/// <summary>
	/// Used for page settings so they expand in a property grid but never convert to or from text
	/// or other types.
	/// </summary>
	internal class PageSettingsConverter : ExpandableObjectGeneralConverter
	{
		/// <summary>
		/// Returns whether this converter can convert from the object that can be converted from.
		/// </summary>
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			// Refusing every source type keeps page settings from being typed in as a string.
			return false;
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type.
		/// </summary>
		public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
		{
			return false;
		}
	}
}
