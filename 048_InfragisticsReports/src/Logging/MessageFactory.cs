/*
 * Builds the text of a log line: the current local time, the tags joined by commas, and the
 * message, with an optional second line for an exception's message and stack trace. For tags ["A",
 * "B"] and message "hi", GetMessage gives "[<time>][A, B] Message=hi".
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Infragistics.Reports.Logging
{
    internal class MessageFactory
    {
        [SuppressMessage( "Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "e", Justification = "..")]
        [SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "..")]
        internal string GetMessage(string[] tags, string message)
        {
            string messageFormat = "[{0}][{1}] Message={2}";
            string tagStr = GetTags(tags);
            string str;
            string str2;
            DateTime now = DateTime.Now;
            // The time comes from ToLongTimeString, which uses the current culture, while the
            // surrounding format uses the invariant culture.
            str = now.ToLongTimeString();
            str2 = string.Format(CultureInfo.InvariantCulture, messageFormat, new object[] { str, tagStr, message });

            return str2;
        }

        [SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "..")]
        internal string GetMessage(string[] tags, string message, Exception exception)
        {
            string messageFormat = "[{0}][{1}] Message={2}";
            string tagStr = GetTags(tags);
            string str;
            string str2;
            DateTime now = DateTime.Now;
            str = now.ToLongTimeString();
            str2 = string.Format(CultureInfo.InvariantCulture, messageFormat, new object[] { str, tagStr, message });
            // The exception line is joined to the main line with "\r\n". The exception's Message
            // and StackTrace are read directly, so the argument must not be null.
            string str3 = string.Format(CultureInfo.InvariantCulture, "Exception [Message \"{0}\", StackTrace: {1}]", new object[] { exception.Message, exception.StackTrace });

            return str2 + "\r\n" + str3;
        }

        /// <summary>
        /// Joins the tags with ", ". The array needs at least one element, because tags[0] is read
        /// without a check and throws on an empty array; one tag is returned unchanged.
        /// </summary>
        static string GetTags(string[] tags)
        {
            string ret = tags[0];
            for (int i = 1; i < tags.Length; i++)
            {
                ret += ", " + tags[i];
            }
            return ret;
        }
    }
}
