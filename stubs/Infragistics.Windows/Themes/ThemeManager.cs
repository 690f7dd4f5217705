// Stands in for the control library's theme manager (core assembly, Infragistics.Themes): applies a theme application-wide (015, 076) and keeps the control types that take part in theming (033's spreadsheet). IgTheme is a plain stand-in: the theme's styles are not part of this code base, so it contributes an empty dictionary.
using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Windows.Themes;

namespace Infragistics.Themes
{
	/// <summary>
	/// Base of the themes: supplies the resources the theme adds to the application.
	/// </summary>
	public abstract class ThemeBase
	{
		/// <summary>
		/// Returns the theme's resources (styles keyed by control type).
		/// </summary>
		public virtual ResourceDictionary CreateResources()
		{
			return new ResourceDictionary();
		}
	}

	/// <summary>
	/// The library's "IG" theme.
	/// </summary>
	public class IgTheme : ThemeBase
	{
	}

	/// <summary>
	/// Applies themes.
	/// </summary>
	public static class ThemeManager
	{
		private static ThemeBase _applicationTheme;
		private static ResourceHolder _applicationResources;
		private static readonly HashSet<Type> _registeredControls = new HashSet<Type>();

		/// <summary>
		/// The theme of the whole application: setting it replaces the previous theme's resources in the application's resources.
		/// </summary>
		public static ThemeBase ApplicationTheme
		{
			get { return _applicationTheme; }
			set
			{
				if (_applicationTheme == value)
					return;

				_applicationTheme = value;

				Application app = Application.Current;
				if (app == null)
					return;

				if (_applicationResources != null)
				{
					app.Resources.MergedDictionaries.Remove(_applicationResources);
					_applicationResources = null;
				}

				if (value != null)
				{
					_applicationResources = new ResourceHolder();
					_applicationResources.MergedDictionaries.Add(value.CreateResources());
					app.Resources.MergedDictionaries.Add(_applicationResources);
				}
			}
		}

		/// <summary>
		/// Registers a control type as one that themes style.
		/// </summary>
		public static void RegisterControl(Type controlType)
		{
			if (controlType == null)
				throw new ArgumentNullException("controlType");

			lock (_registeredControls)
				_registeredControls.Add(controlType);
		}
	}
}
