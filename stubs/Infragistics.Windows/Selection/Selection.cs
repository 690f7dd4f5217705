// Stands in for the control library's selection contracts (core assembly, Infragistics.Windows.Selection): the items and the host of a selection, and the base of the selection strategies that the DataPresenter asks for per item.
using System.Windows;
using Infragistics.Windows.Scrolling;

namespace Infragistics.Windows.Selection
{
	/// <summary>
	/// An item that can be selected (a record, a cell, a field).
	/// </summary>
	public interface ISelectableItem
	{
		bool IsDraggable { get; }

		bool IsSelectable { get; }

		bool IsSelected { get; }

		bool IsTabStop { get; }
	}

	/// <summary>
	/// The control that owns the selectable items and carries out selection.
	/// </summary>
	public interface ISelectionHost
	{
		FrameworkElement RootElement { get; }

		bool ActivateItem(ISelectableItem item, bool preventScrollItemIntoView);

		void ClearSnapshot();

		bool DeselectItem(ISelectableItem item);

		bool DeselectRange(ISelectableItem item);

		void DoAutoScrollHorizontal(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed);

		SelectionStrategyBase GetSelectionStrategyForItem(ISelectableItem item);

		void SetPivotItem(ISelectableItem item, bool isRangeSelect);
	}

	/// <summary>
	/// How items of one kind are selected (single, extended...).
	/// </summary>
	public abstract class SelectionStrategyBase
	{
		protected SelectionStrategyBase(ISelectionHost host)
		{
			this.SelectionHost = host;
		}

		public ISelectionHost SelectionHost { get; private set; }

		/// <summary>True when more than one item can be selected.</summary>
		public abstract bool IsMultiSelect { get; }

		/// <summary>True when only one item can be selected.</summary>
		public abstract bool IsSingleSelect { get; }

		/// <summary>True while the strategy is giving up the mouse capture it took for a drag selection.</summary>
		public bool IsReleasingMouseCapture { get; protected set; }

		/// <summary>
		/// Selects item as a keyboard action would (shift extends, ctrl toggles); returns whether the selection changed.
		/// </summary>
		public abstract bool SelectItemViaKeyboard(ISelectableItem item, bool shift, bool ctrl, bool forceToggle);
	}
}
