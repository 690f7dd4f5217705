/*
 * Holds report-wide values for expressions. Culture is read through the culture resolver, and
 * ExecutionTime is end minus start: a start at 10:00:00 and an end at 10:00:05 give five seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// Holds the global values available to expressions during report execution.
    /// </summary>
    internal class Globals
    {
        internal string UserId { get; set; }

        internal CultureResolver CultureResolver { get; set; }

        internal CultureInfo Culture
        {
            get { return CultureResolver.Culture; }
        }

        internal int TotalPages { get; set; }

        internal int CurrentPage { get; set; }

        internal DateTime ExecutionStartTime { get; set; }

        internal DateTime ExecutionEndTime { get; set; }

        internal TimeSpan ExecutionTime
        {
            get { return ExecutionEndTime - ExecutionStartTime; }
        }

        internal IEnumerable<FunctionCall> BuiltInFunctions { get; set; }
    }
}
