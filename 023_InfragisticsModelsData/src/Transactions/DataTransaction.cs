/*
 * Argument types for transaction events: the first two expose the DataTransaction handed to their
 * constructor through a property only they can set, and the third carries no data.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Models.Data.Transactions
{
    #region ### BeginEventArgs

    public class BeginEventArgs : EventArgs
    {
        public BeginEventArgs(DataTransaction transaction)
        {
            Transaction = transaction;
        }

        public DataTransaction Transaction { get; private set; }
    }

    #endregion // ### BeginEventArgs

    #region ### CommittedEventArgs

    public class CommittedEventArgs : EventArgs
    {
        public CommittedEventArgs(DataTransaction transaction)
        {
            Transaction = transaction;
        }

        public DataTransaction Transaction { get; private set; }
    }

    #endregion // ### CommittedEventArgs

    #region ### RejectedEventArgs

    /// <summary>
    /// Has no members, so handlers learn only that the event was raised.
    /// </summary>
    public class RejectedEventArgs : EventArgs
    {
    }

    #endregion // ### RejectedEventArgs
}
