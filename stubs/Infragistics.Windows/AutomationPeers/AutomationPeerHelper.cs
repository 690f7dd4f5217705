// Stands in for the control library's AutomationPeerHelper (core assembly): peer helpers called by 011's ItemsControlPeerHelper and 028's DataPresenterBase.
using System.Windows.Automation.Peers;

namespace Infragistics.AutomationPeers
{
	public static class AutomationPeerHelper
	{
		/// <summary>
		/// Drops the peer's cached children so they are rebuilt on the next request.
		/// </summary>
		public static void InvalidateChildren(AutomationPeer peer)
		{
			if (peer == null)
				return;

			peer.ResetChildrenCache();
		}
	}
}
