/*
 * Forward-only cursor over a snapshot of data. Open copies the sequence into an array, callers
 * loop over HasMore, Do and Next, and Close runs a final action. Close also resets the cursor so
 * it can be opened again with new data.
 */
using System;
using System.Collections;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    internal class DataCursor : IDataCursor
    {
        #region Methods (public)

        public void Open(Func<IEnumerable> data)
        {
            DataContract.NotNull(data, "data");

            if (!Opened)
            {
                // The delegate is invoked only when the cursor is not already open, so a second
                // Open keeps the first snapshot.
                Data = data().Cast<object>().ToArray();
                Opened = true;
                Closed = false;
            }
        }

        public bool HasMore
        {
            get
            {
                DataContract.Precondition(() => Opened, SR.DataCursorNotOpenedMsg);
                return CurrentPosition < Data.Length;
            }
        }
        
        public void Do(Action<object> stepAction)
        {
            DataContract.NotNull(stepAction, "stepAction");
            DataContract.Precondition(() => HasMore, SR.DataCursorNoMoreItemsMsg);

            stepAction(Data[CurrentPosition]);
        }

        public void Next(Action nextAction)
        {
            DataContract.NotNull(nextAction, "nextAction");

            // Advances before the callback, so inside nextAction HasMore already refers to the
            // next item.
            CurrentPosition++;

            nextAction();
        }

        public void Close(Action closeAction)
        {
            DataContract.NotNull(closeAction, "closeAction");
            // Requires an open cursor, so a second Close in a row fails this precondition.
            DataContract.Precondition(() => Opened, SR.DataCursorNotOpenedMsg);

            if (!Closed)
            {
                closeAction();

                Closed = true;
                Opened = false;
                CurrentPosition = 0;
                Data = null;
            }
        }
        #endregion

        #region Properties (protected)

        protected object[] Data { get; set; }

        protected int CurrentPosition { get; set; }

        protected bool Opened { get; set; }

        protected bool Closed { get; set; }
        #endregion
    }
}
