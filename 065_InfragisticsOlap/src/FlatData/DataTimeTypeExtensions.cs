using System;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides extension methods to a <see cref="DateTime"/> instance that need to break date and time data down to logical time intervals.
    /// </summary>
    public static class DataTimeTypeExtensions
    {
        /// <summary>
        /// These labels are the defaults for the overloads that take no name arrays. Overloads that
        /// receive arrays use only the arrays.
        /// </summary>
        private const string H1 = "H1";
        private const string H2 = "H2";

        private const string Q1 = "Q1";
        private const string Q2 = "Q2";
        private const string Q3 = "Q3";
        private const string Q4 = "Q4";

        /// <summary>
        /// The month names are fixed English strings and do not depend on the current culture.
        /// </summary>
        private const string January = "January";
        private const string February = "February";
        private const string March = "March";
        private const string April = "April";
        private const string May = "May";
        private const string June = "June";
        private const string July = "July";
        private const string August = "August";
        private const string September = "September";
        private const string October = "October";
        private const string November = "November";
        private const string December = "December";

        /// <summary>
        /// Gets the string type value of the <see cref="DateTime"/> instance, which is the half year of the date.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year value from.</param>
        /// <returns>The string ist form of the half-year.</returns>
        /// <remarks>
        /// The following code example shows how to get the first semester a year:
        /// <code>new DateTime(2013, 4, 1).SemesterShort();</code>
        /// <code>// will return H1.</code>
        /// No neither the year, nor the day are acquired as a result.
        /// </remarks>
        /// <seealso cref="Semester(DateTime,string[])"/>
        /// <seealso cref="SemesterWithYear(DateTime)"/>
        public static string SemesterShort(this DateTime dateTime)
        {
            // Months 1 to 6 give H1 and months 7 to 12 give H2. For example, 30 June gives H1 and
            // 1 July gives H2.
            if (dateTime.Month >= 7)
                return H2;

            return H1;
        }

        /// <summary>
        /// Formats the year and semester of the <see cref="DateTime"/> instance according to the default format. That is <code>"[{0}].[{1}]"</code>.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year and semester from.</param>
        /// <returns>The formatted string value with the year and semester of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year and semester data:
        /// <code>var semester = new DateTime(2013, 4, 1).SemesterWithYear();</code>
        /// <code>// will return [2013].[H1] in square brackets, which means that the semester is H1(the first semester of 2013).</code>
        /// </remarks>
        /// <seealso cref="Semester(DateTime,string[])"/>
        /// <seealso cref="SemesterShort(DateTime)"/>
        public static string SemesterWithYear(this DateTime dateTime)
        {
            // For example, 1 April 2013 gives "[2013].[H1]": two bracketed segments joined by a
            // dot.
            return dateTime.Semester("[{0}].[{1}]");
        }

        /// <summary>
        /// Formats the year and semester of the <see cref="DateTime"/> instance according to the value passed in the semesterFormat method parameter.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year and semester from.</param>
        /// <param name="semesterFormat">Format of the output date.</param>
        /// <returns>The formatted string value with the year and semester of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year and semester data:
        /// <code>var semester = new DateTime(2013, 4, 1).Semester("The semester of {0} is {1}.");</code>
        /// <code>// will return The semester of 2013 is H1.</code>
        /// </remarks>
        /// <seealso cref="SemesterShort(DateTime)"/>
        /// <seealso cref="SemesterWithYear(DateTime)"/>
        public static string Semester(this DateTime dateTime, string semesterFormat)
        {
            // In the format, {0} receives the year and {1} the semester label.
            return dateTime.Semester(semesterFormat, new[] { H1, H2 });
        }

        /// <summary>
        /// Formats the year and semester of the <see cref="DateTime"/> instance according to the value(s) passed in the <paramref name="semesters"/> method parameter.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year and semester from.</param>
        /// <param name="semesterFormat">Format of the output date.</param>
        /// <param name="semesters">An array of two semester values.</param>
        /// <returns>The formatted string value with the year and semester of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year and semester data:
        /// <code>var semester = new DateTime(2013, 4, 1).Semester("The semester of {0} is {1}.", new[]{"H1", "H2"});</code>
        /// <code>// will return The semester of 2013 is H1.</code>
        /// </remarks>
        /// <seealso cref="SemesterShort(DateTime)"/>
        /// <seealso cref="SemesterWithYear(DateTime)"/>
        public static string Semester(this DateTime dateTime, string semesterFormat, string[] semesters)
        {
            // This uses the same July boundary as SemesterShort. semesters needs at least two
            // entries, and any extra entries are ignored. A format item above {1} throws
            // FormatException.
            if (dateTime.Month >= 7)
                return string.Format(semesterFormat, dateTime.Year, semesters[1]);
                
            return string.Format(semesterFormat, dateTime.Year, semesters[0]);
        }

        /// <summary>
        /// Gets the string type value of the <see cref="DateTime"/> instance, which is the quarter year of the date.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year value from.</param>
        /// <returns>The string ist form of the quarter-year.</returns>
        /// <remarks>
        /// The following code example shows how to get the quarter of a year:
        /// <code>new DateTime(2013, 4, 1).QuarterShort();</code>
        /// <code>// will return Q2.</code>
        /// No neither the year, nor the day are acquired as a result.
        /// </remarks>
        /// <seealso cref="Quarter(DateTime,string,string[],string[])"/>
        /// <seealso cref="Quarter(DateTime,string)"/>
        public static string QuarterShort(this DateTime dateTime)
        {
            // Quarter boundaries are months 1–3, 4–6, 7–9 and 10–12. This equals (month - 1) / 3 +
            // 1; for example, August gives 7 / 3 + 1 = 3, so Q3.
            var month = dateTime.Month;
            if (month < 4)
                return Q1;
            
            if (month < 7)
                return Q2;

            if (month < 10)
                return Q3;

            return Q4;
        }

        /// <summary>
        /// Formats the year, semester, and quarter of the <see cref="DateTime"/> instance according to the value passed in the quarterFormat method parameter.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year, semester, and quarter from.</param>
        /// <param name="quarterFormat">Format of the output date.</param>
        /// <returns>The formatted string value with the year, semester, and quarter of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year, semester, and quarter data:
        /// <code>var quarter = new DateTime(2013, 4, 1).Quarter("The date of {0} is in {1} and {2}.");</code>
        /// <code>// will return the The date of 2013 is in H1 and Q2.</code>
        /// </remarks>
        /// <seealso cref="Quarter(DateTime,string,string[],string[])"/>
        public static string Quarter(this DateTime dateTime, string quarterFormat)
        {
            // There is no built-in default format here. {0} is the year, {1} the semester and {2}
            // the quarter.
            return dateTime.Quarter(quarterFormat, new[] { H1, H2 }, new[] { Q1, Q2, Q3, Q4 });
        }

        /// <summary>
        /// Formats the year, semester, and quarter of the <see cref="DateTime"/> instance according to the specified values.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year, semester, and quarter from.</param>
        /// <param name="quarterFormat">Format of the output date.</param>
        /// <param name="semesters">An array of two semester values.</param>
        /// <param name="quarters">An array of four quarter values.</param>
        /// <returns>The formatted string value with the year, semester, and quarter of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year, semester, and quarter data:
        /// <code>var quarter = new DateTime(2013, 4, 1).Quarter("The date of {0} is in {1} and {2}.", new[] {"S1", "S2"}, new[] {"Q1", "Q2", "Q3", "Q4"});</code>
        /// <code>// will return the The date of 2013 is in S1 and Q2.</code>
        /// </remarks>
        /// <seealso cref="Quarter(DateTime,string)"/>
        public static string Quarter(this DateTime dateTime, string quarterFormat, string[] semesters, string[] quarters)
        {
            // The semester is derived from the same boundaries, so Q1 and Q2 always pair with
            // semesters[0], and Q3 and Q4 with semesters[1]. quarters needs at least four entries.
            var month = dateTime.Month;
            if (month < 4)
                return string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[0]);

            if (month < 7)
                return string.Format(quarterFormat, dateTime.Year, semesters[0], quarters[1]);

            if (month < 10)
                return string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[2]);

            return string.Format(quarterFormat, dateTime.Year, semesters[1], quarters[3]);
        }

        /// <summary>
        /// Gets the string type value of the <see cref="DateTime"/> instance, which is the month of the year.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the month of the year value from.</param>
        /// <returns>The string ist form of the month of the year.</returns>
        /// <remarks>
        /// The following code example shows how to get a month:
        /// <code>new DateTime(2013, 4, 1).MonthShort();</code>
        /// <code>// will return April.</code>
        /// No neither the year, nor the day are acquired as a result.
        /// </remarks>
        /// <seealso cref="Month(DateTime,string,string[],string[],string[])"/>
        public static string MonthShort(this DateTime dateTime)
        {
            // Returns the English month name regardless of the current culture, unlike formatting
            // with "MMMM".
            switch (dateTime.Month)
            {
                case 1:
                    return January;
                case 2:
                    return February;
                case 3:
                    return March;
                case 4:
                    return April;
                case 5:
                    return May;
                case 6:
                    return June;
                case 7:
                    return July;
                case 8:
                    return August;
                case 9:
                    return September;
                case 10:
                    return October;
                case 11:
                    return November;
                case 12:
                    return December;
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats the year, semester, quarter, and month of the <see cref="DateTime"/> instance according to the value(s) passed in the parameter(s).
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year, semester, quarter, and month from.</param>
        /// <param name="monthFormat">Format of the output date.</param>
        /// <param name="semesters">An array of two semester names.</param>
        /// <param name="quarters">An array of four quarter names.</param>
        /// <param name="months">An array of twelve month names.</param>
        /// <returns>The formatted string value with the year, semester, quarter, and month of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year, semester, quarter, and month data from a DateTime value:
        /// <code>var month = new DateTime(2013, 4, 1).Month("{0} is the year, {1} the semester, {2} the quarter and {3} the month.", new[] {"S1", "S2"}, new[] {"Q1", "Q2", "Q3", "Q4"}, new[] {"January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"});</code>
        /// <code>// will return 2013 is the year, S1 the semester, Q2 the quarter and April the month.</code>
        /// </remarks>
        /// <seealso cref="Month(DateTime,string)"/>
        public static string Month(this DateTime dateTime, string monthFormat, string[] semesters, string[] quarters, string[] months)
        {
            // Month m uses months[m - 1], quarters[(m - 1) / 3] and semesters[(m - 1) / 6]. For
            // example, August uses months[7], quarters[2] and semesters[1]. The arrays need 12, 4
            // and 2 entries.
            switch (dateTime.Month)
            {
                case 1:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[0]);
                case 2:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[1]);
                case 3:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[0], months[2]);
                case 4:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[3]);
                case 5:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[4]);
                case 6:
                    return string.Format(monthFormat, dateTime.Year, semesters[0], quarters[1], months[5]);
                case 7:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[6]);
                case 8:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[7]);
                case 9:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[2], months[8]);
                case 10:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[9]);
                case 11:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[10]);
                case 12:
                    return string.Format(monthFormat, dateTime.Year, semesters[1], quarters[3], months[11]);
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats the year, semester, quarter, and month of the <see cref="DateTime"/> instance according to the value passed in the monthFormat method parameter.
        /// </summary>
        /// <param name="dateTime"><see cref="DateTime"/> instance to get the year, semester, quarter, and month from.</param>
        /// <param name="monthFormat">Format of the output date.</param>
        /// <returns>The formatted string value with the year, semester, quarter, and month of this <see cref="DateTime"/> instance.</returns>
        /// <remarks>
        /// The following code example shows how to get the year, semester, quarter, and month data from a DateTime value:
        /// <code>var month = new DateTime(2013, 4, 1).Month("{0} is the year, {1} the semester, {2} the quarter and {3} the month.");</code>
        /// <code>// will return 2013 is the year, H1 the semester, Q2 the quarter and April the month.</code>
        /// </remarks>
        /// <seealso cref="Month(DateTime,string,string[],string[],string[])"/>
        public static string Month(this DateTime dateTime, string monthFormat)
        {
            // The default name arrays are allocated again on every call.
            return dateTime.Month(monthFormat, new[] { H1, H2 },
                new[] { Q1, Q2, Q3, Q4 }, new[]
                                              {
                                                  January,
                                                  February,
                                                  March,
                                                  April,
                                                  May,
                                                  June,
                                                  July,
                                                  August,
                                                  September,
                                                  October,
                                                  November,
                                                  December
                                              });
        }
    }
}
