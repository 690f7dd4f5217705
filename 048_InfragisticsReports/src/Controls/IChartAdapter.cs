/*
 * Holds a chart model DataObject, renders it to an untyped object and exposes a Child.
 */
using Infragistics.Models.Data;

namespace Infragistics.Reports.Controls
{
	public interface IChartAdapter
	{
		DataObject Model { get; set; }

		object Render();

		object Child { get; }
	}
}
