/*
 * Carries out one data presenter command from DataPresenterCommands by running the same actions
 * the user could perform in the UI: flipping orientation, selecting, editing, committing or
 * discarding changes, moving between records and cells, paging, filtering, fixing fields and
 * records, undo and redo, clipboard work, expanding, autosizing and card toggles. A call first
 * checks that the command's minimum state is present and can let an executing handler cancel it.
 * It then reads the Shift, Ctrl and Tab key state and raises _commandsBeingExecuted. Exactly one
 * branch runs and sets affectsCommands, which is both the return value and the gate for the
 * executed event. Some branches re-enter the method through the overload taking a command and
 * parameter, passing false as the last argument, so the nested run raises no events of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter 
{
    /// <summary>
    /// Abstract base class for <see cref="XamDataGrid"/> and <see cref="XamDataCarousel"/>
    /// </summary>
    /// <remarks>
    /// <para class="body">The two classes that directly inherit from the <b>DataPresenterBase</b> are
    /// the <see cref="XamDataGrid"/> and <see cref="XamDataCarousel"/>. Collectively, the various
    /// grids and carousels are known as Data Presenters.</para>
    /// </remarks>
    public abstract partial class DataPresenterBase : 
        IGControlBase,
        Infragistics.Windows.Resizing.IResizeHost,
        ISelectionHost,
        ICommandHost,
        Infragistics.Windows.Scrolling.IDeferredScrollHost,
        IViewPanelInfo,
        Infragistics.Windows.Resizing.IAutoResizeHost,
        IWeakEventListener,
        Infragistics.Controls.ISupportScrollHelper,
        Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory
    {
        #region ExecuteCommandImpl

        /// <summary>
        /// Executes the specified command by performing the same actions as if the user performed some action in the control's UI. 
        /// </summary>
        /// <param name="commandInfo">The command to be executed along with its parameter.</param>
        /// <param name="raiseEvents">True to raise the executing and executed command events.</param>
        /// <returns>True if the command was performed.</returns>
        /// <seealso cref="DataPresenterCommands"/>
        /// <seealso cref="ExecuteCommandInfo"/>
        private bool ExecuteCommandImpl(ExecuteCommandInfo commandInfo, bool raiseEvents)
        {
            // The command and its parameter both come from commandInfo; branches read the
            // parameter as a Field, FieldLayout, Record, FilterCell or presenter, depending on the
            // command.
            RoutedCommand command = commandInfo.RoutedCommand;
            object param = commandInfo.Parameter;
            
            // A null command is rejected before any counter or selection state is touched.
            if(command == null)
                throw new ArgumentNullException("command");

            // Verify that the command is available before we try to execute it.
            //
            if (!Commands<DataPresenterBase>.IsMinimumStatePresentForCommand(this, command))
                return false;

            // Nested calls made from inside this method pass false here, so only the outermost
            // call can be cancelled by, or reported to, handlers.
            if (raiseEvents)
            {
                // The executing args carry the command and parameter so a handler can inspect them
                // and cancel.
                ExecutingCommandEventArgs e_ = new ExecutingCommandEventArgs(command, param);
                bool proceed = this.RaiseExecutingCommand(e_);

                // When a handler cancels, the result is the inverse of ContinueKeyRouting: leaving
                // it false reports the command as handled (true), and setting it true returns
                // false so the key keeps routing.
                if (!proceed)
                    return !e_.ContinueKeyRouting;
            }

            // Null when the current panel is not an IViewPanel; the record, paging and cell
            // navigation branches test it for null before use.
            IViewPanel panel = this.CurrentPanel as IViewPanel;

            // Shift and Ctrl come from the global keyboard state at execution time, not from the
            // parameter, so a command run from code while Shift is held still extends the
            // selection.
            bool augment = 0 != ( ModifierKeys.Shift & Keyboard.Modifiers );
            bool toggle = 0 != ( ModifierKeys.Control & Keyboard.Modifiers );
            // Tab state lets the cell navigation branch tell a Tab press from other ways of
            // issuing the next or previous cell commands.
            bool isTabDown = Keyboard.IsKeyDown(Key.Tab);

            // Counts how deeply commands are nested; for example, a page down that first jumps to
            // the last displayed record re-enters this method and raises the count to two until
            // the inner call returns.
            _commandsBeingExecuted++;

            // Stays false unless a branch succeeds; a false result means no executed event is
            // raised.
            bool affectsCommands = false;

            // FlipOrientation is tested in its own if, and the else-if chain below starts fresh,
            // but none of that chain's tests match FlipOrientation, so only this branch acts on
            // it.
            if (command == DataPresenterCommands.FlipOrientation)
            {
                CardView cardView = this.CurrentViewInternal as CardView;

                if (null != cardView)
                {
                    // Swaps Horizontal and Vertical on the card view settings; any other view type
                    // falls through to the grid view test.
                    cardView.ViewSettings.Orientation = cardView.ViewSettings.Orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;
                    affectsCommands = true;
                }
                else
                {
                    GridView gridView = this.CurrentViewInternal as GridView;

                    if (null != gridView)
                    {
                        // For a grid view, every field layout flips its field positions before the
                        // orientation setting is swapped.
                        foreach (FieldLayout fl in this.FieldLayouts)
                            fl.FlipFieldPositions();

                        gridView.ViewSettings.Orientation = gridView.ViewSettings.Orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;
                        affectsCommands = true;
                    }
                }
            }

            #region else if (command == DataPresenterCommands.ClearAllSelected)

            // The result of ClearAllSelected decides whether the command counts as performed.
            if (command == DataPresenterCommands.ClearAllSelected)
            {
                affectsCommands = this.ClearAllSelected();
            }

            #endregion // else if (command == DataPresenterCommands.ClearAllSelected)

            #region else if (command == DataPresenterCommands.DeleteSelectedDataRecords)

            else if (command == DataPresenterCommands.DeleteSelectedDataRecords)
            {
                // The result of DeleteSelectedRecords becomes the command result, so a delete that
                // does nothing reports false.
                affectsCommands = this.DeleteSelectedRecords(true);
            }

            #endregion // else if (command == DataPresenterCommands.DeleteSelectedDataRecords)

            #region Collapse/Expand/Start Edit Mode

            else if (command == DataPresenterCommands.CollapseRecord || command == DataPresenterCommands.ExpandRecord)
            {
                // Both commands act on the active record: ExpandRecord passes true and
                // CollapseRecord passes false, and with no active record the result stays false.
                Record activeRecord = this.ActiveRecord;

                if (null != activeRecord)
                    affectsCommands = activeRecord.ExpandCollapse(command == DataPresenterCommands.ExpandRecord, true, false);
            }
            else if (command == DataPresenterCommands.StartEditMode)
            {
                // Edit mode can only start when the active cell has a realized CellValuePresenter;
                // a cell without one leaves the result false.
                Cell activeCell = this.ActiveCell;
                CellValuePresenter cvp;

                if (null != activeCell && null != (cvp = activeCell.AssociatedCellValuePresenter))
                {
                    affectsCommands = cvp.StartEditMode();
                }
            }

            #endregion // Collapse/Expand/Start Edit Mode

            #region End Edit Mode
            else if (command == DataPresenterCommands.EndEditModeAndAcceptChanges || 
                     command == DataPresenterCommands.EndEditModeAndDiscardChanges || 
                     command == DataPresenterCommands.EndEditModeAndCommitRecord)
            {
                // All three end-edit commands need an active cell; without one nothing happens and
                // the result stays false.
                Cell activeCell = this.ActiveCell;

                if (null != activeCell)
                {
                    // Accept and CommitRecord both end edit mode keeping the edited value; only
                    // the discard command passes false.
                    if (command == DataPresenterCommands.EndEditModeAndAcceptChanges || 
                        command == DataPresenterCommands.EndEditModeAndCommitRecord)
                    {
                        activeCell.EndEditMode( true );
                    }
                    else
                        activeCell.EndEditMode( false );

                    // CommitRecord goes one step further and pushes the record's pending changes
                    // once the cell's edit has ended.
                    if (command == DataPresenterCommands.EndEditModeAndCommitRecord)
                    {
                        // The record is read from the cell after EndEditMode so the commit targets
                        // the record that owns the edited cell.
                        DataRecord record = activeCell.Record;

                        // Commit the changes to the record as long as the EndEdit didn't
                        // trigger a new edit mode.
                        if (record.IsDataChanged && false == activeCell.IsInEditMode)
                            this.CommitChangesToRecord( record );
                    }

                    // Reported as performed whenever an active cell existed, whether or not edit
                    // mode actually ended.
                    affectsCommands = true;
                }
            }
            #endregion // End Edit Mode

            #region Commit/Discard Changes For Single Record
            else if (command == DataPresenterCommands.CommitChangesToActiveRecord)
            {
                // Only a DataRecord can be committed; a non-data active record leaves the result
                // false.
                DataRecord record = this.ActiveRecord as DataRecord;

                if (null != record)
                {
                    this.CommitChangesToRecord(record);

                    // True only if the record has no pending changes afterwards; for example, a
                    // commit that leaves IsDataChanged true reports false.
                    affectsCommands = !record.IsDataChanged;
                }
            }
            else if (command == DataPresenterCommands.DiscardChangesToActiveRecord)
            {
                // As with commit, only a DataRecord active record is handled.
                DataRecord record = this.ActiveRecord as DataRecord;

                if (null != record)
                {
                    // The assert flags a nested discard arriving while an earlier one still holds
                    // its record.
                    Debug.Assert(null == this._recordWhoseChangesAreBeingDiscarded, 
                        "The internal variable holding onto the record whose changes are being discarded still holds a record when a new CancelUpdate call is about to be made!");

                    // The record is held only for the duration of CancelUpdate and cleared right
                    // after, so code running during the cancel can see which record is being
                    // rolled back.
                    this._recordWhoseChangesAreBeingDiscarded = record;

                    if (record.IsDataChanged)
                        record.CancelUpdate();

                    // Cleared even when IsDataChanged was false and CancelUpdate was skipped,
                    // keeping the field null between discards.
                    this._recordWhoseChangesAreBeingDiscarded = null;

                    // True only when no pending changes remain on the record after the cancel.
                    affectsCommands = !record.IsDataChanged;
                }
            }
            else if (command == DataPresenterCommands.CommitChangesToAllRecords)
            {
                // Commit and discard for all records differ only in the first argument: false
                // here, true in the discard branch below.
                if (null != this._recordManager)
                    this._recordManager.UpdateRecordsWithPendingChanges(false, true);

                // Reported as performed even when there is no record manager and nothing was
                // updated.
                affectsCommands = true;
            }
            else if (command == DataPresenterCommands.DiscardChangesToAllRecords)
            {
                // Passing true as the first argument makes this the discard counterpart of the
                // commit-all branch above.
                if (null != this._recordManager)
                    this._recordManager.UpdateRecordsWithPendingChanges(true, true);

                // As with commit-all, the result is true regardless of whether any record had
                // pending changes.
                affectsCommands = true;
            }
            #endregion // Commit/Discard Changes For Single Record

            #region Navigation (Above/Below/Left/Right)

            else if (command == DataPresenterCommands.RecordAbove ||
                     command == DataPresenterCommands.RecordBelow ||
                     command == DataPresenterCommands.RecordLeft  ||
                     command == DataPresenterCommands.RecordRight ||
                     command == DataPresenterCommands.RecordNext ||
                     command == DataPresenterCommands.RecordPrevious)
            {
                // Without an IViewPanel there is no navigation target, and the result stays false
                // for all six record movement commands.
                if (null != panel)
                {
                    // Next and previous map to the direction of the panel's layout: down or up for
                    // vertical card view, right or left for horizontal grid view, and custom
                    // forward or back for custom layouts. Any other layout falls to
                    // CustomForward or CustomBackward.
                    PanelNavigationDirection direction = command == DataPresenterCommands.RecordAbove ?
                        PanelNavigationDirection.Up :
                        command == DataPresenterCommands.RecordBelow ?
                        PanelNavigationDirection.Down :
                        command == DataPresenterCommands.RecordLeft ?
                        PanelNavigationDirection.Left :
                        command == DataPresenterCommands.RecordRight ?
                        PanelNavigationDirection.Right :
                        command == DataPresenterCommands.RecordNext && panel.LayoutStyle == PanelLayoutStyle.CardViewVertical ?
                        PanelNavigationDirection.Down :
                        command == DataPresenterCommands.RecordNext && panel.LayoutStyle == PanelLayoutStyle.GridViewHorizontal ?
                        PanelNavigationDirection.Right :
                        command == DataPresenterCommands.RecordPrevious && panel.LayoutStyle == PanelLayoutStyle.CardViewVertical ?
                        PanelNavigationDirection.Up :
                        command == DataPresenterCommands.RecordPrevious && panel.LayoutStyle == PanelLayoutStyle.GridViewHorizontal ?
                        PanelNavigationDirection.Left :
                        command == DataPresenterCommands.RecordNext && panel.LayoutStyle == PanelLayoutStyle.Custom ?
                        PanelNavigationDirection.CustomForward :
                        command == DataPresenterCommands.RecordPrevious && panel.LayoutStyle == PanelLayoutStyle.Custom ?
                        PanelNavigationDirection.CustomBackward :
                        command == DataPresenterCommands.RecordNext ?
                        PanelNavigationDirection.CustomForward :
                        PanelNavigationDirection.CustomBackward;
 
                    // The target may be any Record type, so group-by or other non-data records can
                    // receive the move, not only data records.
                    Record recordTarget = panel.GetNavigationTargetRecord(this.ActiveRecord, direction, this, augment, toggle,
                        PanelSiblingNavigationStyle.AcrossParentsNoWrap, typeof(Record));

                    if (null != recordTarget)
                    {
                        // With no strategy the record is still brought into view and focused
                        // below, but the selection is left unchanged.
                        SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(recordTarget);
                        
                        if (null != strategy)
                        {
                            // RecordPrevious never extends the selection, even with Shift held.
                            if (command == DataPresenterCommands.RecordPrevious)
                                augment = false;

                            // Pivots are verified before reading _pivotRecord so a stale pivot
                            // does not decide whether a new one is set.
                            this.VerifyPivots();

                            // When extending a multi-select selection with no record pivot yet,
                            // the active record becomes the anchor of the range.
                            if (augment && null == this._pivotRecord && strategy.IsMultiSelect)
                            {
                                DataRecord dataRecord = this.ActiveRecord as DataRecord;
                                
                                // Only a non-special DataRecord can anchor the range; otherwise no
                                // pivot is set and the strategy works without one.
                                if (null != dataRecord && false == dataRecord.IsSpecialRecord)
                                {
                                    this.SetPivotMember<Record>(ref this._pivotRecord, dataRecord);
                                    // The cell pivot is cleared whenever a record pivot is set, so
                                    // only one kind of anchor exists at a time.
                                    this.SetPivotMember<Cell>(ref this._pivotCell, null);
                                }
                            }

                            // Selection and activation go through the strategy so Shift and Ctrl
                            // behave as they would for a key press.
                            strategy.SelectItemViaKeyboard(recordTarget, augment, toggle, false);
                            affectsCommands = true;
                        }

                        // Runs whether or not a strategy was found, so an unselectable target is
                        // still scrolled into view.
                        this.BringRecordIntoView(recordTarget);

                        // Focus only follows when keyboard focus is already inside the control, so
                        // a command issued from elsewhere does not steal focus.
                        if (null != recordTarget && this.IsKeyboardFocusWithin)
                            recordTarget.FocusIfActive();
                    }

                    // The four directional commands report true whenever a panel exists, even at
                    // an edge with no target; RecordNext and RecordPrevious report true only when
                    // a strategy handled the move.
                    if (command == DataPresenterCommands.RecordAbove ||
                        command == DataPresenterCommands.RecordBelow ||
                        command == DataPresenterCommands.RecordLeft ||
                        command == DataPresenterCommands.RecordRight)
                    {
                        affectsCommands = true;
                    }
                }
            }
            #endregion // Navigation (Above/Below/Left/Right)

            #region Navigation (First/Last DataRecords/Overall/Displayed)
            else if (command == DataPresenterCommands.RecordFirstDisplayed ||
                     command == DataPresenterCommands.RecordLastDisplayed ||
                     command == DataPresenterCommands.RecordFirstOverall ||
                     command == DataPresenterCommands.RecordLastOverall) 
            {
                // With Shift held only data records can be targets, so extending a selection from
                // the first or last record skips non-data records.
                Type targetRecordType = augment ? typeof(DataRecord) : typeof(Record);

                // This branch calls the panel without testing it for null, unlike the branches
                // around it.
                Record targetRecord = command == DataPresenterCommands.RecordFirstDisplayed ?
                        panel.GetFirstDisplayedRecord(targetRecordType) :
                    command == DataPresenterCommands.RecordLastDisplayed ?
                        panel.GetLastDisplayedRecord(targetRecordType) :
                    command == DataPresenterCommands.RecordFirstOverall ?
                        panel.GetFirstOverallRecord(targetRecordType) :
                        panel.GetLastOverallRecord(targetRecordType);
                        
                // The strategy is looked up for the chosen target; with no strategy nothing is
                // selected and the result stays false.
                SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetRecord);
                        
                if (null != strategy)
                {
                    strategy.SelectItemViaKeyboard(targetRecord, augment, toggle, false);

                    // Only the overall commands can move outside the current viewport, so only
                    // they flush styles and layout before scrolling.
                    if ( command == DataPresenterCommands.RecordFirstOverall
                         || command == DataPresenterCommands.RecordLastOverall )
                    {
                        // Pending style regeneration is applied first so the UpdateLayout below
                        // measures records with their final templates.
                        if ( this._invalidateGeneratedStylesPending )
                            this.OnInvalidateGeneratedStyles( );

                        // Layout must be current before the fixed check and the scroll, or the
                        // panel could scroll to positions computed from a stale layout.
                        this.UpdateLayout();

                        // If the target record is fixed, scroll to the first non-fixed record
                        // on top or the last non-fixed record on the bottom instead since the
                        // fixed record is already in view.
                        // 
                        if ( targetRecord.IsFixed )
                        {
                            // Viewable records of the target's parent collection list top-fixed
                            // records first and bottom-fixed records last.
                            ViewableRecordCollection viewableRecords = targetRecord.ParentCollection.ViewableRecords;

                            // Only redirects when at least one scrollable record exists; for
                            // example, Count 10 with 2 fixed on top and 1 on the bottom gives 10 >
                            // 3, so first overall picks index 2 and last overall picks index 10 -
                            // (1 + 1) = 8.
                            if ( null != viewableRecords && viewableRecords.Count > viewableRecords.CountOfFixedRecordsOnBottom + viewableRecords.CountOfFixedRecordsOnTop )
                            {
                                targetRecord = command == DataPresenterCommands.RecordFirstOverall 
                                    ? viewableRecords[ viewableRecords.CountOfFixedRecordsOnTop ]
                                    : viewableRecords[ viewableRecords.Count - ( viewableRecords.CountOfFixedRecordsOnBottom + 1 ) ];
                            }
                        }

                        // The selection made above is kept on the fixed record; only the scroll
                        // target may change.
                        if ( null != targetRecord )
                            panel.EnsureRecordIsVisible( targetRecord );
                    }

                    // Reported as performed whenever a strategy carried out the selection.
                    affectsCommands = true;
                }

                // As elsewhere, the record receives focus only when focus is already inside the
                // control.
                if (null != targetRecord && this.IsKeyboardFocusWithin)
                    targetRecord.FocusIfActive();
            }
            #endregion // Navigation (First/Last DataRecords/Overall/Displayed)

            #region Navigation (Page Up/Down)
            else if (command == DataPresenterCommands.RecordPageAbove ||
                     command == DataPresenterCommands.RecordPageBelow ||
                     command == DataPresenterCommands.RecordPageLeft  ||
                     command == DataPresenterCommands.RecordPageRight)
            {
                // Paging needs an IViewPanel; without one the four page commands do nothing and
                // report false.
                if (null != panel)
                {
                    // first/last displayed record states
                    States currentState = (States)((ICommandHost)this).GetCurrentState(96L);

                    // True when paging down or right while the active record is not yet the last
                    // displayed one.
                    bool moveToLastDisplayed = ( command == DataPresenterCommands.RecordPageBelow || 
                                                 command == DataPresenterCommands.RecordPageRight ) && 
                                               0 == ( currentState & States.RecordLastDisplayed );

                    // True when paging up or left while the active record is not yet the first
                    // displayed one.
                    bool moveToFirstDisplayed = ( command == DataPresenterCommands.RecordPageAbove || 
                                                  command == DataPresenterCommands.RecordPageLeft ) &&
                                                0 == ( currentState & States.RecordFirstDisplayed );

                    // when we're not yet on the last displayed record and the user goes page 
                    // down, move to the last displayed record first (or vice versa) and only
                    // scroll when the record is already there.
                    // 
                    if (moveToLastDisplayed)
                    {
                        // The first page down only moves to the last visible record; for example,
                        // with records 1 to 10 visible and record 4 active, the first press
                        // activates record 10 and the second press scrolls.
                        affectsCommands = this.ExecuteCommandImpl(DataPresenterCommands.RecordLastDisplayed, null, false);
                    }
                    else if (moveToFirstDisplayed)
                    {
                        // Mirrors the page down case: the first page up activates the first
                        // visible record without scrolling.
                        affectsCommands = this.ExecuteCommandImpl(DataPresenterCommands.RecordFirstDisplayed, null, false);
                    }
                    else
                    {
                        // Already on the edge record, so the panel scrolls one page in the
                        // command's direction; PageRight is the final fallback.
                        if (command == DataPresenterCommands.RecordPageAbove)
                            panel.Scroll(PanelNavigationScrollType.PageAbove);
                        else if (command == DataPresenterCommands.RecordPageBelow)
                            panel.Scroll(PanelNavigationScrollType.PageBelow);
                        else if (command == DataPresenterCommands.RecordPageLeft )
                            panel.Scroll(PanelNavigationScrollType.PageLeft);
                        else
                            panel.Scroll(PanelNavigationScrollType.PageRight);

                        // The panel is invalidated so the scroll position just set is measured on
                        // the next layout pass.
                        this.CurrentPanel.InvalidateMeasure();

                        // With no modifiers and _isInPageUpDown set, selecting the new edge record
                        // is handed to an AsyncPageCommand instead of being done now.
                        if ( !augment && !toggle && _isInPageUpDown )
                        {
                            // An existing AsyncPageCommand is reused and only its command is
                            // updated, so repeated page presses keep one pending object.
                            if ( null == _asyncCommand )
                                _asyncCommand = new AsyncPageCommand( this );
                            _asyncCommand.Command = command;
                        }
                        else
                        {
                            // A pending asynchronous page command is detached and dropped so it
                            // cannot select a record after this synchronous selection.
                            if ( null != _asyncCommand )
                            {
                                _asyncCommand.Detach( );
                                _asyncCommand = null;
                            }

                            // Layout is updated first so the first and last displayed records
                            // reflect the new scroll position.
                            this.CurrentPanel.UpdateLayout();
                            // PageAbove and PageLeft select the first displayed record; PageBelow
                            // and PageRight select the last, honouring Shift and Ctrl.
                            this.SelectFirstOrLastDisplayedRecord(
                                command == DataPresenterCommands.RecordPageAbove || command == DataPresenterCommands.RecordPageLeft, augment, toggle );
                        }

                        // Any page scroll counts as performed, whether the selection is made now
                        // or later.
                        affectsCommands = true;
                    }
                }
            }
            #endregion // Navigation (Page Up/Down)

            #region Navigation (Cells)
            else if (command == DataPresenterCommands.CellAbove ||
                     command == DataPresenterCommands.CellBelow ||
                     command == DataPresenterCommands.CellLeft  ||
                     command == DataPresenterCommands.CellRight ||
                     command == DataPresenterCommands.CellNext  ||
                     command == DataPresenterCommands.CellPrevious ||
                     command == DataPresenterCommands.CellNextByTab ||
                     command == DataPresenterCommands.CellPreviousByTab)
            {
                // In right to left the horizontal navigation is reversed.
                //
                if (this.FlowDirection == FlowDirection.RightToLeft)
                {
                    // Swapping the commands here makes every later test, including the snaking
                    // checks, see the already mirrored direction.
                    if (command == DataPresenterCommands.CellRight)
                        command = DataPresenterCommands.CellLeft;
                    else if (command == DataPresenterCommands.CellLeft)
                        command = DataPresenterCommands.CellRight;
                }

                // Without an IViewPanel cell navigation does nothing, and the result stays false.
                if (null != panel)
                {
                    Cell activeCell = this.ActiveCell;
                    // Whether the old cell was editing is captured before the move, because
                    // selecting the target ends that edit and the tab logic below needs the
                    // earlier state.
                    bool isInEditMode = null != activeCell && activeCell.IsInEditMode;

                    // Next and NextByTab map to CustomForward; Previous and PreviousByTab map to
                    // CustomBackward.
                    PanelNavigationDirection direction = command == DataPresenterCommands.CellAbove ?
                        PanelNavigationDirection.Up :
                        command == DataPresenterCommands.CellBelow ?
                        PanelNavigationDirection.Down :
                        command == DataPresenterCommands.CellLeft ?
                        PanelNavigationDirection.Left :
                        command == DataPresenterCommands.CellRight ?
                        PanelNavigationDirection.Right :
                        command == DataPresenterCommands.CellNext || command == DataPresenterCommands.CellNextByTab ?
                        PanelNavigationDirection.CustomForward :
                        command == DataPresenterCommands.CellPrevious || command == DataPresenterCommands.CellPreviousByTab ?
                        PanelNavigationDirection.CustomBackward :
                        PanelNavigationDirection.CustomForward;

                    // Cells use the same sibling navigation style as record navigation.
                    PanelSiblingNavigationStyle panelSiblingNavigationStyle = 
                        PanelSiblingNavigationStyle.AcrossParentsNoWrap;

                    // If the user pressed shift tab, we shouldn't be augmenting the selection.
                    //
                    if (isTabDown && command == DataPresenterCommands.CellPreviousByTab)
                        augment = false;
                    
                    // The target is found from the active cell; a null active cell is passed
                    // through as is.
                    Cell targetCell = this.GetNavigationTargetCell(activeCell, direction, this, augment, toggle,
                        panelSiblingNavigationStyle);

                    // Set when the command is run again after committing an add record, so the
                    // final result line does not overwrite the nested call's result.
                    bool isCommandReexecuted = false;

                    if (null != targetCell)
                    {
                        // Cells and records can have different strategies, so the lookup is made
                        // for the target cell.
                        SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetCell);
                        
                        if (null != strategy)
                        {
                            // When extending a multi-select selection with no cell pivot, the
                            // active cell becomes the anchor and any record pivot is cleared.
                            if (augment && null == this._pivotCell && null != activeCell && strategy.IsMultiSelect)
                            {
                                this.SetPivotMember<Record>(ref this._pivotRecord, null);
                                this.SetPivotMember<Cell>(ref this._pivotCell, activeCell);
                            }

                            // Sets _snaking when Shift-extending across tiers: with a vertical
                            // logical orientation Left and Right set it, otherwise Above and Below
                            // do, but only if the pivot cell is on the same tier as the active
                            // cell.
                            if (augment && null != this._pivotCell)
                            {
                                ViewBase cellPanel = this.CurrentViewInternal;

                                if (null != cellPanel)
                                {
                                    Orientation tierOrientation = cellPanel.LogicalOrientation;

                                    // This method only ever sets _snaking to true; it never resets
                                    // it.
                                    if (this._pivotCell.IsOnSameTier(activeCell, tierOrientation))
                                    {
                                        if (tierOrientation == Orientation.Vertical)
                                        {
                                            if (command == DataPresenterCommands.CellLeft || command == DataPresenterCommands.CellRight)
                                                this._snaking = true;
                                        }
                                        else if (command == DataPresenterCommands.CellAbove || command == DataPresenterCommands.CellBelow )
                                            this._snaking = true;
                                    }
                                }
                            }

                            // The cell is brought into view only when the strategy reports the
                            // selection succeeded.
                            if ( strategy.SelectItemViaKeyboard( targetCell, augment, toggle, false ) )
                                this.BringCellIntoView( targetCell );

                            // When tabbing into an editable cell, enter edit mode based on the
                            // cell click action.
                            // 
                            if ( ( DataPresenterCommands.CellPreviousByTab == command || DataPresenterCommands.CellNextByTab == command )
                                && targetCell.IsEditingAllowed && targetCell.IsActive )
                            {
                                // Chooses whether the tabbed-to cell enters edit mode; a click
                                // action not listed here leaves it false.
                                bool editMode = false;
                                switch ( targetCell.Record.GetCellClickActionResolved( targetCell.Field ) )
                                {
                                    // Always edits the tabbed-to cell, even if the previous cell
                                    // was not editing.
                                    case CellClickAction.EnterEditModeIfAllowed:
                                        editMode = true;
                                        break;
                                    case CellClickAction.SelectCell:
                                    // For selection click actions, edit mode carries over; for
                                    // example, tabbing out of an editing cell edits the next one,
                                    // while tabbing from a non-editing cell does not.
                                    case CellClickAction.SelectRecord:
                                        editMode = isInEditMode;
                                        break;
                                }

                                // Starting edit mode goes through ExecuteCommand rather than this
                                // method directly.
                                if ( editMode )
                                    this.ExecuteCommand( DataPresenterCommands.StartEditMode );
                            }
                        }
                        else
                            this.BringCellIntoView(targetCell);

                        // Focus follows the active cell only when focus is already inside the
                        // control.
                        if (this.IsKeyboardFocusWithin)
                            targetCell.FocusIfActive();
                    }
                    else
                    {
                        // The active cell's field layout, or null when there is no active cell,
                        // decides where new records are added.
                        FieldLayout fieldLayout = null != activeCell ? activeCell.Field.Owner : null;

                        // Tabbing past the last cell of an add record at the bottom commits
                        // the record and executes the command again.
                        // 
                        if ( isTabDown && command == DataPresenterCommands.CellNextByTab
                            && null != activeCell && activeCell.Record.IsAddRecord )
                        {
                            // Requires raiseEvents so the nested call, which passes false, cannot
                            // commit and re-execute again; it also applies only when the add
                            // record sits at the bottom.
                            if (raiseEvents && fieldLayout != null && fieldLayout.AddNewRecordLocationResolved == AddNewRecordLocation.OnBottom)
                            {
                                // Committing the add record lets the repeated CellNextByTab find a
                                // target cell past it.
                                this.CommitChangesToRecord( activeCell.Record );
                                // The nested run passes the same parameter and false for events,
                                // and its result becomes this call's result.
                                affectsCommands = this.ExecuteCommandImpl( command, param, false );
                                isCommandReexecuted = true;
                            }
                        }
                    }

                    // this is here since we want to return false if we're at
                    // the end of the grid and shouldn't process the tab command
                    // so the next element in the host tab path can be focused
                    //
                    if (!isCommandReexecuted)
                        affectsCommands = targetCell != null || !isTabDown;
                }
            }
            #endregion // Navigation (Cells)

            #region Navigation (Cells First/Last See By/Displayed)

            else if (command == DataPresenterCommands.CellFirstDisplayed ||
                     command == DataPresenterCommands.CellLastDisplayed ||
                     command == DataPresenterCommands.CellFirstOverall ||
                     command == DataPresenterCommands.CellLastOverall ||
                     command == DataPresenterCommands.CellFirstInRecord ||
                     command == DataPresenterCommands.CellLastInRecord)
            {
                #region Find Target DataRecord

                // Stays null when no suitable data record exists, and then the branch does
                // nothing.
                DataRecord targetRecord = null;

                if (command == DataPresenterCommands.CellFirstDisplayed)
                {
                    // Displayed variants ask the panel for DataRecords only, so non-data records
                    // in view are skipped.
                    targetRecord = panel.GetFirstDisplayedRecord(typeof(DataRecord)) as DataRecord;
                }
                else if (command == DataPresenterCommands.CellLastDisplayed)
                {
                    targetRecord = panel.GetLastDisplayedRecord(typeof(DataRecord)) as DataRecord;
                }
                else if (command == DataPresenterCommands.CellFirstOverall)
                {
                    // Overall variants use the presenter's first and last data records rather than
                    // what the panel shows.
                    targetRecord = this.FirstOverallDataRecord;
                }
                else if (command == DataPresenterCommands.CellLastOverall)
                {
                    targetRecord = this.LastOverallDataRecord;
                }
                else if (command == DataPresenterCommands.CellFirstInRecord ||
                         command == DataPresenterCommands.CellLastInRecord)
                {
                    // The in-record variants work on the active record only when it is a
                    // DataRecord.
                    targetRecord = this.ActiveRecord as DataRecord;
                }
                #endregion // Find Target DataRecord

                #region Navigate To Cell Within Target DataRecord
                if (null != targetRecord)
                {
                    Cell targetCell = null;

                    // First displayed and first overall both use the record's first displayed
                    // cell.
                    if (command == DataPresenterCommands.CellFirstDisplayed ||
                        command == DataPresenterCommands.CellFirstOverall )
                    {
                        targetCell = targetRecord.FirstDisplayedCell;
                    }
                    else if (command == DataPresenterCommands.CellFirstInRecord ||
                             command == DataPresenterCommands.CellLastInRecord )
                    {
                        // Chooses the first or last displayed cell of the active record.
                        targetCell = command == DataPresenterCommands.CellFirstInRecord ? targetRecord.FirstDisplayedCell :
                            targetRecord.LastDisplayedCell;
                    }
                    else
                    {
                        // Only the last-displayed and last-overall commands reach this else, and
                        // both use the record's last displayed cell.
                        targetCell = targetRecord.LastDisplayedCell;
                    }

                    if (null != targetCell)
                    {
                        SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetCell);

                        if (null != strategy)
                        {
                            // The selection is made before the layout pass so the cell's presenter
                            // exists when it is brought into view.
                            strategy.SelectItemViaKeyboard(targetCell, augment, toggle, false);

                            // Without a layout pass the overall target record may have no
                            // presenter yet, and the visibility calls below would have nothing to
                            // measure.
                            this.UpdateLayout( );

                            // For the first/last cell overall we need to ensure the entire
                            // record is visible.
                            if (command == DataPresenterCommands.CellFirstOverall ||
                                command == DataPresenterCommands.CellLastOverall )
                                panel.EnsureRecordIsVisible(targetRecord);

                            // Every variant brings the selected cell itself into view once the
                            // record is placed.
                            BringCellIntoView(targetCell);

                            // Reported as performed only when a strategy made the selection.
                            affectsCommands = true;
                        }
                    }

                    // Focus follows only when focus is already inside the control.
                    if (null != targetCell && this.IsKeyboardFocusWithin)
                        targetCell.FocusIfActive();
                }

                #endregion // Navigate To Cell Within Target DataRecord
            }
            #endregion // Navigation (Cells First/Last See By/Displayed)

            #region Navigation (Cell Page Up/Down)

            else if (command == DataPresenterCommands.CellPageAbove ||
                     command == DataPresenterCommands.CellPageBelow ||
                     command == DataPresenterCommands.CellPageLeft ||
                     command == DataPresenterCommands.CellPageRight)
            {
                // Cell paging keeps the active cell's field and moves to a record a page away.
                Cell currentCell = this.ActiveCell;

                // The current record must be made visible first, since positions are read from its
                // presenters.
                if (null != currentCell && null != panel && panel.EnsureRecordIsVisible(currentCell.Record))
                {
                    // Call UpdateLayout before the EnsureCellIsVisible call below.
                    //
                    this.UpdateLayout();

                    // The cell must also be visible so its rectangle can be compared with cells in
                    // the target record.
                    if (panel.EnsureCellIsVisible(currentCell))
                    {
                        // Right and Below page forward; horizontal decides both the scroll
                        // direction and which axis is compared below.
                        bool pageNextCommand = command == DataPresenterCommands.CellPageRight || command == DataPresenterCommands.CellPageBelow;
                        bool horizontal = command == DataPresenterCommands.CellPageRight || command == DataPresenterCommands.CellPageLeft;

                        this.UpdateLayout();

                        List<RecordPresenter> inViewList = new List<RecordPresenter>();
                        // Collects the presenters of the DataRecords now in view along the paging
                        // axis, in display order.
                        this.GetRecordPresentersInViewHelper(this, this.CurrentPanel, inViewList, true, horizontal, false == horizontal, true, typeof(DataRecord), true, true );

                        // Stays -1 when the current record's presenter is not among them, and then
                        // nothing more happens.
                        int index = -1;
                        for (int i = 0; i < inViewList.Count; i++)
                        {
                            DataRecordPresenter drp = inViewList[i] as DataRecordPresenter;

                            if (null != drp && drp.Record == currentCell.Record)
                            {
                                index = i;
                                break;
                            }
                        }

                        if (index >= 0)
                        {
                            CellValuePresenter cvp = currentCell.AssociatedCellValuePresenter;
                            Rect cvpRect;

                            // The current cell's bounds in this control's coordinates; Rect.Empty
                            // when it has no presenter.
                            if (null != cvp)
                                cvpRect = new Rect(cvp.TranslatePoint(new Point(0d, 0), this), new Size(cvp.ActualWidth, cvp.ActualHeight));
                            else
                                cvpRect = Rect.Empty;

                            // if the record presenter at the target level is the first one 
                            // and we're scrolling backwards or the record presenter is the
                            // last one and we're scolling forwards, do a scroll command
                            // in the direction of the target page.
                            // 
                            bool scrolled = false;
                            // Only used when scrolled becomes true below, where it is always
                            // overwritten.
                            PanelNavigationScrollType pageCommandType = PanelNavigationScrollType.PageAbove;

                            // Scrolls only from an edge record: for example, with five presenters
                            // in view, paging forward from index 4 scrolls, while from index 2 it
                            // just moves to index 4.
                            if (pageNextCommand)
                            {
                                if (index >= inViewList.Count - 1)
                                {
                                    scrolled = true;

                                    if (horizontal)
                                        pageCommandType = PanelNavigationScrollType.PageRight;
                                    else
                                        pageCommandType = PanelNavigationScrollType.PageBelow;
                                }
                            }
                            else if (index < 1)
                            {
                                scrolled = true;

                                if (horizontal)
                                    pageCommandType = PanelNavigationScrollType.PageLeft;
                                else
                                    pageCommandType = PanelNavigationScrollType.PageAbove;
                            }

                            RecordPresenter targetRecordPresenter = null;
                            // Snapshot used to tell whether a scroll pass moved the view at all.
                            List<RecordPresenter> prevList = new List<RecordPresenter>(inViewList);
                            int scrollCount = 0;

                            // At most two scroll passes are made, since one pass may not move the
                            // view far enough.
                            while (scrolled && scrollCount < 2)
                            {
                                targetRecordPresenter = null;
                                panel.Scroll(pageCommandType);
                                scrollCount++;

                                // scroll may take 2 passes because of alternate 
                                // record heights, etc. so we track what's changed
                                // so the visible first/last record presenter being
                                // visible does not mean that we were already where 
                                // we needed to be
                                // 
                                this.UpdateLayout();
                                List<RecordPresenter> currentList = new List<RecordPresenter>();
                                this.GetRecordPresentersInViewHelper(
                                    this, this.CurrentPanel, currentList, true, horizontal, false == horizontal, true, typeof(DataRecord), true, false);

                                // The view counts as unchanged when the sizes match and the first
                                // presenters are the same.
                                if (prevList.Count == currentList.Count)
                                {
                                    // if the record presenters in the current list are the
                                    // same as in the prev list, the scroll position didn't
                                    // change so we can stop here.
                                    //
                                    bool isDifferent = false;
                                    if ( currentList.Count > 0 )
                                        isDifferent = currentList[ 0 ] != prevList[ 0 ];

                                    if (!isDifferent)
                                    {
                                        // With a non-empty unchanged view the scroll hit its
                                        // limit, so the loop stops.
                                        if (prevList.Count != 0)
                                            break;

                                        // When nothing was in view before or after, the active
                                        // cell is cleared and currentCell re-read, so the cell
                                        // match below is skipped if no active cell remains.
                                        this.ClearActiveCell();

                                        currentCell = this.ActiveCell;
                                        break;
                                    }
                                }

                                // The view moved: paging forward takes the last presenter, paging
                                // backward takes the one at the old index clamped to the new
                                // count, so from index 0 it takes the first.
                                if ( currentList.Count > 0 && currentList[ 0 ] != inViewList[ 0 ])
                                {
                                    if (pageNextCommand)
                                        targetRecordPresenter = currentList[currentList.Count - 1];
                                    else
                                        targetRecordPresenter = currentList[Math.Min(index, currentList.Count - 1)];

                                    // If that presenter still shows the current record the page
                                    // was not enough, and the loop scrolls again.
                                    if (targetRecordPresenter.Record != currentCell.Record)
                                        break;
                                }

                                // The next pass compares against this pass's view.
                                prevList = new List<RecordPresenter>(currentList);
                            }

                            // Without a usable scroll the move stays within the page: the last
                            // presenter for forward paging, the first for backward.
                            if (null == targetRecordPresenter)
                            {
                                if (pageNextCommand)
                                    targetRecordPresenter = inViewList[inViewList.Count - 1];
                                else
                                    targetRecordPresenter = inViewList[0];
                            }

                            if (null != targetRecordPresenter)
                            {
                                Cell activeCell = null;
                                DataRecordPresenter drp = targetRecordPresenter as DataRecordPresenter;

                                // A target in the same field layout simply uses the same field's
                                // cell.
                                if (null != drp && null != currentCell)
                                {
                                    if (drp.FieldLayout == currentCell.Field.Owner)
                                    {
                                        activeCell = drp.DataRecord.Cells[currentCell.Field];
                                    }
                                    else
                                    {
                                        // In a different layout a cell is matched by position
                                        // along the paging axis.
                                        CellValuePresenter[] cvps = drp.GetChildCellValuePresenters();

                                        if (null != cvps && cvps.Length > 0)
                                        {
                                            bool before = true;
                                            bool beforePrev = true;

                                            for (int i = 0; i < cvps.Length; i++)
                                            {
                                                cvp = cvps[i];

                                                Rect rectTest = new Rect(cvp.TranslatePoint(new Point(0d, 0), this), new Size(cvp.ActualWidth, cvp.ActualHeight));

                                                // For horizontal paging the vertical extent is
                                                // copied from the current cell so only horizontal
                                                // overlap decides; for vertical paging the reverse.
                                                if (horizontal)
                                                {
                                                    rectTest.Y = cvpRect.Y;
                                                    rectTest.Height = cvpRect.Height;
                                                }
                                                else
                                                {
                                                    rectTest.X = cvpRect.X;
                                                    rectTest.Width = cvpRect.Width;
                                                }

                                                // if one of the child cell value presenters for
                                                // this record presenter intersects with the rect
                                                // of the current cell, then use that one
                                                //
                                                if (rectTest.IntersectsWith(cvpRect))
                                                {
                                                    activeCell = cvp.Cell;
                                                    break;
                                                }

                                                // otherwise, keep track of whether the cvp we've
                                                // tested is before or after the current cell and
                                                // if we change from before/after to the other,
                                                // use that cell
                                                //
                                                if (horizontal)
                                                    before = cvpRect.Left < rectTest.Left;
                                                else
                                                    before = cvpRect.Top < rectTest.Top;

                                                // Taking the cell where before first changes: for
                                                // example, current at X 150 with cells at 0, 100 and
                                                // 200 gives false, false, true, so the cell at 200
                                                // is chosen.
                                                if (i > 0 && before != beforePrev)
                                                {
                                                    activeCell = cvp.Cell;
                                                    break;
                                                }

                                                beforePrev = before;
                                            }

                                            // if we reached the end of the loop without a match,
                                            // use the first cell or the last one
                                            // 
                                            if (null == activeCell)
                                            {
                                                // No overlap or change means every cell lies on one
                                                // side: true takes the first cell, false the last.
                                                if (beforePrev)
                                                    activeCell = cvps[0].Cell;
                                                else
                                                    activeCell = cvps[cvps.Length - 1].Cell;
                                            }
                                        }
                                    }
                                }

                                ISelectableItem finalSelection;

                                // When no cell was found the record itself is selected, and Shift
                                // and Ctrl are dropped so the record replaces the selection.
                                if (null != activeCell)
                                    finalSelection = activeCell;
                                else
                                {
                                    finalSelection = targetRecordPresenter.Record;
                                    augment = toggle = false;
                                }

                                // Reported as performed even when there is nothing to select.
                                if (null == finalSelection)
                                {
                                    affectsCommands = true;
                                }
                                else
                                {
                                    SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(finalSelection);

                                    if (null != strategy)
                                    {
                                        strategy.SelectItemViaKeyboard(finalSelection, augment, toggle, false);
                                    }

                                    // The target record is activated if selecting did not already
                                    // make it active.
                                    if (false == targetRecordPresenter.Record.IsActive)
                                        this.ActiveRecord = targetRecordPresenter.Record;

                                    // The selected cell, or else the record, is scrolled into
                                    // view, with a final layout pass so later commands see the new
                                    // positions.
                                    if (null != activeCell)
                                    {
                                        panel.EnsureCellIsVisible(activeCell);
                                    }
                                    else if (null != targetRecordPresenter.Record)
                                        panel.EnsureRecordIsVisible(targetRecordPresenter.Record);

                                    this.UpdateLayout();

                                    affectsCommands = true;
                                }
                            }
                        }
                    }
                }
            }
            #endregion // Navigation (Cell Page Up/Down)

            #region else if (command == DataPresenterCommands.ToggleActiveCellSelectionState)

            else if (command == DataPresenterCommands.ToggleActiveCellSelectionState)
            {
                // Requires an active cell that allows selection.
                Cell activeCell = this.ActiveCell;

                if ( null != activeCell && ((ISelectableItem)activeCell).IsSelectable)
                {
                    SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(activeCell);
                    // The strategy must support single or multiple selection; with neither,
                    // toggling does nothing.
                    if ( null != strategy && ( strategy.IsMultiSelect || strategy.IsSingleSelect ) )
                    {
                        bool oldState = activeCell.IsSelected;

                        // The last argument here is true, unlike the navigation calls which pass
                        // false.
                        strategy.SelectItemViaKeyboard( activeCell, augment, toggle, true );

                        // True only if the cell's selected state actually changed.
                        affectsCommands = oldState != activeCell.IsSelected;
                    }
                }
            }

            #endregion // else if (command == DataPresenterCommands.ToggleActiveCellSelectionState)

            #region ToggleActiveRecordSelectionState

            else if (command == DataPresenterCommands.ToggleActiveRecordSelectionState)
            {
                // Requires an active record that allows selection.
                Record activeRecord = this.ActiveRecord;

                if ( null != activeRecord && ((ISelectableItem)activeRecord).IsSelectable)
                {
                    SelectionStrategyBase strategy = ((ISelectionHost)this).GetSelectionStrategyForItem(activeRecord);
                    if ( null != strategy && ( strategy.IsMultiSelect || strategy.IsSingleSelect ) )
                    {
                        bool oldState = activeRecord.IsSelected;
                        bool canToggle = true;

                        // Deactivate the active cell first. If it could not be deactivated
                        // the selection state is left as it is.
                        //
                        if(null != this.ActiveCell)
                        {
                            this.ActiveCell = null;

                            canToggle = null == this.ActiveCell;
                        }

                        if (canToggle)
                        {
                            // As with cells, the last argument is true for a toggle.
                            strategy.SelectItemViaKeyboard( activeRecord, augment, toggle, true );

                            // True only if the record's selected state actually changed.
                            affectsCommands = oldState != activeRecord.IsSelected;
                        }
                    }
                }
            }

            #endregion // ToggleActiveRecordSelectionState

            #region Clear/Toggle Filter UI

            else if (command == DataPresenterCommands.ClearActiveCellFilters ||
                     command == DataPresenterCommands.ToggleFilterOperatorDropDown)     
            {
                // The filter cell is resolved in order: the parameter as a FilterCell, then a
                // Field on the active filter record, then a FilterCellValuePresenter, and finally
                // the active cell.
                FilterCell cell = param as FilterCell;

                // if not known, try to find the source
                if (null == cell)
                {
                    Field field = param as Field;

                    if (null != field)
                    {
                        FilterRecord filterRow = this.ActiveRecord as FilterRecord;

                        // A Field only resolves when the active record is a filter record of the
                        // same field layout.
                        if (null != filterRow && field.Owner == filterRow.FieldLayout)
                            cell = filterRow.Cells[field];
                    }
                    else
                    {
                        FilterCellValuePresenter presenter = param as FilterCellValuePresenter;

                        if (null != presenter)
                            cell = presenter.Cell as FilterCell;
                    }
                }

                if (null == cell)
                    cell = this.ActiveCell as FilterCell;

                // Proceeds if the cell is already editing or if EndEditMode(true, false) returns
                // true; otherwise nothing happens.
                if (null != cell && (cell.IsInEditMode || this.EndEditMode(true, false)))
                {
                    if (command == DataPresenterCommands.ClearActiveCellFilters)
                    {
                        // ClearActiveFilters is passed true.
                        cell.ClearActiveFilters(true);
                        affectsCommands = true;
                    }
                    else
                    {
                        // The cell is brought into view and laid out so its presenter exists
                        // before the drop down is toggled.
                        this.BringCellIntoView(cell);

                        this.UpdateLayout();

                        FilterCellValuePresenter presenter = cell.AssociatedCellValuePresenter as FilterCellValuePresenter;

                        // The operator drop down is toggled only when the field shows its filter
                        // operator.
                        if (null != presenter && null != presenter.Field && Visibility.Visible == presenter.Field.FilterOperatorVisibilityResolved)
                        {
                            presenter.IsOperatorDropDownOpen = !presenter.IsOperatorDropDownOpen;
                            affectsCommands = true;
                        }
                    }
                }
            }
            else if (command == DataPresenterCommands.ClearActiveRecordCellFilters)
            {
                // The filter record comes from the parameter, then from a RecordPresenter
                // parameter, then from the active record.
                FilterRecord filterRow = param as FilterRecord;

                if (null == filterRow)
                {
                    RecordPresenter presenter = param as RecordPresenter;

                    if( null != presenter)
                        filterRow = presenter.Record as FilterRecord;
                }

                if (null == filterRow)
                    filterRow = this.ActiveRecord as FilterRecord;

                if (null != filterRow)
                {
                    // Every cell filter on the resolved record is cleared.
                    filterRow.ClearActiveFilters(true);
                    affectsCommands = true;
                }
            }

            #endregion // Clear/Toggle Filter UI

            #region Hide/Fix Fields/Records
            else if (command == DataPresenterCommands.FixFieldFar ||
                     command == DataPresenterCommands.FixFieldNear ||
                     command == DataPresenterCommands.UnfixField)
            {
                // Fixing fields needs a Field parameter; any other parameter leaves the result
                // false.
                Field field = param as Field;

                if (null != field)
                {
                    FixedFieldLocation location;

                    if (command == DataPresenterCommands.FixFieldNear)
                        location = FixedFieldLocation.FixedToNearEdge;
                    else if (command == DataPresenterCommands.FixFieldFar)
                        location = FixedFieldLocation.FixedToFarEdge;
                    else
                        location = FixedFieldLocation.Scrollable;

                    // Does nothing when the field is already at the location or the location is
                    // not allowed.
                    if (field.FixedLocation != location && field.IsFixedLocationAllowed(location))
                    {
                        FieldPositionChangeReason changeReason = location == FixedFieldLocation.Scrollable ?
                            FieldPositionChangeReason.Unfix : FieldPositionChangeReason.Fix;

                        Infragistics.Windows.DataPresenter.Events.FieldPositionChangingEventArgs e = 
                            new Infragistics.Windows.DataPresenter.Events.FieldPositionChangingEventArgs(field, changeReason);

                        // Handlers can cancel through the changing event before any state or undo
                        // history changes.
                        this.RaiseFieldPositionChanging(e);

                        if (false == e.Cancel)
                        {
                            if (this.IsUndoEnabled)
                            {
                                // The undo action is built before SetFixedLocation, so it records
                                // the layout info and fixed location from before the change.
                                FieldPositionAction action = new FieldPositionAction(new Field[] { field }, field.Owner.GetFieldLayoutInfo(true, true), 
                                    FieldPositionAction.GetUndoReason(changeReason), field.FixedLocation);

                                this.History.AddUndoActionInternal(action);
                            }

                            field.SetFixedLocation(location);

                            // The owning layout's generated styles are invalidated so the moved
                            // field is laid out again.
                            if (null != field.Owner)
                                field.Owner.InvalidateGeneratedStyles(false, false);

                            affectsCommands = true;
                            // The changed event is raised only after the new location and styles
                            // are in place.
                            this.RaiseFieldPositionChanged(new Infragistics.Windows.DataPresenter.Events.FieldPositionChangedEventArgs(field, changeReason));
                        }
                    }
                }
            }
            else if (command == DataPresenterCommands.FixRecordTop ||
                     command == DataPresenterCommands.FixRecordBottom ||
                     command == DataPresenterCommands.UnfixRecord)
            {
                // Fixing records needs a Record parameter; any other parameter leaves the result
                // false.
                Record record = param as Record;

                if (null != record)
                {
                    FixedRecordLocation location;

                    if (command == DataPresenterCommands.FixRecordTop)
                        location = FixedRecordLocation.FixedToTop;
                    else if (command == DataPresenterCommands.FixRecordBottom)
                        location = FixedRecordLocation.FixedToBottom;
                    else
                        location = FixedRecordLocation.Scrollable;

                    // As with fields, nothing happens when the record is already at the location
                    // or it is not allowed.
                    if (record.FixedLocation != location && record.IsFixedLocationAllowed(location))
                    {
                        Infragistics.Windows.DataPresenter.Events.RecordFixedLocationChangingEventArgs e =
                            new Infragistics.Windows.DataPresenter.Events.RecordFixedLocationChangingEventArgs(record, location);

                        this.RaiseRecordFixedLocationChanging(e);

                        if (false == e.Cancel)
                        {
                            if (this.IsUndoEnabled)
                            {
                                // Created before the assignment so the action holds the record's
                                // old fixed location.
                                RecordFixedStateAction action = new RecordFixedStateAction(new Record[] { record }, record.FixedLocation);
                                this.History.AddUndoActionInternal(action);
                            }

                            record.FixedLocation = location;
                            affectsCommands = true;
                            // Raised only after the record's location has been changed.
                            this.RaiseRecordFixedLocationChanged(new Infragistics.Windows.DataPresenter.Events.RecordFixedLocationChangedEventArgs(record));
                        }
                    }
                }
            }
            #endregion Hide/Fix Fields/Records

            #region Undo/Redo Clipboard Related

            else if (command == DataPresenterCommands.Undo ||
                     command == DataPresenterCommands.Redo)
            {
                // Without a history object undo and redo report false; otherwise PerformUndoRedo's
                // result is returned, with true meaning undo.
                affectsCommands = null != this._history &&
                    this._history.PerformUndoRedo(command == DataPresenterCommands.Undo);
            }
            else if (command == DataPresenterCommands.Cut ||
                     command == DataPresenterCommands.Copy ||
                     command == DataPresenterCommands.Paste ||
                     command == DataPresenterCommands.ClearCellContents)
            {
                // All four clipboard commands go through ClipboardOperationInfo, and its result
                // becomes the command result.
                affectsCommands = this.ClipboardOperationInfo.PerformOperation(command);
            }
            #endregion Undo/Redo Clipboard Related

            #region else if (command == DataPresenterCommands.ToggleRecordIsExpanded)

            else if (command == DataPresenterCommands.ToggleRecordIsExpanded)
            {
                // The record comes from the command info rather than always from the active
                // record.
                Record record = this.GetRecord(commandInfo);

                if (null != record)
                {
                    // Expands a collapsed record and collapses an expanded one.
                    affectsCommands = record.ExpandCollapse(false == record.IsExpanded, true, false);
                }
            }

            #endregion // else if (command == DataPresenterCommands.ToggleRecordIsExpanded)

            #region else if (command == DataPresenterCommands.AutoSizeField)

            else if (command == DataPresenterCommands.AutoSizeField)
            {
                // Autosizing needs a Field parameter and uses that field's resolved options and
                // scope.
                Field field = commandInfo.Parameter as Field;

                if (null != field)
                {
                    field.PerformAutoSize(field.AutoSizeOptionsResolved, field.AutoSizeScopeResolved, true);

                    affectsCommands = true;
                }
            }

            #endregion // else if (command == DataPresenterCommands.AutoSizeField)

            #region ShowFieldChooser

            else if ( DataPresenterCommands.ShowFieldChooser == command )
            {
                // The parameter may be null or another type, in which case null is passed; this
                // branch never sets affectsCommands, so no executed event follows.
                FieldLayout fieldLayout = param as FieldLayout;
                this.ShowFieldChooser( fieldLayout, true, true );
            }

            #endregion // ShowFieldChooser

            #region ToggleCardCollapsedState
            else if (command == DataPresenterCommands.ToggleCardCollapsedState)
            {
                Record record = this.GetRecord(commandInfo);

                if (null != record)
                {
                    // Toggles the collapsed state of the card holding the resolved record.
                    affectsCommands = record.ToggleContainingCardCollapsedState(true);
                }
            }
            #endregion //ToggleCardCollapsedState

            #region ToggleEmptyCardCellsCollapsedState
            else if (command == DataPresenterCommands.ToggleEmptyCardCellsCollapsedState)
            {
                Record record = this.GetRecord(commandInfo);

                if (null != record)
                {
                    // Toggles whether empty cells are collapsed in the card holding the resolved
                    // record.
                    affectsCommands = record.ToggleContainingCardEmptyCellsCollapsedState(true);
                }
            }
            #endregion //ToggleEmptyCardCellsCollapsedState

            #region CancelExport

            else if (command == DataPresenterCommands.CancelExport)
            {
                // The export helper's result decides whether the cancel counts as performed.
                affectsCommands = this.ExportHelper.CancelExport(this);
            }

            #endregion //CancelExport

            // The depth is restored before the executed event, so its handlers see the count as it
            // was before this call.
            _commandsBeingExecuted--;

            // do this here since we might be not raising events
            // even though a change was made and affectcommands ==
            // true (i.e. for the ribbon group)
            //
            if (raiseEvents)
            {
                // Only the outermost, event-raising call reports success; nested calls leave
                // reporting to it.
                if (affectsCommands)
                    this.RaiseExecutedCommand(new Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs(command, param));
            }

            // False means the command did nothing here, so a caller can let the key continue
            // routing.
            return affectsCommands;
        }
        #endregion // ExecuteCommandImpl
    }
}
