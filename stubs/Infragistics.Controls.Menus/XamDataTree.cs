// Stand-in for the XamDataTree control (data-tree assembly): a plain ItemsControl that lists the
// items of its ItemsSource (no node layouts, expansion, check boxes or drag).
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
	public class XamDataTree : ItemsControl
	{
	}
}
