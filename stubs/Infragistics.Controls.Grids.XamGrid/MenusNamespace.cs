// XamGrid.cs imports the control library's menus namespace (its filter and context menus live there);
// nothing in the code base names a type of it, so it is declared empty.
namespace Infragistics.Controls.Menus
{
}

// AddRemoveColumn (052) imports the control library's collections namespace without naming a type of
// it; until the core assembly holds that namespace, this marker makes it exist for the grid's users.
namespace Infragistics.Collections
{
	internal static class NamespaceMarker_Infragistics_Collections
	{
	}
}
