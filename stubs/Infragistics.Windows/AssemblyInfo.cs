// Assembly attributes of the core assembly: its internal members are shared with the library assemblies built on it (the DataPresenter overrides IGControlBase's protected internal members).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infragistics.Windows.Editors")]
[assembly: InternalsVisibleTo("Infragistics.Windows.DataPresenter")]
