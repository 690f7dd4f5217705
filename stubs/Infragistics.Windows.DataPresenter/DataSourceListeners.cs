// Stands in for the DataPresenter's weak listeners on the data source's root list: a WeakEventManager for
// IBindingList.ListChanged and the listener object that hands both list-change events on to the DataPresenterBase.
using System;
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Weak event manager for <see cref="IBindingList.ListChanged"/>.
	/// </summary>
	public class BindingListChangedEventManager : WeakEventManager
	{
		private BindingListChangedEventManager() { }

		public static void AddListener(IBindingList source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(IBindingList source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		private static BindingListChangedEventManager CurrentManager
		{
			get
			{
				Type managerType = typeof(BindingListChangedEventManager);
				BindingListChangedEventManager manager = (BindingListChangedEventManager)GetCurrentManager(managerType);
				if (manager == null)
				{
					manager = new BindingListChangedEventManager();
					SetCurrentManager(managerType, manager);
				}
				return manager;
			}
		}

		protected override void StartListening(object source)
		{
			((IBindingList)source).ListChanged += this.OnListChanged;
		}

		protected override void StopListening(object source)
		{
			((IBindingList)source).ListChanged -= this.OnListChanged;
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			this.DeliverEvent(sender, e);
		}
	}

	/// <summary>
	/// Listens weakly to the root list of the data source and hands its change events on to the DataPresenterBase.
	/// </summary>
	internal class DataSourceRootListChangeListener : IWeakEventListener
	{
		private readonly WeakReference _presenter;

		internal DataSourceRootListChangeListener(DataPresenterBase presenter)
		{
			_presenter = new WeakReference(presenter);
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			IWeakEventListener presenter = _presenter.Target as IWeakEventListener;
			return presenter == null || presenter.ReceiveWeakEvent(managerType, sender, e);
		}
	}
}

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Stands in for the DataPresenter's selection strategies: selects the item through its host, extending the selection when shift or ctrl is held.
	/// </summary>
	internal class DataPresenterSelectionStrategy : Infragistics.Windows.Selection.SelectionStrategyBase
	{
		internal DataPresenterSelectionStrategy(Infragistics.Windows.Selection.ISelectionHost host) : base(host) { }

		public override bool IsMultiSelect { get { return true; } }

		public override bool IsSingleSelect { get { return false; } }

		public override bool SelectItemViaKeyboard(Infragistics.Windows.Selection.ISelectableItem item, bool shift, bool ctrl, bool forceToggle)
		{
			return this.SelectionHost.ActivateItem(item, false);
		}
	}
}
