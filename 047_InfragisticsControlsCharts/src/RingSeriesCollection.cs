/*
 * Holds the ring series shown by a chart and reports changes to them.
 */
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Charts
{
	public class RingSeriesCollection : ObservableCollection<RingSeriesBase>
	{
	}
}
