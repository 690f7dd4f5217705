using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// An object to keep track of <see cref="CategoryToolTip"/>'s layout transitions
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CategoryToolTipItemContext
	{
		/// <summary>
		/// Gets or sets the sub-content to show in the tooltip.
		/// </summary>
		public UIElement SubContent
		{
			// Sub-content and its item context travel together so the tooltip can show each
			// element with its matching data.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the context from the item.
		/// </summary>
		public object ItemContext
		{
			get;
			set;
		}
	}
}
