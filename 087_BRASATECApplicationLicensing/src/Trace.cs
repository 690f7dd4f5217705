namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// Log of the licensing facade: each line goes to the trace listeners. A line given without
    /// arguments is written as it is, so braces in it need no escaping.
    /// </summary>
    internal static class Trace
    {
        public static void WriteLine(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
