// GENHEADER
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter.Events
{
	public partial class AssigningFieldLayoutToItemEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellActivatedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellActivatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellChangedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellDeactivatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellsInViewChangedEventArgs : EventArgs
	{
	}

	public partial class CellUpdatedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CellUpdatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class ClipboardCopyingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class ClipboardOperationErrorEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class ClipboardPastingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class CustomFilterSelectionControlOpeningEventArgs : EventArgs
	{
		public CustomFilterSelectionControlOpeningEventArgs(RecordFilter recordFilter, CustomFilterSelectionControl customDialog) { }
		public bool Cancel { get; set; }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class DataErrorEventArgs : EventArgs
	{
		public DataErrorEventArgs(DataErrorInfo info) { }
		public bool Cancel { get; set; }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
		public string Message { get; set; }
	}

	public partial class DataValueChangedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class EditModeEndedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class EditModeEndingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class EditModeStartedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class EditModeStartingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class EditModeValidationErrorEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class FieldChooserOpeningEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class FieldLayoutInitializedEventArgs : EventArgs
	{
		public FieldLayoutInitializedEventArgs(Infragistics.Windows.DataPresenter.FieldLayout layout) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class FieldLayoutInitializingEventArgs : EventArgs
	{
		public FieldLayoutInitializingEventArgs(Infragistics.Windows.DataPresenter.FieldLayout layout) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class FieldPositionChangedEventArgs : EventArgs
	{
		public FieldPositionChangedEventArgs(Infragistics.Windows.DataPresenter.Field field, FieldPositionChangeReason changeReason) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class FieldPositionChangingEventArgs : EventArgs
	{
		public FieldPositionChangingEventArgs(Infragistics.Windows.DataPresenter.Field field, FieldPositionChangeReason changeReason) { }
		public bool Cancel { get; set; }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class GroupedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class GroupingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class InitializeCellValuePresenterEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class InitializeRecordEventArgs : EventArgs
	{
		public InitializeRecordEventArgs(Record record, bool reInitialize, bool sortvalueChanged) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class InitializeTemplateAddRecordEventArgs : EventArgs
	{
		public InitializeTemplateAddRecordEventArgs(DataRecord record) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class QuerySummaryResultEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordActivatedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordActivatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordAddedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordAddingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordCollapsedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordCollapsingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordDeactivatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordExpandedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordExpandingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFilterChangedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFilterChangingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFilterDropDownItemInitializingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFilterDropDownOpeningEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFilterDropDownPopulatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFixedLocationChangedEventArgs : EventArgs
	{
		public RecordFixedLocationChangedEventArgs(Record record) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordFixedLocationChangingEventArgs : EventArgs
	{
		public RecordFixedLocationChangingEventArgs(Record record, FixedRecordLocation location) { }
		public bool Cancel { get; set; }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordsDeletedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordsDeletingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordsInViewChangedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordUpdateCanceledEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordUpdateCancelingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordUpdatedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class RecordUpdatingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SelectedItemsChangedEventArgs : EventArgs
	{
		public SelectedItemsChangedEventArgs(object selectedItemsChangePending) { }
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SelectedItemsChangingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SortedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SortingEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SummaryResultChangedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SummarySelectionControlClosedEventArgs : EventArgs
	{
		public object RoutedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase Source { get; set; }
	}

	public partial class SummarySelectionControlOpeningEventArgs : EventArgs
	{
	}

	public partial class ViewStateChangedEventArgs : EventArgs
	{
		public ViewStateChangedEventArgs(object invalidateMeasure) { }
	}

}

