// XAML namespace mapping of the DataPresenter assembly: the "igDP" prefix of the programs' XAML.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]
[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter.Events")]
[assembly: XmlnsPrefix("http://infragistics.com/DataPresenter", "igDP")]

