// Stands in for the control library's ILayoutContainer (core assembly, Infragistics.Controls.Layouts.Primitives): the contract of a container that lays out items, implemented by the tile manager (005).
namespace Infragistics.Controls.Layouts.Primitives
{
	/// <summary>
	/// A container whose items a layout manager positions.
	/// </summary>
	public interface ILayoutContainer
	{
	}
}
