/*
 * Pairs a tuple with the direction in which it should be sorted; both values can be changed
 * freely.
 */
using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class SortDescriptor
    {
        public SortDirection SortDirection
        {
            get;
            set;
        }

        public ITuple Tuple
        {
            get;
            set;
        }
    }
}
