// Assembly attributes of Infragistics.Controls.Editors.RichText (no AssemblyInfo is in the first commit): the XAML
// namespace that 073's XAML uses for the editor.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Editors")]
