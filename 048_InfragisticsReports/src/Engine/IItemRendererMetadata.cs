using System;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Export metadata for a renderer: the report item type it handles and the platform names it
    /// supports.
    /// </summary>
    public interface IItemRendererMetadata
    {
        String[] Platform { get; }

        Type ReportItemType { get; }
    }
}
