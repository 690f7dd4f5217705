// Stands in for the DataPresenter's event-argument classes: routed event args carrying the data their Raise methods pass.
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
	public partial class AssigningFieldLayoutToItemEventArgs : RoutedEventArgs
	{
	}

	public partial class CellActivatedEventArgs : RoutedEventArgs
	{
	}

	public partial class CellActivatingEventArgs : RoutedEventArgs
	{
	}

	public partial class CellChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class CellDeactivatingEventArgs : RoutedEventArgs
	{
	}

	public partial class CellsInViewChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class CellUpdatedEventArgs : RoutedEventArgs
	{
	}

	public partial class CellUpdatingEventArgs : RoutedEventArgs
	{
	}

	public partial class ClipboardCopyingEventArgs : RoutedEventArgs
	{
	}

	public partial class ClipboardOperationErrorEventArgs : RoutedEventArgs
	{
	}

	public partial class ClipboardPastingEventArgs : RoutedEventArgs
	{
	}

	public partial class CustomFilterSelectionControlOpeningEventArgs : Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs
	{
		public CustomFilterSelectionControlOpeningEventArgs(RecordFilter recordFilter, CustomFilterSelectionControl customDialog)
		{
			this.RecordFilter = recordFilter;
			this.CustomDialog = customDialog;
		}

		public RecordFilter RecordFilter { get; private set; }

		public CustomFilterSelectionControl CustomDialog { get; private set; }
	}

	public partial class DataErrorEventArgs : Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs
	{
		public DataErrorEventArgs(DataErrorInfo info)
		{
			this.DataErrorInfo = info;
		}

		public DataErrorInfo DataErrorInfo { get; private set; }
		public string Message { get; set; }
	}

	public partial class DataValueChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class EditModeEndedEventArgs : RoutedEventArgs
	{
	}

	public partial class EditModeEndingEventArgs : RoutedEventArgs
	{
	}

	public partial class EditModeStartedEventArgs : RoutedEventArgs
	{
	}

	public partial class EditModeStartingEventArgs : RoutedEventArgs
	{
	}

	public partial class EditModeValidationErrorEventArgs : RoutedEventArgs
	{
	}

	public partial class FieldChooserOpeningEventArgs : RoutedEventArgs
	{
	}

	public partial class FieldLayoutInitializedEventArgs : RoutedEventArgs
	{
		public FieldLayoutInitializedEventArgs(Infragistics.Windows.DataPresenter.FieldLayout layout)
		{
			this.FieldLayout = layout;
		}

		public Infragistics.Windows.DataPresenter.FieldLayout FieldLayout { get; private set; }
	}

	public partial class FieldLayoutInitializingEventArgs : RoutedEventArgs
	{
		public FieldLayoutInitializingEventArgs(Infragistics.Windows.DataPresenter.FieldLayout layout)
		{
			this.FieldLayout = layout;
		}

		public Infragistics.Windows.DataPresenter.FieldLayout FieldLayout { get; private set; }
	}

	public partial class FieldPositionChangedEventArgs : RoutedEventArgs
	{
		public FieldPositionChangedEventArgs(Infragistics.Windows.DataPresenter.Field field, FieldPositionChangeReason changeReason)
		{
			this.Field = field;
			this.ChangeReason = changeReason;
		}

		/// <summary>
		/// The field whose position changed.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Field Field { get; private set; }

		public FieldPositionChangeReason ChangeReason { get; private set; }
	}

	public partial class FieldPositionChangingEventArgs : Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs
	{
		public FieldPositionChangingEventArgs(Infragistics.Windows.DataPresenter.Field field, FieldPositionChangeReason changeReason)
		{
			this.Field = field;
			this.ChangeReason = changeReason;
		}

		public Infragistics.Windows.DataPresenter.Field Field { get; private set; }

		public FieldPositionChangeReason ChangeReason { get; private set; }
	}

	public partial class GroupedEventArgs : RoutedEventArgs
	{
	}

	public partial class GroupingEventArgs : RoutedEventArgs
	{
	}

	public partial class InitializeCellValuePresenterEventArgs : RoutedEventArgs
	{
	}

	public partial class InitializeRecordEventArgs : RoutedEventArgs
	{
		public InitializeRecordEventArgs(Record record, bool reInitialize, bool sortvalueChanged)
		{
			this.Record = record;
			this.ReInitialize = reInitialize;
			this.SortValueChanged = sortvalueChanged;
		}

		public Record Record { get; private set; }

		public bool ReInitialize { get; private set; }

		public bool SortValueChanged { get; private set; }
	}

	public partial class InitializeTemplateAddRecordEventArgs : RoutedEventArgs
	{
		public InitializeTemplateAddRecordEventArgs(DataRecord record)
		{
			this.Record = record;
		}

		public DataRecord Record { get; private set; }
	}

	public partial class QuerySummaryResultEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordActivatedEventArgs : RoutedEventArgs
	{
		public RecordActivatedEventArgs(Infragistics.Windows.DataPresenter.Record record)
		{
			this.Record = record;
		}

		/// <summary>
		/// The record that became active.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Record Record { get; private set; }
	}

	public partial class RecordActivatingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordAddedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordAddingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordCollapsedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordCollapsingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordDeactivatingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordExpandedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordExpandingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFilterChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFilterChangingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFilterDropDownItemInitializingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFilterDropDownOpeningEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFilterDropDownPopulatingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordFixedLocationChangedEventArgs : RoutedEventArgs
	{
		public RecordFixedLocationChangedEventArgs(Record record)
		{
			this.Record = record;
		}

		public Record Record { get; private set; }
	}

	public partial class RecordFixedLocationChangingEventArgs : Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs
	{
		public RecordFixedLocationChangingEventArgs(Record record, FixedRecordLocation location)
		{
			this.Record = record;
			this.FixedLocation = location;
		}

		public Record Record { get; private set; }

		public FixedRecordLocation FixedLocation { get; private set; }
	}

	public partial class RecordsDeletedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordsDeletingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordsInViewChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordUpdateCanceledEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordUpdateCancelingEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordUpdatedEventArgs : RoutedEventArgs
	{
	}

	public partial class RecordUpdatingEventArgs : RoutedEventArgs
	{
	}

	public partial class SelectedItemsChangedEventArgs : RoutedEventArgs
	{
		public SelectedItemsChangedEventArgs(System.Type selectedItemsChangePending)
		{
			this.Type = selectedItemsChangePending;
		}

		public System.Type Type { get; private set; }
	}

	public partial class SelectedItemsChangingEventArgs : RoutedEventArgs
	{
	}

	public partial class SortedEventArgs : RoutedEventArgs
	{
	}

	public partial class SortingEventArgs : RoutedEventArgs
	{
	}

	public partial class SummaryResultChangedEventArgs : RoutedEventArgs
	{
	}

	public partial class SummarySelectionControlClosedEventArgs : RoutedEventArgs
	{
	}

	public partial class SummarySelectionControlOpeningEventArgs : RoutedEventArgs
	{
	}

	public partial class ViewStateChangedEventArgs : EventArgs
	{
		public ViewStateChangedEventArgs(Infragistics.Windows.DataPresenter.ViewStateChangedAction invalidateMeasure)
		{
			this.Action = invalidateMeasure;
		}

		public Infragistics.Windows.DataPresenter.ViewStateChangedAction Action { get; private set; }
	}

}

