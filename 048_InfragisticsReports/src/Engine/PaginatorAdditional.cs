using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Tells the caller whether the paginator expects more parts or has finished building.
    /// </summary>
    internal enum PaginatorBuildState
    {
        MorePartsExpected,
        Completed
    }

    /// <summary>
    /// Steps through the splitting of content across fragments and pages, ending at Finished.
    /// </summary>
    internal enum PaginatorSplitState
    {
        NotStarted,
        SplitProvided,
        AwatingNextFragment,
        AwatingNextPage,
        Finished,
    }
}
