/*
 * Looks up localized strings across one or more resource sets named by this assembly's
 * StringResourceLocation attribute. The static constructor splits the attribute's
 * semicolon-separated Location into its non-empty names and builds one ResourceManager per name,
 * keeping their order. If the attribute is missing, the constructor throws and the type cannot be
 * used. GetString asks each manager in turn and returns the first non-null value, or null if none
 * has it; the params overload then formats that text with the arguments.
 */
using System;
using System.Resources;
using System.Reflection;
using Infragistics;

/// <summary>
/// A class used to access string resources located in child assemblies.
/// </summary>
static class SR
{
	private static ResourceManager[] _ResourceManagers;
	private static ResourceManager[] ResourceManagers
	{
		get
		{
			return _ResourceManagers;
		}
		set
		{
			_ResourceManagers = value;
		}
	}
	static SR()
	{
		object[] customAttributes = typeof(SR).Assembly.GetCustomAttributes(typeof(StringResourceLocationAttribute), true);
		if (customAttributes == null || customAttributes.Length == 0)
		{
			throw new InvalidOperationException( "Assembly is missing the StringResourceLocation attribute.");
		}
		StringResourceLocationAttribute stringResourceLocationAttribute = customAttributes[0] as StringResourceLocationAttribute;
		if (stringResourceLocationAttribute == null)
		{
			throw new InvalidOperationException( "Error retrieving the StringResourceLocation attribute.");
		}
		string[] locations = stringResourceLocationAttribute.Location.Split(new char[]
		{
			';'
		});
		// Counting first sizes the array exactly, so "A;;B" splits into three pieces but yields
		// only two managers.
		int locationCount = 0;
		foreach (string location in locations)
		{
			if (location != null && location.Length > 0)
			{
				locationCount++;
			}
		}
		SR.ResourceManagers = new ResourceManager[locationCount];
		Assembly assembly = typeof(SR).Assembly;
		int index = 0;
		foreach (string location in locations)
		{
			if (location != null && location.Length > 0)
			{
				SR.ResourceManagers[index++] = new ResourceManager(location, assembly);
			}
		}
	}
	internal static string GetString(string resourceName)
	{
		foreach (ResourceManager resourceManager in SR.ResourceManagers)
		{
			string value = resourceManager.GetString(resourceName);
			if (value != null)
			{
				return value;
			}
		}
		return null;
	}
	internal static string GetString(string resourceName, params object[] args)
	{
		string text = SR.GetString(resourceName);
		// Formatting is skipped for null text, for missing arguments or for text of two characters
		// or fewer; a format error is swallowed and the unformatted text returned.
		if (text != null && args != null && args.Length > 0 && text.Length > 2)
		{
			try
			{
				text = string.Format(null, text, args);
			}
			catch
			{
			}
		}
		return text;
	}
}
