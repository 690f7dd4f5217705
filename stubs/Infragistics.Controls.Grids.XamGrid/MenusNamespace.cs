// XamGrid.cs imports the control library's menus namespace (its filter and context menus live there);
// nothing in the code base names a type of it, so it is declared empty.
namespace Infragistics.Controls.Menus
{
}

