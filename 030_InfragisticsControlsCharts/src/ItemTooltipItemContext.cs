/*
 * Pairs the control hosting an item's tooltip content with that item's data context.
 */
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Charts
{
	/// <exclude />
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ItemTooltipItemContext
	{
		public UIElement SubContent
		{
			get;
			set;
		}

		public object ItemContext
		{
			get;
			set;
		}
	}
}
