/*
 * Shows one report item by making its XmlNode the data context, so the XAML bindings read from it.
 */
namespace SYSALIN.NA5.UI
{
	#region Namespaces

	using System.Windows;
	using System.Xml;

	#endregion Namespaces

	public partial class ReportItemDetailDialog : Window
	{
		XmlNode _reportItemNode;
		public ReportItemDetailDialog(XmlNode reportItemNode)
		{
			_reportItemNode = reportItemNode;

			InitializeComponent();

			this.DataContext = _reportItemNode;
		}
	}
}
