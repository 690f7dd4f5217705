using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// A type description provider laid over the one already registered for all types. It hands
	/// every lookup to that provider.
	/// </summary>
	internal sealed class DynamicDesignerProvider : TypeDescriptionProvider
	{
		public DynamicDesignerProvider(TypeDescriptionProvider parent)
			: base(parent)
		{
		}
	}
}
