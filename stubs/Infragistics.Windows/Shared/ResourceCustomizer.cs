// Stands in for the control library's resource customizer (core assembly, Infragistics.Shared): the per-application replacements of resource strings that every assembly's SR asks for; nothing sets any, so it holds none.
using System;
using System.Collections.Generic;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds replacement texts for named resource strings (none is set).
	/// </summary>
	public class ResourceCustomizer
	{
		private readonly Dictionary<string, string> _customizedStrings = new Dictionary<string, string>();

		/// <summary>Listened to by the dynamic resource strings; raised when a replacement text is set or removed, which nothing does.</summary>
		public event EventHandler ResourceCustomizationsChanged;

		/// <summary>
		/// Returns the replacement text for the named string, or null when it is not customized.
		/// </summary>
		public string GetCustomizedString(string name)
		{
			string s;
			if (name != null && _customizedStrings.TryGetValue(name, out s))
				return s;

			return null;
		}
	}

	/// <summary>
	/// Gives the assemblies' SR classes the customizer that applies.
	/// </summary>
	public static class ResourceCustomizerLocator
	{
		private static ResourceCustomizer _customizer = new ResourceCustomizer();

		public static ResourceCustomizer Customizer
		{
			get { return _customizer; }
			set { _customizer = value ?? new ResourceCustomizer(); }
		}
	}
}
