/*
 * Two paginator state enums in which most names are aliases of a few base values.
 * PaginatorBuildState has only two distinct values, MorePartsExpected (0) and Completed (1).
 * PaginatorSplitState has seven: NotStarted (0) through Finished (4), plus
 * CurrentPositionTooCloseToPageTop (5) and NextPage (6).
 */
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace Infragistics.Reports.Engine
{
    internal enum PaginatorBuildState
    {
        MorePartsExpected,
        Completed,
        Building = MorePartsExpected,
        Complete = Completed,
        Finished = Completed,
        Intermediate = MorePartsExpected,
        InProgress = MorePartsExpected,
        Ready = Completed,
        Built = Completed,
        Finalized = Completed,
        Started = MorePartsExpected,
        Inited = MorePartsExpected,
        None = MorePartsExpected,
    }

    internal enum PaginatorSplitState
    {
        NotStarted,
        SplitProvided,
        AwatingNextFragment,
        AwatingNextPage,
        Finished,
        /// <summary>
        /// An alias equals its base value, so Failed == AwatingNextFragment is true. ToString
        /// cannot tell the two apart, and both cannot be case labels in one switch. A genuinely new
        /// state needs an unused value such as Finished + 3.
        /// </summary>
        Failed = AwatingNextFragment,
        Nop = AwatingNextFragment,
        Cleaning = AwatingNextPage,
        ForcingEmpty = AwatingNextPage,
        CannotAdvance = AwatingNextPage,
        Starting = AwatingNextFragment,
        CannotProcess = AwatingNextFragment,
        Analizing = SplitProvided,
        FinishedBuffering = Finished,
        KeepTogetherNoFit = AwatingNextPage,
        Separation = SplitProvided,
        Complete = Finished,
        Finalizing = Finished,
        InProgress = SplitProvided,
        ItemBuffered = SplitProvided,
        CurrentPositionTooCloseToPageTop = Finished + 1,
        Empty = AwatingNextFragment,
        Nested = AwatingNextPage,
        NextPage = Finished + 2,
        NotEnoughSpace = AwatingNextPage,
        Partial = SplitProvided,
        PendingNextReset = Finished,
        PendingNextSplit = SplitProvided,
        Started = NotStarted,
    }
}
