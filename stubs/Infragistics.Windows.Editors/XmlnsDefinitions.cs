// XAML namespace mapping of the editors assembly: the programs' XAML names "http://infragistics.com/Editors".
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]
[assembly: XmlnsPrefix("http://infragistics.com/Editors", "igEditors")]
