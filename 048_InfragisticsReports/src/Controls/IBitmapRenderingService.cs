/*
 * Contract for producing a WPF BitmapSource from an instance report item, with a RequiresUiThread
 * flag.
 */
using System.Windows.Media.Imaging;

namespace Infragistics.Reports.Controls
{
	internal interface IBitmapRenderingService
	{
		BitmapSource Render(Infragistics.Reports.Instance.ReportItem item);

		bool RequiresUiThread { get; }
	}
}
