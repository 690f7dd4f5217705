/*
 * Looks up localized strings across one or more resource sets named by the assembly's
 * StringResourceLocation attribute.
 */
using System;

internal static class SR
{
    private static System.Resources.ResourceManager[] _ResourceManagers;

    private static System.Resources.ResourceManager[] ResourceManagers
    {
        get { return _ResourceManagers; }
        set { _ResourceManagers = value; }
    }

    /// <summary>
    /// Runs once before first use; if the attribute is missing, the exception surfaces as a type
    /// initialization failure, so every later GetString call fails too.
    /// </summary>
    static SR()
    {
        object[] atts = typeof(SR).Assembly.GetCustomAttributes(typeof(Infragistics.StringResourceLocationAttribute), true);
        if (atts == null || atts.Length == 0)
        {
            throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
        }
        Infragistics.StringResourceLocationAttribute attrib = atts[0] as Infragistics.StringResourceLocationAttribute;
        if (attrib == null)
        {
            throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
        }

        // Location is a semicolon-separated list of resource base names with empty segments
        // skipped, so "A;;B" yields two managers in that order.
        string[] resourceStrings = attrib.Location.Split(';');
        int resSourceCount = 0;
        foreach (string s in resourceStrings) if (s != null && s.Length > 0) resSourceCount++;
        ResourceManagers = new System.Resources.ResourceManager[resSourceCount];
        System.Reflection.Assembly asm = typeof(SR).Assembly;
        int j = 0;
        foreach (string s in resourceStrings)
        {
            if (s != null && s.Length > 0) ResourceManagers[j++] = new System.Resources.ResourceManager(s, asm);
        }
    }

    internal static string GetString(string resourceName)
    {
        // The first manager that has the name wins; the result is null if none does.
        foreach (System.Resources.ResourceManager resourceManager in ResourceManagers)
        {
            string s = resourceManager.GetString(resourceName);
            if (s != null) return s;
        }
        return null;
    }

    internal static string GetString(string resourceName, params object[] args)
    {
        string res = GetString(resourceName);
        // Formatting is skipped when there are no arguments or the string is two characters or
        // shorter. A null provider formats with the current culture, and a format failure leaves
        // the raw string.
        if (res != null && args != null && args.Length > 0 && res.Length > 2)
        {
            try
            {
                res = string.Format(null, res, args);
            }
            catch
            {
            }
        }
        return res;
    }
}
