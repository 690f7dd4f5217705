// Stand-in for the XamTileManager control: a plain ItemsControl that shows its items with the
// ItemTemplate (no tile layout, maximizing or drag).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition( "http://schemas.infragistics.com/xaml", "Infragistics.Controls.Layouts" )]

namespace Infragistics.Controls.Layouts
{
	public class XamTileManager : ItemsControl
	{
	}
}
