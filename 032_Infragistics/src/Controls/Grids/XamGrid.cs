using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Infragistics.Controls.Grids.Primitives;
using Infragistics.Controls.Menus;
using System.Windows.Threading;

namespace Infragistics.Controls.Grids
{
    public partial class XamGrid : System.Windows.Controls.Control, IProvideScrollInfo, IDisposable, System.ComponentModel.INotifyPropertyChanged, IProvidePropertyPersistenceSettings
    {
        #region Selection 

        #region SelectColumn
        /// <summary>
        /// Attempts to select the column according to the <see cref="SelectionSettings"/>.
        /// </summary>
        /// <param name="column">The column to select.</param>
        /// <param name="action">The action that triggered the selection.</param>
        /// <returns>True if selection ended up in column being unselected, false otherwise.</returns>
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "2", Justification = "Following efficient pattern for method that doesn't modify the overall grid's state")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#", Justification = "The type of the parameters is use too frequently to change by reference parameter to ref")]
		protected internal virtual bool SelectColumn(
            Column column,
            InvokeAction action)
        {
            var result = false;

            if (column != null && 
                !(column is Primitives.FillerColumn) &&
                (column).SupportsActivationAndSelection)
            {
                var columnSelection = this.SelectionSettings.ColumnSelection;

                var oldColumns = new SelectedColumnsCollection();
                oldColumns.InternalAddRangeSilently(this.SelectionSettings.SelectedColumns);

                bool shiftDown = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
                bool controlDown = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

                // A plain click without Ctrl or Shift starts a fresh selection, so selected cells
                // and rows are dropped even when only columns are selectable.
                if (!controlDown && !shiftDown)
                {
                    this.SelectionSettings.SelectedCells.Clear();
                    this.SelectionSettings.SelectedRows.Clear();
                }

                // Selection from code still works when ColumnSelection is None; it acts as Single,
                // so one column is always selected by a programmatic call.
                if (columnSelection == SelectionType.None &&
                    action == InvokeAction.Code)
                {
                    columnSelection = SelectionType.Single;
                }

                if (columnSelection != SelectionType.None)
                {
                    SelectedColumnsCollection toEditColumns = this.SelectionSettings.SelectedColumns;

                    if (columnSelection == SelectionType.Single)
                    {
                        // Single mode always leaves exactly one selected column: the list is
                        // emptied quietly and the new column is added without the shift flag.
                        toEditColumns.InternalResetItemsSilently();
                        toEditColumns.SelectItem(column, false);
                    }
                    else
                    {
                        if (shiftDown)
                        {
							// If there are more than 0 selected columns then even if
							// the pivot item is null we have to see if there are any
							// prior selected columns since the selected columns collection
							// can be programmatically populated
							if (toEditColumns.Count > 0)
							{
								// Without a pivot, the last column in the selected list becomes
								// the anchor of the range. This covers selections filled from code
								// that never set a pivot.
								Column pivotColumn = toEditColumns.PivotItem;
								if (pivotColumn == null)
									pivotColumn = toEditColumns[toEditColumns.Count - 1];

								// A shift range is only built within one column layout.
								// Shift-clicking a column in another layout drops the old
								// selection and selects just the clicked column.
								if (pivotColumn.ColumnLayout == column.ColumnLayout)
								{
									ColumnBaseCollection allColumns = pivotColumn.ColumnLayout.Columns;

									// Builds the selectable columns in the order they are shown:
									// fixed-left, then scrolling, then fixed-right. Child columns
									// follow each parent, and the range is cut from this list by
									// index.
									List<Column> columnsInDisplayOrder = new List<Column>();

									foreach (Column fcol in allColumns.FixedColumnsLeft)
									{
										if (fcol.Visibility == Visibility.Visible)
										{
											if (fcol.SupportsActivationAndSelection)
												columnsInDisplayOrder.Add(fcol);

											ReadOnlyKeyedColumnBaseCollection<Column> childColumns = fcol.AllColumns;

											if (childColumns.Count > 0)
												foreach (Column childCol in childColumns)
												{
													if (childCol.SupportsActivationAndSelection &&
														childCol.Visibility == Visibility.Visible)
														columnsInDisplayOrder.Add(childCol);
												}
										}
									}

									// VisibleColumns is assumed to be filtered already, so parents
									// get no Visibility test here. Their child columns are still
									// checked one by one.
									foreach (Column ucol in allColumns.VisibleColumns)
									{
										if (ucol != this.Columns.FillerColumn)
										{
											if (ucol.SupportsActivationAndSelection)
												columnsInDisplayOrder.Add(ucol);

											ReadOnlyKeyedColumnBaseCollection<Column> childColumns = ucol.AllColumns;

											if (childColumns.Count > 0)
												foreach (Column childCol in childColumns)
												{
													if (childCol.SupportsActivationAndSelection &&
														childCol.Visibility == Visibility.Visible)
														columnsInDisplayOrder.Add(childCol);
												}
										}
									}

									FixedColumnsCollection fixedColumnsRight = allColumns.FixedColumnsRight;

									// The right-fixed columns are walked from the last index down
									// to match their on-screen order; reversing the loop would
									// turn the range around on that side.
									for (int fixedIndex = fixedColumnsRight.Count - 1; fixedIndex >= 0; fixedIndex--)
									{
										Column fcol = fixedColumnsRight[fixedIndex];

										if (fcol.Visibility == Visibility.Visible)
										{
											if (fcol.SupportsActivationAndSelection)
												columnsInDisplayOrder.Add(fcol);

											ReadOnlyKeyedColumnBaseCollection<Column> childColumns = fcol.AllColumns;

											if (childColumns.Count > 0)
												foreach (Column childCol in childColumns)
												{
													if (childCol.SupportsActivationAndSelection &&
														childCol.Visibility == Visibility.Visible)
														columnsInDisplayOrder.Add(childCol);
												}
										}
									}

									// A pivot missing from the list, for example hidden or not
									// selectable, stops the range from being built, and only the
									// clicked column is added.
									int indexStart = columnsInDisplayOrder.IndexOf(pivotColumn);

									if (indexStart != -1)
									{
										// indexEnd can be -1 if the clicked column is not in the
										// list. The downward loop then runs to index 0, selecting
										// everything from the pivot back to the start.
										int indexEnd = columnsInDisplayOrder.IndexOf(column);

										// Remove the selected item if it was a shift item.
										if (toEditColumns.PivotItem != null)
										{
											int subcount = toEditColumns.ShiftSelectedItems.Count;
											for (int i = subcount - 1; i >= 0; i--)
											{
												int idx = toEditColumns.IndexOf(toEditColumns.ShiftSelectedItems[i]);
												toEditColumns.InternalRemoveItemSilently(idx);
											}
										}

										// Both directions include both ends. For example, pivot at
										// 2 and click at 5 selects 2,3,4,5, and pivot at 5 and
										// click at 2 selects 5,4,3,2.
										if (indexStart < indexEnd)
										{
											for (int i = indexStart; i <= indexEnd; i++)
											{
												Column selCol = columnsInDisplayOrder[i];

												if (selCol != null)
													toEditColumns.SelectItem(selCol, true);
											}
										}
										else
										{
											for (int i = indexStart; i >= Math.Max(indexEnd, 0); i--)
											{
												Column selCol = columnsInDisplayOrder[i];

												if (selCol != null)
													toEditColumns.SelectItem(selCol, true);
											}
										}
									}
									else
									{
										toEditColumns.SelectItem(column, true);
									}
								}
								else
								{
									toEditColumns.InternalResetItemsSilently();
									toEditColumns.SelectItem(column, false);
								}
							}
							else
							{
                                // With nothing selected yet, shift acts as a plain add flagged as
                                // a shift item.
                                toEditColumns.SelectItem(column, true);
                            }
                        }
                        else
                        {
                            if (controlDown)
                            {
                                // Unselect or select the column.
                                if (action == InvokeAction.Click)
                                {
                                    if (toEditColumns.Contains(column))
                                    {
                                        int index = toEditColumns.IndexOf(column);
                                        toEditColumns.InternalRemoveItemSilently(index);

                                        // Only this branch returns true, which tells the caller
                                        // the column was unselected and not selected.
                                        result = true;
                                    }
                                    else
                                    {
                                        toEditColumns.SelectItem(column, false);
                                    }
                                }
                            }
                            else
                            {
                                toEditColumns.InternalResetItemsSilently();
                                toEditColumns.SelectItem(column, false);
                            }
                        }
                    }

                    OnSelectedColumnsCollectionChanged(oldColumns, this.SelectionSettings.SelectedColumns);

                    this.InvalidateScrollPanel(false);
                }
            }

            return result;
        }
        #endregion //SelectColumn

        #region UnselectColumn
        /// <summary>
        /// Removes the specified column from the selected columns.
        /// </summary>
        /// <param name="column">The column to unselect.</param>
        protected internal virtual void UnselectColumn(Column column)
        {
            // The Contains check means a column that is not selected is ignored rather than passed
            // to Remove.
            if( this.SelectionSettings.SelectedColumns.Contains(column) )
                this.SelectionSettings.SelectedColumns.Remove(column);
        }

        #endregion //UnselectColumn

        #endregion

        #region Edit Mode

		#region EditModeInternal

		/// <summary>
		/// Method to enter edit mode on a cell or row.
		/// </summary>
		/// <param name="row">The row to enter edit on. If <b>null</b> only the Cell will be put into edit mode</param>
		/// <param name="cell">The cell to enter edit on. If <b>null</b> the first cell that can be edited in the row will be put into edit mode</param>
		/// <returns>True if a cell or row was successfully put into edit mode.</returns>
		protected virtual bool EnterEditModeInternal(Row row, Cell cell)
		{
			// Check IsEditable so we don't end up in edit mode without edit cells
			if (row == null)
			{
				// Single-cell edit. The cell must be editable and not already editing, and the
				// data source must support editing, before any edit events are raised.
				if (cell != null && cell.IsEditable && !cell.IsEditing)
				{
					row = cell.Row as Row;

					if (row != null && row.RowType == RowType.DataRow)
					{
						RowsManager rm = row.Manager as RowsManager;

						if (rm != null && false == rm.DataManager.SupportsEditing)
						{
							return false;
						}
					}

					// Any current edit must close first, committing it. If it cannot close, for
					// example a cancelled exit or a failed binding, the new cell does not enter
					// edit mode.
					if (ExitEditModeInternal(false) && OnCellEnteringEditMode(cell) == false)
					{
						// Begins the edit on the data manager first; IEditableObject.BeginEdit is
						// used only when that fails or no manager exists.
						bool beginSourceEditSuccessful = false;
						if (cell.Row.RowType == RowType.DataRow)
						{
							RowsManager manager = cell.Row.Manager as RowsManager;
							if (manager != null)
								beginSourceEditSuccessful = manager.DataManager.EditItem(cell.Row.Data);
						}
						if (!beginSourceEditSuccessful)
						{
							//if (source collection not editable or editing not supported for any reason)
							IEditableObject editableObjectData = cell.Row.Data as IEditableObject;
							if (editableObjectData != null)
								editableObjectData.BeginEdit();
						}

						// The cell is made active before its control is checked. A disabled
						// control returns false here after BeginEdit has already run and the
						// values were cleared.
						this.ActiveCell = cell;

						EditCellValues.Clear();
						this._originalCellValues.Clear();

						// We can't enter the cell edit mode if the cell control is not enabled.
						if (cell.Control != null && cell.Control.IsEnabled == false)
							return false;

						object value = cell.Value;
						// The edit and original dictionaries hold the same start value per column
						// key. Exit compares against it and restores it on cancel.
						EditCellValues.Add(cell.Column.Key, value);
						this._originalCellValues.Add(cell.Column.Key, value);

						// The row control can be null if the panel has not attempted to render it yet.
						if (cell.Row.Control == null &&
							this.Panel != null)
							this.Panel.RenderRow(cell.Row);

						if (cell.Row.Control == null)
							return false;

						if (cell.Control == null)
							cell.Row.Control.RenderCell(cell);

						cell.EnterEditMode(true);

						// Notify that the cell entered edit mode.
						this.OnCellEnteredEditMode(cell, cell.Control.Content as FrameworkElement);

						// Hooks the root-visual mouse handler after the current input has finished
						// processing, so the click that started editing is not caught by it.
						this.Dispatcher.BeginInvoke((Action)AttachCellMouseDownToRootVis);

						this.InvalidateScrollPanel(false);

						// Conditional formatting stays paused while editing; every successful exit
						// path sets this back to false.
						this.SuspendConditionalFormatUpdates = true;

						return true;
					}
				}
			}
			else
			{
				RowsManager rm = row != null && row.RowType == RowType.DataRow ? row.Manager as RowsManager : null;

				if (rm != null && false == rm.DataManager.SupportsEditing)
				{
					return false;
				}

				// Already editing this row: only the focused edit cell moves, with no new events
				// or BeginEdit.
				if (CurrentEditRow == row)
				{
					if (cell != null && cell.IsEditable && CurrentEditCell != cell)
					{
						this.CurrentEditCell = cell;
					}

					return true;
				}

				if (cell != null && cell.IsEditable == false)
				{
					return false;
				}

				// If no cell has been specified, get the first editable cell.
				if (null == cell && row.Cells.Count > 0)
				{
					foreach (CellBase currCell in row.VisibleCells)
					{
						if (currCell.Column.Visibility != Visibility.Collapsed)
						{
							var cellToEdit = currCell as Cell;
							if (cellToEdit != null && cellToEdit.IsEditable)
							{
								cell = cellToEdit;
								break;
							}
						}
					}
				}

				if (null != cell)
				{
					if (ExitEditModeInternal(false))
					{
						if (OnRowEnteringEditMode(row) == false)
						{
							bool beginSourceEditSuccessful = false;
							if (row.RowType == RowType.DataRow)
							{
								RowsManager manager = row.Manager as RowsManager;
								if (manager != null)
									beginSourceEditSuccessful = manager.DataManager.EditItem(row.Data);
							}
							if (!beginSourceEditSuccessful)
							{
								//if (source collection not editable or editing not supported for any reason)
								IEditableObject editableObjectData = row.Data as IEditableObject;
								if (editableObjectData != null)
									editableObjectData.BeginEdit();
							}

							EditCellValues.Clear();
							this._originalCellValues.Clear();

							// The target cell is scrolled into view before the loop so its row and
							// cell controls can be rendered.
							ScrollCellIntoView(cell);

							// Clear this list so if someone calls ScrollCellIntoView in one of the events, we won't start adding cells to it twice.
							CellsThatCancelledEditMode.Clear();

							// Try entering edit mode on every cell. This loop will prevent double firing of the events.
							foreach (CellBase cellInRow in row.VisibleCells)
							{
								if (cellInRow.Column.Visibility != Visibility.Collapsed)
								{
									Cell cellToEdit = cellInRow as Cell;

									// The short-circuit order matters:
									// EnterCellToEditModeInternalRow runs for every cell other
									// than the target. Only editable cells that still fail are
									// recorded as cancelled.
									if (cellToEdit != null && cellToEdit != cell && !EnterCellToEditModeInternalRow(cellToEdit, false) && cellToEdit.IsEditable)
										CellsThatCancelledEditMode.Add(cellToEdit);
								}
							}

							// We have to try entering edit mode on our proper cell last.
							EnterCellToEditModeInternalRow(cell, true);

							// If no cell successfully entered edit mode, the row can't be in edit mode either.
							if (EditCellValues.Count == 0)
								return false;

							this.CurrentEditRow = row;

							this.Dispatcher.BeginInvoke((Action)AttachRowMouseDownToRootVis);

							this.OnRowEnteredEditMode(row);

							this.InvalidateScrollPanel(false);

							this.SuspendConditionalFormatUpdates = true;
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Enters edit mode on the cell.
		/// </summary>
		/// <param name="cell">The cell to put into edit mode.</param>
		/// <param name="currentEditCell">True if the cell is the one that should hold the editing focus.</param>
		/// <returns>True if the cell entered edit mode.</returns>
		protected internal bool EnterCellToEditModeInternalRow(Cell cell, bool currentEditCell)
		{
			// Check IsEditable so we don't end up in edit mode without edit cells
			if (cell.IsEditable && !OnCellEnteringEditMode(cell))
			{
				// The row and cell are rendered on demand. The panel is reached through the column
				// layout's grid, and a null Panel would throw here.
				if (cell.Row.Control == null)
					cell.Row.ColumnLayout.Grid.Panel.RenderRow(cell.Row);

				if (cell.Control == null)
					cell.Row.Control.RenderCell(cell);

				// We can't enter the cell edit mode if the cell control is not enabled.
				if (cell.Control.IsEnabled == false)
					return false;

				object value = cell.Value;

				// Dictionary.Add throws on a duplicate key, so each column key may enter edit mode
				// only once per row edit. Both dictionaries are cleared before the row loop.
				this._originalCellValues.Add(cell.Column.Key, value);
				EditCellValues.Add(cell.Column.Key, value);

				cell.EnterEditMode(currentEditCell);

				// Notify that the cell entered edit mode.
				OnCellEnteredEditMode(cell, cell.Control.Content as FrameworkElement);

				return true;
			}

			return false;
		}
		#endregion //EditModeInternal

        #region ExitEditModeInternal

        /// <summary>
        /// Method to exit edit mode on a cell or row.
        /// </summary>
        /// <param name="cancel">True if edit mode was canceled.</param>
        /// <returns>True if the edit mode could be successfully exited</returns>
        /// <seealso cref="Infragistics.Controls.Grids.EditModeType" />
        /// <seealso cref="EnterEditModeInternal"/>
        protected internal bool ExitCellFromEditModeInternalRow(bool cancel)
        {
            return this.ExitCellFromEditModeInternalRow(cancel, ExitEditModeBehavior.Default);
        }

        internal bool ExitCellFromEditModeInternalRow(bool cancel, ExitEditModeBehavior exitEditModeBehavior)
        {
            // Leaves only the focused cell while the row stays in edit mode. Returns false when no
            // row is being edited, and true when the row has no focused cell.
            if (CurrentEditRow != null)
            {
                //if no editing taking place, we return
                if (CurrentEditCell == null)
                {
                    return true;
                }

                Cell cell = CurrentEditCell;

                FrameworkElement content = cell.Control.Content as FrameworkElement;

                //value in editor might be different from value in cell 
                //so we extract it and put it into dictionary
                //so it can be used for checking against data and raising prompts accordinly 
                EditCellValues[cell.Column.Key] = this.CurrentEditCell.Control.ContentProvider.ResolveValueFromEditor(this.CurrentEditCell);

                object newValue = EditCellValues[cell.Column.Key];

                // Store the old and new cell values in the args.
                ExitEditingCellEventArgs args =
                    new ExitEditingCellEventArgs
                    {
                        Cell = this.CurrentEditCell,
                        NewValue = newValue,
                        EditingCanceled = cancel,
                        Editor = content,
                    };

                // If we're doing a forceful exit edit mode then don't raise the exiting events,
                // we just need to push the edit changes.
                if (exitEditModeBehavior != ExitEditModeBehavior.Forceful)
                    this.OnCellExitingEditMode(args);

                // If someone wants to cancel the exiting, then return false, and 
                // stick with edit mode in that cell.
                if (!args.Cancel)
                {
                    if (cancel)
                    {
                        // Only attempt to reset the data value if the original value was saved
                        if (this._originalCellValues.ContainsKey(cell.Column.Key) && 
                            cell.ResetDataValue(this._originalCellValues[cell.Column.Key], exitEditModeBehavior == ExitEditModeBehavior.Default) == false)
                        {
                            this.CurrentEditCell = cell;
                            return false;
                        }
                    }
                    else
                    {
                        // A commit pushes the editor bindings to the source. If validation fails,
                        // the cell keeps edit mode.
                        if (false == ((CellControl)cell.Control).EvaluateEditingBindings())
                        {
                            return false;
                        }
                    }

                    // The value a handler may have changed in args.NewValue replaces the editor
                    // value.
                    EditCellValues[cell.Column.Key] = args.NewValue;

                    this.CurrentEditCell = null;

                    OnExitedEditMode(cell);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to exit edit mode on a cell or row.
        /// </summary>
        /// <param name="cancel">True if edit mode was canceled.</param>
        /// <returns>True if editmode was successfully exited.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity was retained for performance")]
		protected internal bool ExitEditModeInternal(bool cancel)
        {
            return this.ExitEditModeInternal(cancel, ExitEditModeBehavior.Default);
        }

        internal bool ExitEditModeInternal(bool cancel, ExitEditModeBehavior exitEditModeBehavior)
        {
            var currEditRow = this.CurrentEditRow;

            if (currEditRow != null)
            {
                bool forceRefreshRows = false;

                // Determine whether we need to refresh all the rows based on 
                // the group-by settings.
                // 
                if (this.GroupBySettings.GroupByOperation == GroupByOperation.MergeCells
                    && currEditRow.RowType == RowType.DataRow
                    && this.GroupBySettings.GroupByColumns[currEditRow.ColumnLayout].Count > 0)
                {
                    forceRefreshRows = true;
                }

                // Store this so it can be used below even though it gets reset before we use it.
                var currEditCell = CurrentEditCell;

                if (this.ExitCellFromEditModeInternalRow(cancel, exitEditModeBehavior))
                {
                    // Pull the current editor values of the other edited cells in the row.
                    var editValues = new Dictionary<string, object>(EditCellValues);
                    foreach (KeyValuePair<string, object> pair in editValues)
                    {
                        Column editColumn = currEditRow.Columns.AllColumns[pair.Key] as Column;
                        if (editColumn != null)
                        {
                            Cell otherCell = currEditRow.Cells[editColumn] as Cell;
                            if (otherCell != null && otherCell != currEditCell && otherCell.Control.ContentProvider.CanResolveValueFromEditor)
                                EditCellValues[otherCell.Column.Key] = otherCell.Control.ContentProvider.ResolveValueFromEditor(otherCell);
                        }
                    }

                    // The row-exiting event gets both the original and the new values; returning
                    // true cancels the exit, except for a forceful exit.
                    if (exitEditModeBehavior == ExitEditModeBehavior.Forceful ||
                        !this.OnRowExitingEditMode(currEditRow, this._originalCellValues, EditCellValues, cancel))
                    {
                        // Exit edit mode on the other cells in that row.
                        Row row = currEditRow;
                        foreach (CellBase cellInRow in row.VisibleCells)
                        {
                            if (cellInRow.Column.Visibility != Visibility.Collapsed)
                            {
                                Cell cellToEdit = cellInRow as Cell;

                                if (null == cellToEdit || !cellToEdit.IsEditable || null == cellToEdit.Control)
                                    continue;

                                //since we already called the code for the CurrentEditCell, we don't want to do it all over again
                                if (cellToEdit == currEditCell)
                                    continue;

                                // Each remaining cell is reset or validated. The first failure
                                // makes that cell current and stops the exit, leaving the cells
                                // already handled as they are.
                                if (cancel)
                                {
                                    //Only attempt to reset the data value if the original value was saved
                                    if (this._originalCellValues.ContainsKey(cellToEdit.Column.Key) &&
                                        cellToEdit.ResetDataValue(this._originalCellValues[cellToEdit.Column.Key], exitEditModeBehavior == ExitEditModeBehavior.Default) == false)
                                    {
                                        CurrentEditCell = cellToEdit;
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (false == ((CellControl)cellToEdit.Control).EvaluateEditingBindings())
                                    {
                                        CurrentEditCell = cellToEdit;
                                        return false;
                                    }
                                }
                            }
                        }

                        if (cancel)
                            this.NeedConditionalFormatUpdate = false;

                        // Reset these before the cells exit edit mode so the activation logic works correctly.
                        this.CurrentEditRow = null;
                        this.CurrentEditCell = null;

                        ColumnLayout layout = row.ColumnLayout;

                        foreach (ColumnBase columnBase in layout.Columns.AllColumns)
                        {
                            Column col = columnBase as Column;
                            if (col == null)
                                continue;

                            CellBase cellBase = row.Cells[col];
                            Cell cell = cellBase as Cell;

                            // Only exit edit mode on cells that were edited.
                            if (cell != null && cell.IsEditable && _originalCellValues.ContainsKey(cell.Column.Key))
                            {
                                object value = null;

                                if (cancel)
                                {
                                    value = _originalCellValues[cell.Column.Key];
                                }
                                else
                                {
                                    object cachedValue = _originalCellValues[cell.Column.Key];
                                    object resolvedValue = cell.ResolveValueFromCell();

                                    // This is a reference comparison, so a boxed value equal to
                                    // the cached one may still count as changed. The
                                    // editor-resolved value is used only when the provider
                                    // supports it; otherwise the stored edit value is used.
                                    if (cachedValue != resolvedValue &&
                                        cell.Control.ContentProvider.CanResolveValueFromEditor)
                                    {
                                        value = resolvedValue;
                                    }
                                    else
                                    {
                                        value = EditCellValues[cell.Column.Key];
                                    }
                                }

                                cell.ExitEditMode(value, cancel, false);
                            }
                        }

                        // Detach mouse events.
                        this.DetachRowMouseDownToRootVis();

                        #region Update Row

                        // A dirty add-new row is committed by creating and adding a new item from
                        // its data, then resetting the add-new rows for the next entry.
                        if (row.RowType == RowType.AddNewRow && false == cancel && ((AddNewRow)row).IsRowDirty)
                        {
                            RowsManager manager = (RowsManager)row.Manager;
                            manager.AddItem(manager.CreateItem(row.Data));

                            manager.ResetAddNewRows(true);
                        }

                        if (row.RowType == RowType.DataRow)
                        {
                            bool endSourceEditSuccessful = false;

                            var manager = row.Manager as RowsManager;
                            if (manager != null)
                            {
                                // The data manager commit or cancel is tried first, with
                                // IEditableObject used when it fails, matching how BeginEdit was
                                // chosen on entry.
                                if (cancel)
                                {
                                    endSourceEditSuccessful = manager.DataManager.CancelEdit();
                                }
                                else
                                {
                                    endSourceEditSuccessful = manager.DataManager.CommitEdit();
                                }
                            }

                            if (!endSourceEditSuccessful)
                            {
                                //if (source collection not editable or editing not supported for any reason)
                                IEditableObject editableObjectData = row.Data as IEditableObject;
                                if (editableObjectData != null)
                                {
                                    if (cancel)
                                    {
                                        editableObjectData.CancelEdit();
                                    }
                                    else
                                    {
                                        editableObjectData.EndEdit();
                                    }
                                }
                            }
                        }

                        #endregion // Update Row

                        this.OnRowExitedEditMode(row);

                        // Both dictionaries are emptied so the next edit starts with no stale
                        // keys; Add would throw on a repeated key.
                        EditCellValues.Clear();
                        this._originalCellValues.Clear();

                        this.SuspendConditionalFormatUpdates = false;

                        if (forceRefreshRows)
                        {
                            this.InvalidateData();
                        }

                        return true;
                    }

                    // Keep the edit cell set if the edit mode cannot be exited now.
                    CurrentEditCell = currEditCell;

                    this.NeedConditionalFormatUpdate = false;
                }

                return false;
            }

            // We will only call the cell's ExitEditMode method if we are in edit mode.
            if (CurrentEditCell != null && CurrentEditCell.Control != null)
            {
                // Determine whether we need to refresh all the rows based on 
                // the group-by settings.
                // 
                bool forceRefreshRows = false;
                if (this.GroupBySettings.GroupByOperation == GroupByOperation.MergeCells
                    && CurrentEditCell.Row != null
                    && CurrentEditCell.Row.RowType == RowType.DataRow
                    && CurrentEditCell.Column.IsGroupBy)
                {
                    forceRefreshRows = true;
                }

                // Store the cell here because CurrentEditCell is reset before we are done with it.
                Cell currentEditCell = this.CurrentEditCell;

                FrameworkElement content = currentEditCell.Control.Content as FrameworkElement;

                //value in editor might be different from value in cell 
                //so we extract it and put it into dictionary
                //so it can be used for checking against data and raising prompts accordinly 
                EditCellValues[currentEditCell.Column.Key] = currentEditCell.Control.ContentProvider.ResolveValueFromEditor(currentEditCell);

                object newValue = EditCellValues[currentEditCell.Column.Key];

                // If we're canceling the edits, then go ahead and reset the cell's data value.
                if (cancel)
                {
                    // Only attempt to reset the value if we originally cached the value.
                    if (this._originalCellValues.ContainsKey(currentEditCell.Column.Key) &&
                        currentEditCell.ResetDataValue(this._originalCellValues[currentEditCell.Column.Key], exitEditModeBehavior == ExitEditModeBehavior.Default) == false)
                    {
                        this.CurrentEditCell = currentEditCell;
                        return false;
                    }

                    // On cancel, the reported and applied value is the recorded original. This
                    // indexer throws if no original was stored for this key.
                    newValue = this._originalCellValues[currentEditCell.Column.Key];

                    NeedConditionalFormatUpdate = false;
                }

                object value = newValue;

                // If the cell doesn't have an editor that resolves a value from the editor,
                // then don't pass a value in the exiting event.
                if (false == currentEditCell.Control.ContentProvider.CanResolveValueFromEditor)
                    value = null;

                ExitEditingCellEventArgs exitingEventArgs =
                    new ExitEditingCellEventArgs
                    {
                        Cell = this.CurrentEditCell,
                        NewValue = value,
                        EditingCanceled = cancel,
                        Editor = content,
                    };

                // If we're doing a forceful exit edit mode then don't raise the exiting events,
                // we just need to push the edit changes.
                if (exitEditModeBehavior != ExitEditModeBehavior.Forceful)
                    this.OnCellExitingEditMode(exitingEventArgs);

                // Use the return values.
                value = exitingEventArgs.NewValue;

                if (!currentEditCell.Control.ContentProvider.CanResolveValueFromEditor && value == null)
                    value = newValue;

                // If someone wants to cancel the exiting, then return false, and 
                // stick with edit mode in that cell.
                if (!exitingEventArgs.Cancel)
                {
                    this.CurrentEditCell = null;

                    // If the cell refuses to leave edit mode, it stays current. The root mouse
                    // handler is removed and added again so exactly one handler stays attached,
                    // with handledEventsToo set to true.
                    if (false == currentEditCell.ExitEditMode(value, cancel, true))
                    {
                        FrameworkElement element = PlatformProxy.GetRootVisual(this) as FrameworkElement;

                        if (element != null)
                        {
                            element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown));
                            element.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown), true);
                        }

                        this.CurrentEditCell = currentEditCell;

                        // Scroll the cell into view if we can't actually exit edit mode.
                        this.ScrollCellIntoView(this.CurrentEditCell);

                        return false;
                    }

                    #region Update Row

                    bool endSourceEditSuccessful = false;

                    if (currentEditCell.Row.RowType == RowType.DataRow)
                    {
                        RowsManager manager = currentEditCell.Row.Manager as RowsManager;
                        if (manager != null)
                        {
                            if (cancel)
                            {
                                endSourceEditSuccessful = manager.DataManager.CancelEdit();
                            }
                            else
                            {
                                endSourceEditSuccessful = manager.DataManager.CommitEdit();
                            }
                        }
                    }

                    if (!endSourceEditSuccessful)
                    {
                        //if (source collection not editable or editing not supported for any reason)
                        IEditableObject editableObjectData = currentEditCell.Row.Data as IEditableObject;
                        if (editableObjectData != null)
                        {
                            if (cancel)
                            {
                                editableObjectData.CancelEdit();
                            }
                            else
                            {
                                editableObjectData.EndEdit();
                            }
                        }
                    }

                    #endregion // Update Row

                    OnExitedEditMode(currentEditCell);

                    // Detach this now that we are out of edit mode.
                    this.DetachCellMouseDownToRootVis();

                    // When a filter-row edit is cancelled, filters for operands that need input
                    // are removed if the cell value is null or an empty string, and rebuilt from
                    // the value otherwise.
                    if (currentEditCell.Row.RowType == RowType.FilterRow)
                    {
                        if (cancel)
                        {
                            var filterRow = (Primitives.FilterRow)currentEditCell.Row;
                            var filterRowCell = currentEditCell as Primitives.FilterRowCell;

                            if (filterRowCell.FilteringOperandResolved.RequiresFilteringInput)
                            {
                                if (filterRowCell.FilterCellValueResolved == null)
                                {
                                    filterRow.RemoveFilters(filterRowCell);
                                }
                                else if (filterRowCell.FilterCellValueResolved is string && string.IsNullOrEmpty((string)filterRowCell.FilterCellValueResolved))
                                {
                                    filterRow.RemoveFilters(filterRowCell);
                                }
                                else
                                {
                                    // The third argument is always false here because this branch
                                    // runs only when cancel is true.
                                    filterRow.BuildFilters(filterRowCell, filterRowCell.FilterCellValueResolved, !cancel);
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.NeedConditionalFormatUpdate = false;

                    FrameworkElement element = PlatformProxy.GetRootVisual(this) as FrameworkElement;

                    if (element != null)
                    {
                        element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown));
                        element.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown), true);
                    }

                    // The exit was vetoed: the cell stays current, is scrolled into view, and the
                    // root mouse handler is re-attached the same way as above.
                    this.ScrollCellIntoView(this.CurrentEditCell);

                    return false;
                }

                if (forceRefreshRows)
                {
                    this.InvalidateData();
                }
            }

            // This point is also reached when nothing was being edited, so calling with no active
            // edit still returns true.
            InvalidateScrollPanel(false);

            this.SuspendConditionalFormatUpdates = false;

            return true;
        }
        #endregion //ExitEditModeInternal

		#endregion //Edit Mode

		#region IsDependancyObjectInsideGrid

		/// <summary>
		/// Used to determine if a dependancy object exists inside this grid.
		/// </summary>
		/// <param name="control">The object to look for.</param>
		/// <returns>True if the <see cref="DependencyObject"/> falls inside the <see cref="XamGrid"/>.</returns>
		protected internal bool IsDependancyObjectInsideGrid(DependencyObject control)
		{
			// Walks up the tree through PlatformProxy.GetParent until it reaches this grid or runs
			// out of parents. A null control returns false.
			for (DependencyObject currentControl = control;
					currentControl != null;
					currentControl = PlatformProxy.GetParent(currentControl))
			{
				if (currentControl == this)
				{
					return true;
				}
			}
			return false;
		}

		#endregion //IsDependancyObjectInsideGrid

        #region RegisterRenderAdorners

        /// <summary>
        /// Adds the renderers used by the grid to the specified list.
        /// </summary>
        /// <param name="adorners">The collection of renderers.</param>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Implemented based on GridView's prototype.")]
		protected virtual void RegisterRenderAdorners(List<XamGridRenderAdorner> adorners)
        {
            adorners.Add(new MergedCellsRenderAdorner(this));
        }
        #endregion //RegisterRenderAdorners

        #region ScrollCellIntoView

        /// <summary>
        /// Scrolls the specified cell into view.
        /// </summary>
        /// <param name="cell">The cell to scroll into view.</param>
        public void ScrollCellIntoView(CellBase cell)
        {
            ScrollCellIntoView(cell, CellAlignment.NotSet, null);
        }

        /// <summary>
        /// Scrolls the specified cell into view.
        /// </summary>
        /// <param name="cell">The <see cref="CellBase"/> to scroll into view</param>
        /// <param name="alignment">Indicates how to align the <paramref name="cell"/></param>
        /// <param name="callback">Method to call after scrolling completes on the specified row</param>
        private void ScrollCellIntoView(CellBase cell, CellAlignment alignment, EmptyDelegate callback)
        {
            if (this.Panel != null && cell != null)
            {
                this.Panel.ScrollCellIntoView(cell, alignment, callback);
            }
        }
        #endregion //ScrollCellIntoView

        #region EnterEditMode

        /// <summary>
        /// Enters edit mode on the <see cref="ActiveCell"/> if any.
        /// </summary>
        /// <returns>True if the active cell was successfully put into edit-mode.</returns>
        public virtual bool EnterEditMode()
        {
            return this.EnterEditMode(this.ActiveCell);
        }

        /// <summary>
        /// Enters edit mod on the specified cell.
        /// </summary>
        /// <param name="cell">The <see cref="CellBase"/> to set into edit mode.</param>
        /// <returns>True if <paramref name="cell"/> was successfully put into edit-mode.</returns>
        /// <seealso cref="CellBase.IsEditableResolved"/>
        public virtual bool EnterEditMode(CellBase cell)
        {
            // Guards against re-entry from events raised while entering edit mode. A nested call
            // reports success so the caller does not move editing to another cell.
            if (this._currentlyEnteringEditMode)
				return true;	// return true so we don't end up in another cell's edit mode

            this._currentlyEnteringEditMode = true;

			bool enteredEditMode = this.EnterEditModeInternal(null, cell as Cell);

            // The flag is not reset inside a finally block, so an exception from
            // EnterEditModeInternal leaves it set and later calls return true at once.
            this._currentlyEnteringEditMode = false;

            return enteredEditMode;
        }

        /// <summary>
        /// Enters edit mod on the specified row.
        /// </summary>
        /// <param name="row">The <see cref="Row"/> to set into edit mode.</param>
        /// <returns>True if <paramref name="row"/> was successfully put into edit-mode.</returns>
        public virtual bool EnterEditMode(Row row)
        {
            return this.EnterEditModeInternal(row, null);
        }

        /// <summary>
        /// Enters edit mod on the specified row and Cell.
        /// </summary>
        /// <param name="row">The <see cref="Row"/> to set into edit mode.</param>
        /// <param name="cell">The <see cref="CellBase"/> in the specified row to set into edit-mode.</param>
        /// <returns>True if <paramref name="row"/> was successfully put into edit-mode.</returns>
        /// <seealso cref="CellBase.IsEditableResolved"/>
        public virtual bool EnterEditMode(Row row, CellBase cell)
        {
            // The cell must be visible in the given row; otherwise nothing is entered. A null row
            // throws here.
            return row.VisibleCells.Contains(cell) && this.EnterEditModeInternal(row, cell as Cell);
        }
        #endregion //EnterEditMode

        #region ExitEditMode

        /// <summary>
        /// Exits the edit mode of the grid.
        /// </summary>
        /// <param name="cancel">If <b>True</b> indicates that the original row values should be restored.</param>
        /// <returns><b>True</b> if the operation succeeded.</returns>
        public virtual bool ExitEditMode(bool cancel)
        {
            return this.ExitEditModeInternal(cancel);
        }
        #endregion //ExitEditMode

        #region InvalidateData

        /// <summary>
        /// Invalidates the data of the grid.
        /// </summary>
        public void InvalidateData()
        {
            // The layout data is invalidated first, then the panel rows are reset so they rebuild
            // from the new data.
            this.RowsManager.ColumnLayout.InvalidateData();

            this.ResetPanelRows();
        }
        #endregion //InvalidateData

        #region ShowColumnChooser
        /// <summary>
        /// Shows column chooser dialog for the root column layout.
        /// </summary>
        public void ShowColumnChooser()
        {
            this.ShowColumnChooser(this.RowsManager.ColumnLayout);
        }

        /// <summary>
        /// Shows column chooser dialog for the root column layout.
        /// </summary>
        /// <param name="initialLocation">The initial location of the column chooser dialog</param>
        public void ShowColumnChooser(Point initialLocation)
        {
            this.ShowColumnChooser(this.RowsManager.ColumnLayout, initialLocation);
        }

        /// <summary>
        /// Shows column chooser for the specified column layout.
        /// </summary>
        /// <param name="layout">The <see cref="ColumnLayout"/> for which to show the column chooser.</param>
        public void ShowColumnChooser(ColumnLayout layout)
        {
            this.ShowColumnChooserInternal(layout, this.ColumnChooserSettings.InitialLocation);
        }

        /// <summary>
        /// Shows column chooser for the specified column layout.
        /// </summary>
        /// <param name="layout">The <see cref="ColumnLayout"/> for which to show the column chooser.</param>
        /// <param name="initialLocation">The initial location of the column chooser.</param>
        public void ShowColumnChooser(ColumnLayout layout, Point initialLocation)
        {
            this.ShowColumnChooserInternal(layout, initialLocation);
        }

        /// <summary>
        /// Show column chooser for the specified column.
        /// </summary>
        /// <param name="column">The <see cref="Column"/> for which to show the column chooser.</param>
        public void ShowColumnChooser(Column column)
        {
            this.ShowColumnChooserInternal(column, this.ColumnChooserSettings.InitialLocation);
        }

        /// <summary>
        /// Show column chooser for the specified column.
        /// </summary>
        /// <param name="column">The <see cref="Column"/> for which to show the column chooser.</param>
        /// <param name="initialLocation">The initial location of the column chooser.</param>
        public void ShowColumnChooser(Column column, Point initialLocation)
        {
            this.ShowColumnChooserInternal(column, initialLocation);
        }

        private void ShowColumnChooserInternal(ColumnBase col, Point? initialLocation)
        {
            // Exit on if XamGrid is not loaded, we don't want to hook anything until this control is loaded
            if (null == col || !this._isLoaded)
                return;

            if (this.Panel != null)
            {
                // The dialog is added to the panel once. Measuring with infinite size applies its
                // template right away, so the properties set below reach a templated control.
                if (!this.Panel.Children.Contains(this.ColumnChooserDialog))
                {
                    this.Panel.Children.Add(this.ColumnChooserDialog);

                    // Measure the dialog so its template gets applied immediately.
                    this.ColumnChooserDialog.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }
            }

            // Set values on column chooser and open it
            var columnLayout = col as ColumnLayout;
            if (columnLayout != null)
            {
                this.ColumnChooserDialog.ColumnLayout = columnLayout;
                this.ColumnChooserDialog.Column = null;
            }
            else
            {
                var column = col as Column;

                // A column without child columns cannot open the chooser; the method returns after
                // the dialog may already have been added to the panel.
                if (column != null && column.ResolveChildColumns() != null)
                {
                    this.ColumnChooserDialog.ColumnLayout = column.ColumnLayout;
                    this.ColumnChooserDialog.Column = column;
                }
                else
                    return;
            }

            this.ColumnChooserDialog.InitialLocation = initialLocation;

            // Close and reopen the dialog so it is repositioned even if it is already open.
            this.ColumnChooserDialog.IsOpen = false;
            this.ColumnChooserDialog.IsOpen = true;
        }

        /// <summary>
        /// Hide column chooser dialog.
        /// </summary>
        public void HideColumnChooser()
        {
            // _panel is checked directly, but removal goes through Panel.
            if (this._panel != null)
            {
                this.Panel.Children.Remove(this.ColumnChooserDialog);
            }

            this.ColumnChooserDialog.IsOpen = false;
            this.ColumnChooserDialog.ColumnLayout = null;
            this.ColumnChooserDialog.Column = null;
        }
        #endregion //ShowColumnChooser

        #region PageUpCallback

        private void PageUpCallback()
        {
            // Assumes at least one visible row; an empty VisibleRows throws. The indices map the
            // viewport onto InternalRows.
            int firstChildRowIndex = this.InternalRows.IndexOf(this.Panel.VisibleRows[0]);
            int lastChildRowIndex = this.InternalRows.IndexOf(this.Panel.VisibleRows[this.Panel.VisibleRows.Count - 1]);

            PageUpActivateCellInRowRange(firstChildRowIndex, lastChildRowIndex);
        }

        private bool PageUpActivateCellInRowRange(int indexOfFirst, int indexOfLast)
        {
            return ActivateCellInRowRange(indexOfFirst, indexOfLast, false);
        }

        private bool PageDownActivateCellInRowRange(int indexOfFirst, int indexOfLast)
        {
            return ActivateCellInRowRange(indexOfFirst, indexOfLast, true);
        }

        // Page up searches the range from its first row and aligns the target cell to the top;
        // page down searches from its last row and aligns it to the bottom.
        private bool ActivateCellInRowRange(int indexOfFirst, int indexOfLast, bool fromLast)
        {
            Row rowToActivie = null;
            bool fSameColumn = false;
			bool currentActiveCellIsInBellowCurrentViewport = false;

            // finds the row to activate
            int i = fromLast ? indexOfLast : indexOfFirst;
            CellBase activeCell = this.ActiveCell;
			RowBase row = null;

            if (activeCell != null) 
                row = activeCell.Row;
            
            // With an active cell, the first row met with the same column layout and row type
            // is taken. With no active cell, the first row met is taken even if it is not a Row, so it
            // can be null and the search continues.
            while (rowToActivie == null && i >= indexOfFirst && i <= indexOfLast)
            {
                Row currRow = this.InternalRows[i] as Row;

                // try to get a row of the same type as the active cell's row
                if ( activeCell != null )
                {
					if (currRow != null && row != null && currRow.ColumnLayout != null && currRow.ColumnLayout == row.ColumnLayout && currRow.RowType == row.RowType)
                    {
                        rowToActivie = currRow;
                        fSameColumn = true;
                        break;
                    }
                }
                else
                {
                    rowToActivie = currRow;
                }

                i += fromLast ? -1 : 1;
            }

            // An active row in the same layout as the row the search starts from means the move stays
            // within this layout, so no alignment is forced; otherwise the target cell is aligned to
            // that edge (top for page up, bottom for page down).
            if (row != null)
            {
                RowBase firstRow = this.InternalRows[fromLast ? indexOfLast : indexOfFirst];

                if (firstRow != null && row.ColumnLayout == firstRow.ColumnLayout)
                    currentActiveCellIsInBellowCurrentViewport = true;
            }

            if ( rowToActivie != null )
            {
                System.Collections.ObjectModel.Collection<CellBase> rowToActivateCells = 
                    rowToActivie.VisibleCells;

                CellBase cellToActivate = null;

                // try to find a corresponding cell in the same column as the cell
                // that had previously been activated
                if (fSameColumn )
                {
                    // The active cell's column is reused in the target row. Returns false when
                    // that is the cell already active, so callers can try another range.
                    cellToActivate = rowToActivie.Cells[activeCell.Column];

                    if (cellToActivate != activeCell) 
                    {
                        SetActiveCell(cellToActivate, currentActiveCellIsInBellowCurrentViewport ? CellAlignment.NotSet : (fromLast ? CellAlignment.Bottom : CellAlignment.Top), InvokeAction.Keyboard);
                        return true;
                    }
                }
                // otherwise activate the first cell in that row
                else if (rowToActivateCells.Count > 0)
                {
                    cellToActivate = rowToActivateCells[0];

                    if (cellToActivate != activeCell)
                    {
                        SetActiveCell(cellToActivate, fromLast ? CellAlignment.Bottom : CellAlignment.Top, InvokeAction.Keyboard);
                        return true;
                    }
                }
            }

            return false;
        }

        private void PageDownCallback()
        {
            // Like PageUp, this throws when no rows are visible.
            int lastChildRowIndex = this.InternalRows.IndexOf(this.Panel.VisibleRows[this.Panel.VisibleRows.Count - 1]);
            int firstChildRowIndex = this.InternalRows.IndexOf(this.Panel.VisibleRows[0]);

            PageDownActivateCellInRowRange(firstChildRowIndex, lastChildRowIndex);
        }
        #endregion //PageUpCallback
    }
}
