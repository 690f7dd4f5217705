/*
 * Defines a title element for a calendar item group that cannot take keyboard focus, centers its
 * content both ways by default, and supplies its own automation peer.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Infragistics.Windows.Themes;
using Infragistics.Windows.Helpers;
using Infragistics.Shared;
using System.Windows.Threading;
using System.Windows.Automation.Peers;

namespace Infragistics.Windows.Editors
{
	/// <summary>
	/// Class that represents the title shown in each <see cref="CalendarItemGroupPanel"/>
	/// </summary>
	[DesignTimeVisible(false)]
    public class CalendarItemGroupTitle : ContentControl
	{
		#region Constructor

		/// <summary>
		/// Metadata overrides in the static constructor apply to every instance of this type.
		/// </summary>
		static CalendarItemGroupTitle()
		{
			// Keyboard focus cannot land on the title.
			FocusableProperty.OverrideMetadata(typeof(CalendarItemGroupTitle), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			// The theme style keyed to this type is used instead of the one for ContentControl.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CalendarItemGroupTitle), new FrameworkPropertyMetadata(typeof(CalendarItemGroupTitle)));
			// Centering is only the default, so a style or local value can still replace it.
			HorizontalContentAlignmentProperty.OverrideMetadata(typeof(CalendarItemGroupTitle), new FrameworkPropertyMetadata(KnownBoxes.HorizontalAlignmentCenterBox));
			VerticalContentAlignmentProperty.OverrideMetadata(typeof(CalendarItemGroupTitle), new FrameworkPropertyMetadata(KnownBoxes.VerticalAlignmentCenterBox));
		}

		#endregion // Constructor

		#region Base Class Overrides

			#region OnCreateAutomationPeer

		/// <summary>
		/// Returns an automation peer for the CalendarItemGroupTitle.
		/// </summary>
		/// <returns>An AutomationPeer for the CalendarItemGroupTitle.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// UI automation sees this title through its own peer rather than the generic
			// ContentControl peer.
			return new Infragistics.Windows.Automation.Peers.Editors.CalendarItemGroupTitleAutomationPeer(this);
		}

			#endregion // OnCreateAutomationPeer

		#endregion // Base Class Overrides
	}
}
