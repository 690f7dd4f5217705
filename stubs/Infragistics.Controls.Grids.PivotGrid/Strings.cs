// Stands in for the pivot grid assembly's string resources and the two lookups its files call
// (the global SR and Infragistics.Resources), in their plainest working form: a table of texts.
using System.Collections.Generic;

internal static class SR
{
    private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>
    {
        { "ColumnsAreaBackgroundText", "Drop Column Fields Here" },
        { "CubesDropDownInitialText", "Select cube" },
        { "DatabasesDropDownInitialText", "Select database" },
        { "DeferredUpdateLayoutCheckBoxLabel", "Defer Layout Update" },
        { "DimensionsAreaBackgroundText", "Dimensions" },
        { "EmptyColumnsAreaText", "Drop Column Fields Here" },
        { "EmptyFiltersAreaText", "Drop Filter Fields Here" },
        { "EmptyMeasuresAreaText", "Drop Data Items Here" },
        { "EmptyRowsAreaText", "Drop Row Fields Here" },
        { "FiltersAreaBackgroundText", "Filters" },
        { "MeasureGroupsDropDownInitialText", "Select measure group" },
        { "MeasuresAreaBackgroundText", "Measures" },
        { "PanelCollectionsAreaLabel", "Drag fields between areas below:" },
        { "RowsAreaBackgroundText", "Rows" },
        { "UpdateLayoutButtonText", "Update" },
        { "PivotResizingColumnCannotBeRemovedException", "A column cannot be removed while it is being resized." },
    };

    internal static string GetString(string resourceName)
    {
        string value;
        return Strings.TryGetValue(resourceName, out value) ? value : null;
    }
}

namespace Infragistics
{
    internal static class Resources
    {
        public static string GetString(string resourceName)
        {
            return SR.GetString(resourceName);
        }
    }
}
