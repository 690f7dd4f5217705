// Stands in for the control library's resource customizer (core assembly, Infragistics.Shared): per-application replacements of resource strings, read by every assembly's SR.
using System;
using System.Collections.Generic;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds replacement texts for named resource strings.
	/// </summary>
	public class ResourceCustomizer
	{
		private readonly Dictionary<string, string> _customizedStrings = new Dictionary<string, string>();

		/// <summary>Raised when a replacement text is set or removed.</summary>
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

		/// <summary>
		/// Sets the replacement text for the named string; null removes it.
		/// </summary>
		public void SetCustomizedString(string name, string customizedText)
		{
			if (customizedText == null)
				_customizedStrings.Remove(name);
			else
				_customizedStrings[name] = customizedText;

			this.OnResourceCustomizationsChanged();
		}

		private void OnResourceCustomizationsChanged()
		{
			EventHandler handler = this.ResourceCustomizationsChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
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
