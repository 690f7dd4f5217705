// Stands in for the OLAP core's argument of the view model's ResultChanged event (a later release
// than the first commit's core), which the programs' handlers name.
using System;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class ResultChangedEventArgs : AsyncCompletedEventArgs
    {
        public ResultChangedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
        }
    }
}
