// Written for the small types of the rich-text editor assembly that 061's internal contracts name: the IME helper's
// per-editor state (IImeEditor.ImeEditorHelperState) and the layout plane and provider of a content host
// (IContentElementHost). Nothing in the code base reads members of them.
namespace Infragistics.Windows.Ime
{
	/// <summary>
	/// Per-editor state kept by the IME helper.
	/// </summary>
	internal class ImeEditorHelperState
	{
	}
}

namespace Infragistics.Controls.Editors
{
	/// <summary>
	/// The plane a content host lays its lines out on.
	/// </summary>
	internal class LayoutPlane
	{
	}

	/// <summary>
	/// Lays out the content of a content host.
	/// </summary>
	internal class LayoutProvider
	{
	}
}
