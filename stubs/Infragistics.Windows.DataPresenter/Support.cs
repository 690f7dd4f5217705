// Stands in for helper objects of the grid engine that DataPresenterBase, Field and FieldLayout hold (history, clipboard
// operation, customizations manager, selection snapshot, tree filter, cell bindings, record filters, auto-size info).
// The members each one offers are those the DataPresenter's files call.
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	public partial class AsyncPageCommand : AsyncCommand
	{
	}

	public partial class FilterCellCollection
	{
		public new FilterCell this[Field field] { get { return null; } }
	}

	/// <summary>
	/// The default styles of the DataPresenter's elements as a theme resource set supplies them: none; the elements take their
	/// default styles from themes/generic.xaml by type.
	/// </summary>
	internal static class DataPresenterResourceSet<TLocator>
	{
		public static Style GroupByRecordPresenter { get { return null; } }
		public static Style ExpandableFieldRecordPresenter { get { return null; } }
	}

	/// <summary>
	/// Stands in for the automation helper of list-like controls: raises the UI Automation selection events for the items
	/// whose selection changed (no automation clients in this build, so there is nothing to raise them to).
	/// </summary>
	internal static class ListAutomationPeerHelper
	{
		internal static void RaiseAutomationSelectionEvents(SelectedItemHolder previouslySelected, SelectedItemHolder selected)
		{
		}
	}

	public partial class ClipboardOperationInfo
	{
		public bool PerformOperation(System.Windows.Input.RoutedCommand command) { return default; }
	}

	public partial class CustomizationsManager
	{
		public void ApplyCustomizations() { }
	}

	public partial class DataPresenterHistory
	{
		public void AddUndoActionInternal(object action) { }
		public bool PerformUndoRedo(bool p1) { return default; }
		public bool PerformAction(Infragistics.Windows.DataPresenter.SortingAction sorting, object p2) { return default; }
	}

	public partial class SelectionSnapshot
	{
		public void SetCells(object p1) { }
		public void SetFields(object p1) { }
		public void SetRecords(object p1) { }
	}

	public partial class AsyncCommand
	{
		public System.Windows.Input.RoutedCommand Command { get; set; }
		public void Detach() { }
	}

	public partial class CellBindingCollection
	{
		public void InitializeFrom(Infragistics.Windows.DataPresenter.CellBindingCollection cellBindings) { }
		public void ClearAddedAndRemovedLists() { }
		public int Count { get; set; }
		public int CvpBindingCount { get; set; }
		public int EditorBindingCount { get; set; }
	}

	public partial class AutoSizeFieldLayoutInfo
	{
		public void OnLabelChanged(Infragistics.Windows.DataPresenter.Field field) { }
		public void OnAutoSizeSettingsChanged() { }
	}

	public partial class RecordFilterCollection : ObservableCollection<RecordFilter>
	{
		public void SynchronizeTreeFilters() { }
	}

	public partial class FilterValueEntry
	{
		public System.Globalization.CultureInfo GetCulture(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public string GetFormat(Infragistics.Windows.DataPresenter.Field p1) { return default; }
	}

	public partial class SelectedFieldCollection : ObservableCollection<Field>
	{
		public void InternalAddRange(Infragistics.Windows.DataPresenter.SelectedFieldCollection fields) { }
		public void InternalSetList(Infragistics.Windows.DataPresenter.SelectedFieldCollection fields) { }
	}

	public partial class SelectedCellCollection : ObservableCollection<Cell>
	{
	}

	public partial class SelectedRecordCollection : ObservableCollection<Record>
	{
	}
}
