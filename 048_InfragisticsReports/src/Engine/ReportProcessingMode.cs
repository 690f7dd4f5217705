/*
 * Public mode: Local is 0 and the default; Server is 1.
 */
namespace Infragistics.Reports.Engine
{
    public enum ReportProcessingMode
    {
        Local,
        Server
    }
}
