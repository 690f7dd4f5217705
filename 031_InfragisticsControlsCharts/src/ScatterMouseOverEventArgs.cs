    /*
     * Bundles two points and a list of nearest items as mouse-over event data; the constructor
     * fills all three, and public setters let handlers replace them afterwards.
     */
    using System;
using System.Windows;
using System.Collections.Generic;

namespace Infragistics.Controls.Charts
{
    public class ScatterMouseOverEventArgs : EventArgs
    {
        public Point AxisPosition
        {
            get;
            set;
        }

        public Point MousePosition
        {
            get;
            set;
        }

        public List<Object> NearestItems
        {
            get;
            set;
        }

        public ScatterMouseOverEventArgs(Point axisPosition, Point mousePosition, List<Object> nearestItems)
        {
            AxisPosition = axisPosition;
            MousePosition = mousePosition;
            // The caller's list is stored by reference, not copied, so later changes to it show
            // here; null is accepted too.
            NearestItems = nearestItems;
        }
    }
}
