/*
 * Settable Canceled flag; with no access modifier, the interface is internal.
 */
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Instance
{
    interface ICancelationProvider
    {
        bool Canceled { get; set; }
    }
}
