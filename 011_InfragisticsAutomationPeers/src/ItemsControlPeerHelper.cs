/*
 * Removes an item's entry from the weak-reference proxy storage of WPF's
 * ItemsControlAutomationPeer, which is reached through reflection. The static constructor looks up
 * the storage property and its Remove(object) method once, and OnItemRemoved then applies them to
 * the control's existing peer.
 */
using System;
using System.Windows.Automation.Peers;
using System.Reflection;

namespace Infragistics.AutomationPeers
{
	internal static class ItemsControlPeerHelper
	{
		#region Member Variables

		private static PropertyInfo	_weakRefStorageProp;
		private static bool			_canAccessWeakRefStorage;
		private static MethodInfo	_removeMethod;

		#endregion // Member Variables

		#region Constructor

		static ItemsControlPeerHelper()
		{
			Type itemsAutomationPeer = typeof(ItemsControlAutomationPeer);

			try
			{
				_weakRefStorageProp = itemsAutomationPeer.GetProperty("WeakRefElementProxyStorage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

				if (_weakRefStorageProp != null)
					_removeMethod = _weakRefStorageProp.PropertyType.GetMethod("Remove", new Type[] { typeof(object) });
				else
					_removeMethod = null;

				// Both lookups must succeed; if either finds nothing or throws, the flag stays
				// false and OnItemRemoved does nothing.
				_canAccessWeakRefStorage = _weakRefStorageProp != null && _removeMethod != null;
			}
			catch
			{
			}
		}
		#endregion // Constructor

		#region Methods

		#region OnItemRemoved
		internal static void OnItemRemoved(System.Windows.Controls.ItemsControl itemsControl, object item)
		{
			if (_canAccessWeakRefStorage)
			{
				// FromElement returns only a peer that already exists, so a control without one is
				// skipped.
				ItemsControlAutomationPeer peer = UIElementAutomationPeer.FromElement(itemsControl) as ItemsControlAutomationPeer;

				if (peer != null)
				{
					try
					{
						object storage = _weakRefStorageProp.GetValue(peer, null);

						if (storage != null)
						{
							_removeMethod.Invoke(storage, new object[] { item });

							// Children are invalidated only after a removal, so a null storage
							// leaves the peer untouched.
							AutomationPeerHelper.InvalidateChildren(peer);
						}
					}
					catch
					{
						// if this throws for some reason then we'll just stop trying to call it
						_canAccessWeakRefStorage = false;
					}
				}
			}
		}
		#endregion // OnItemRemoved

		#endregion // Methods
	}
}
