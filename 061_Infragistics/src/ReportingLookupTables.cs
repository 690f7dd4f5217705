/*
 * Three static string-to-integer lookup dictionaries; they stay null until assigned.
 */
using System.Collections.Generic;

internal class ReportingLookupTables
{
    internal static Dictionary<string, int> KeyToRefIds;
    internal static Dictionary<string, int> PropertyBindingRefIds;
    internal static Dictionary<string, int> ElementNameValues;
}
