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
        Completed,
        Building,
        Complete,
        Finished,
        Intermediate,
        InProgress,
        Ready,
        Built,
        Finalized,
        Started,
        Inited,
        None,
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
        Failed,
        Nop,
        Cleaning,
        ForcingEmpty,
        CannotAdvance,
        Starting,
        CannotProcess,
        Analizing,
        FinishedBuffering,
        KeepTogetherNoFit,
        Separation,
        Complete,
        Finalizing,
        InProgress,
        ItemBuffered,
        CurrentPositionTooCloseToPageTop,
        Empty,
        Nested,
        NextPage,
        NotEnoughSpace,
        Partial,
        PendingNextReset,
        PendingNextSplit,
        Started,
    }
}
