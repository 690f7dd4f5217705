/*
 * Produces a WPF BitmapSource for a single ReportItem. The return type comes from
 * System.Windows.Media.Imaging, so implementations depend on WPF imaging types.
 */
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Infragistics.Reports.Logging;
using Infragistics.Reports.Expressions;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Model
{
    internal interface IModelBitmapRenderer
    {
        BitmapSource Render(ReportItem item);
    }
}
