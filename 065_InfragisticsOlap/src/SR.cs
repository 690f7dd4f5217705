/*
 * Looks up strings across one or more resource bases, which an assembly attribute lists separated
 * by semicolons. The static constructor builds one ResourceManager per non-empty entry, in listed
 * order, before any lookup can run. Each lookup returns the first manager's non-null value, or
 * null if none has the name, and a second overload fills placeholders from arguments.
 */
using System;
using System.Reflection;
using System.Resources;
using Infragistics;

internal static class SR
{
    private static ResourceManager[] _ResourceManagers;
    private static ResourceManager[] ResourceManagers { get { return _ResourceManagers; } set { _ResourceManagers = value; } }

    static SR()
    {
        object[] attributes = typeof(SR).Assembly.GetCustomAttributes(typeof(StringResourceLocationAttribute), true);

        // An exception thrown here fails type initialization, so every later use of SR throws
        // TypeInitializationException.
        if (null == attributes || attributes.Length == 0)
            throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");

        StringResourceLocationAttribute loc = attributes[0] as StringResourceLocationAttribute;

        if (null == loc)
            throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");

        // Counting the non-empty entries first sizes the array exactly; for "A;;B" that gives two
        // managers, and the empty middle entry is skipped.
        string[] parts = loc.Location.Split(';');
        int count = 0;
        foreach (string part in parts)
        {
            if (null == part || part.Length <= 0)
                continue;

            count++;
        }

        ResourceManagers = new ResourceManager[count];
        {
            Assembly asm = typeof(SR).Assembly;
            int i = 0;
            foreach (string part in parts)
            {
                if (null == part || part.Length <= 0)
                    continue;

                ResourceManagers[i++] = new ResourceManager(part, asm);
            }
        }
    }

    internal static string GetString(string resourceName)
    {
        for (int idx = 0; idx < ResourceManagers.Length; idx++)
        {
            string val = ResourceManagers[idx].GetString(resourceName);
            if (null != val)
                return val;
        }

        return null;
    }

    internal static string GetString(string resourceName, params object[] args)
    {
        string val = GetString(resourceName);
        // A format error leaves the unformatted resource text as the result, and strings of two
        // characters or fewer are returned without formatting.
        if (null != val && null != args && args.Length > 0 && val.Length > 2)
        {
            try
            {
                val = string.Format(null, val, args);
            }
            catch { }
        }
        return val;
    }
}
