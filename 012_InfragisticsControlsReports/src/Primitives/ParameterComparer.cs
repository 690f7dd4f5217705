/*
 * Orders engine parameters by the label a user sees: the display name when one is set, otherwise
 * the name.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reports;
using Infragistics.Reports.Engine;

namespace Infragistics.Controls.Reports.Primitives
{
    internal class ParameterComparer : IComparer<Infragistics.Reports.Engine.Parameter>
    {
        public int Compare(Infragistics.Reports.Engine.Parameter x, Infragistics.Reports.Engine.Parameter y)
        {
            DataContract.NotNull(x, "x");
            DataContract.NotNull(y, "y");
            string xStr = string.IsNullOrEmpty(x.DisplayName) ? x.Name : x.DisplayName;

            string yStr = string.IsNullOrEmpty(y.DisplayName) ? y.Name : y.DisplayName;

            // The comparison is culture-sensitive, so the order can differ between user locales.
            return string.Compare(xStr, yStr,StringComparison.CurrentCulture);
        }
    }
}
