using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Base of the render settings that say where the viewer takes its report from.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class ViewerRenderSettingsBase
	{
		/// <summary>
		/// Gets the viewer's render settings behind these settings.
		/// </summary>
		internal abstract Infragistics.Controls.Reports.ViewerRenderSettings ViewerRenderSettings { get; }
	}
}
