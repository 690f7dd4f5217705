// Stands in for the DataPresenter's command set (DataPresenterCommands): one RoutedCommand per grid command that
// DataPresenterBase.ExecuteCommandImpl serves, registered with the core command infrastructure.
using System.Collections.Generic;
using System.Windows.Input;
using Infragistics.Windows.Commands;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The commands a <see cref="DataPresenterBase"/> executes.
	/// </summary>
	public class DataPresenterCommands : Commands<DataPresenterBase>
	{
		public static readonly RoutedCommand FlipOrientation = new RoutedCommand("FlipOrientation", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ClearAllSelected = new RoutedCommand("ClearAllSelected", typeof(DataPresenterCommands));
		public static readonly RoutedCommand DeleteSelectedDataRecords = new RoutedCommand("DeleteSelectedDataRecords", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CollapseRecord = new RoutedCommand("CollapseRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ExpandRecord = new RoutedCommand("ExpandRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand StartEditMode = new RoutedCommand("StartEditMode", typeof(DataPresenterCommands));
		public static readonly RoutedCommand EndEditModeAndAcceptChanges = new RoutedCommand("EndEditModeAndAcceptChanges", typeof(DataPresenterCommands));
		public static readonly RoutedCommand EndEditModeAndDiscardChanges = new RoutedCommand("EndEditModeAndDiscardChanges", typeof(DataPresenterCommands));
		public static readonly RoutedCommand EndEditModeAndCommitRecord = new RoutedCommand("EndEditModeAndCommitRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CommitChangesToActiveRecord = new RoutedCommand("CommitChangesToActiveRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand DiscardChangesToActiveRecord = new RoutedCommand("DiscardChangesToActiveRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CommitChangesToAllRecords = new RoutedCommand("CommitChangesToAllRecords", typeof(DataPresenterCommands));
		public static readonly RoutedCommand DiscardChangesToAllRecords = new RoutedCommand("DiscardChangesToAllRecords", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordAbove = new RoutedCommand("RecordAbove", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordBelow = new RoutedCommand("RecordBelow", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordLeft = new RoutedCommand("RecordLeft", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordRight = new RoutedCommand("RecordRight", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordNext = new RoutedCommand("RecordNext", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordPrevious = new RoutedCommand("RecordPrevious", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordFirstDisplayed = new RoutedCommand("RecordFirstDisplayed", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordLastDisplayed = new RoutedCommand("RecordLastDisplayed", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordFirstOverall = new RoutedCommand("RecordFirstOverall", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordLastOverall = new RoutedCommand("RecordLastOverall", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordPageAbove = new RoutedCommand("RecordPageAbove", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordPageBelow = new RoutedCommand("RecordPageBelow", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordPageLeft = new RoutedCommand("RecordPageLeft", typeof(DataPresenterCommands));
		public static readonly RoutedCommand RecordPageRight = new RoutedCommand("RecordPageRight", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellAbove = new RoutedCommand("CellAbove", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellBelow = new RoutedCommand("CellBelow", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellLeft = new RoutedCommand("CellLeft", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellRight = new RoutedCommand("CellRight", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellNext = new RoutedCommand("CellNext", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPrevious = new RoutedCommand("CellPrevious", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellNextByTab = new RoutedCommand("CellNextByTab", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPreviousByTab = new RoutedCommand("CellPreviousByTab", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellFirstDisplayed = new RoutedCommand("CellFirstDisplayed", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellLastDisplayed = new RoutedCommand("CellLastDisplayed", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellFirstOverall = new RoutedCommand("CellFirstOverall", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellLastOverall = new RoutedCommand("CellLastOverall", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellFirstInRecord = new RoutedCommand("CellFirstInRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellLastInRecord = new RoutedCommand("CellLastInRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPageAbove = new RoutedCommand("CellPageAbove", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPageBelow = new RoutedCommand("CellPageBelow", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPageLeft = new RoutedCommand("CellPageLeft", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CellPageRight = new RoutedCommand("CellPageRight", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleActiveCellSelectionState = new RoutedCommand("ToggleActiveCellSelectionState", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleActiveRecordSelectionState = new RoutedCommand("ToggleActiveRecordSelectionState", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ClearActiveCellFilters = new RoutedCommand("ClearActiveCellFilters", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleFilterOperatorDropDown = new RoutedCommand("ToggleFilterOperatorDropDown", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ClearActiveRecordCellFilters = new RoutedCommand("ClearActiveRecordCellFilters", typeof(DataPresenterCommands));
		public static readonly RoutedCommand FixFieldFar = new RoutedCommand("FixFieldFar", typeof(DataPresenterCommands));
		public static readonly RoutedCommand FixFieldNear = new RoutedCommand("FixFieldNear", typeof(DataPresenterCommands));
		public static readonly RoutedCommand UnfixField = new RoutedCommand("UnfixField", typeof(DataPresenterCommands));
		public static readonly RoutedCommand FixRecordTop = new RoutedCommand("FixRecordTop", typeof(DataPresenterCommands));
		public static readonly RoutedCommand FixRecordBottom = new RoutedCommand("FixRecordBottom", typeof(DataPresenterCommands));
		public static readonly RoutedCommand UnfixRecord = new RoutedCommand("UnfixRecord", typeof(DataPresenterCommands));
		public static readonly RoutedCommand Undo = new RoutedCommand("Undo", typeof(DataPresenterCommands));
		public static readonly RoutedCommand Redo = new RoutedCommand("Redo", typeof(DataPresenterCommands));
		public static readonly RoutedCommand Cut = new RoutedCommand("Cut", typeof(DataPresenterCommands));
		public static readonly RoutedCommand Copy = new RoutedCommand("Copy", typeof(DataPresenterCommands));
		public static readonly RoutedCommand Paste = new RoutedCommand("Paste", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ClearCellContents = new RoutedCommand("ClearCellContents", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleRecordIsExpanded = new RoutedCommand("ToggleRecordIsExpanded", typeof(DataPresenterCommands));
		public static readonly RoutedCommand AutoSizeField = new RoutedCommand("AutoSizeField", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ShowFieldChooser = new RoutedCommand("ShowFieldChooser", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleCardCollapsedState = new RoutedCommand("ToggleCardCollapsedState", typeof(DataPresenterCommands));
		public static readonly RoutedCommand ToggleEmptyCardCellsCollapsedState = new RoutedCommand("ToggleEmptyCardCellsCollapsedState", typeof(DataPresenterCommands));
		public static readonly RoutedCommand CancelExport = new RoutedCommand("CancelExport", typeof(DataPresenterCommands));

		internal static readonly DataPresenterCommands _instance = new DataPresenterCommands();

		static DataPresenterCommands()
		{
			List<CommandWrapper> wrappers = new List<CommandWrapper>();
			foreach (System.Reflection.FieldInfo fi in typeof(DataPresenterCommands).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			{
				RoutedCommand command = fi.GetValue(null) as RoutedCommand;
				if (command != null)
					wrappers.Add(new CommandWrapper(command));
			}
			RegisterCommands(wrappers);
		}

		/// <summary>
		/// The one instance of the command set.
		/// </summary>
		public static DataPresenterCommands Instance
		{
			get { return _instance; }
		}
	}
}
