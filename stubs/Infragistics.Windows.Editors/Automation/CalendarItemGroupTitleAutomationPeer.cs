// Stands in for the control library's CalendarItemGroupTitleAutomationPeer (editors assembly): the automation peer that 044's CalendarItemGroupTitle creates.
using System.Windows.Automation.Peers;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.Automation.Peers.Editors
{
	/// <summary>
	/// Exposes a <see cref="CalendarItemGroupTitle"/> to UI Automation as text.
	/// </summary>
	public class CalendarItemGroupTitleAutomationPeer : FrameworkElementAutomationPeer
	{
		public CalendarItemGroupTitleAutomationPeer(CalendarItemGroupTitle owner)
			: base(owner)
		{
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Text;
		}

		protected override string GetClassNameCore()
		{
			return "CalendarItemGroupTitle";
		}
	}
}
