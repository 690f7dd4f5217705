// The layout-container role that TileManager takes for the tile layout manager (which is not part
// of the first commit, so no members are called on it).
namespace Infragistics.Controls.Layouts.Primitives
{
	internal interface ILayoutContainer
	{
	}
}
