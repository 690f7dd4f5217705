/*
 * Keeps the presenter's selection, layout and resizing state in step with its records, template
 * and view. SetSelectedDataItemsInternal turns the selected records or cells into the
 * SelectedDataItems and SelectedDataItem values, and uses VerifyPendingSelectedDataItems to skip
 * the work when a pending request already matches. UpdateSelectedItems applies a new selection
 * holder to cells, records and fields, and raises automation selection events only when a listener
 * exists. VerifyContentSiteGrid rebuilds the template's content grid, hosts the record list, and
 * then calls VerifyGroupByAreaLocation to place the group-by area. The IResizeHost and
 * IAutoResizeHost members decide whether an element may be resized, and they compute auto-sized
 * extents through the panel's grid-bag layout manager. WireDataSourceRootList and
 * UnwireDataSourceRootList move a single reusable weak-event listener between data source root
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Reporting;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class

	/// <summary>
	/// This class is the base class for multiple data presentation controls.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, Infragistics.Controls.ISupportScrollHelper, IEmbeddedVisualPaginatorFactory
	{
		#region Private Methods

		#region SetSelectedDataItemsInternal

		/// <summary>
		/// Updates SelectedDataItems and SelectedDataItem from the current selection. The
		/// _isSettingSelectedDataItems flag stays set while SetCurrentValue raises property
		/// changes, and the finally block clears it. The finally block also runs after the return
		/// inside the switch and for scopes the switch does not handle, so SelectedDataItem is
		/// refreshed in every case except the early return below.
		/// </summary>
		private void SetSelectedDataItemsInternal()
		{
			// A true result means a pending SelectedDataItems request already describes the
			// selected records. Neither property is touched and the previous-record tracking is
			// left alone. This return happens before the try block, so the finally block does not
			// run.
			if (this.VerifyPendingSelectedDataItems())
				return;

			this._isSettingSelectedDataItems = true;

			try
			{
				SelectedDataItemsScope selectedDataItemsScope = this.SelectedDataItemsScope;

				switch (selectedDataItemsScope)
				{
					// Only these two scopes build a list. Any other scope goes straight to the
					// finally block.
					case SelectedDataItemsScope.RecordsOnly:
					case SelectedDataItemsScope.RecordsOrCells:
					{
						object[] selectedDataItems = this.SelectedDataItems;
						int dataItemsCount = selectedDataItems != null ? selectedDataItems.Length : 0;
						// resultItems stays null when nothing usable is selected, so a change is
						// then written as null rather than as an empty array.
						List<object> resultItems = null;

						bool itemsChanged = false;

						if (this._selectedItems != null)
						{
							if (this._selectedItems.HasRecords)
							{
								SelectedRecordCollection selectedRecords = this._selectedItems.Records;
								int selectedRecordCount = selectedRecords.Count;
								// A count mismatch marks a change straight away. Otherwise each
								// data item is compared by reference with the entry at the same
								// index, so a reordering also counts as a change. For example,
								// current [A,B] with selected records A,C is flagged at index 1.
								itemsChanged = dataItemsCount != selectedRecordCount;
								resultItems = new List<object>(selectedRecordCount);

								for (int i = 0; i < selectedRecordCount; i++)
								{
									DataRecord record = selectedRecords[i] as DataRecord;
									if (record != null)
									{
										object dataItem = record.DataItem;
										resultItems.Add(dataItem);

										if (itemsChanged == false)
											itemsChanged = dataItem != selectedDataItems[i];
									}
									else
									{
										// A selected record that is not a DataRecord adds no data
										// item, so the resulting list cannot match the records and
										// is marked as changed.
										itemsChanged = true;
									}
								}
							}
							else if (SelectedDataItemsScope.RecordsOrCells == selectedDataItemsScope && this._selectedItems.HasCells)
							{
								// Cell selection counts only in RecordsOrCells scope. Each
								// distinct record that owns a selected cell adds its data item
								// once, in order of first appearance.
								resultItems = new List<object>();

								SelectedCellCollection selectedCells = this._selectedItems.Cells;
								int selectedCellCount = selectedCells.Count;

								HashSet<DataRecord> selectedRecordHashSet = new HashSet<DataRecord>();

								DataRecord mruRecord = null;

								for (int i = 0; i < selectedCellCount; i++)
								{
									Cell cell = selectedCells[i];

									DataRecord record = cell.Record;

									// Don't bother adding the same record over and over again for each cell in a row.
									if (record == mruRecord)
										continue;

									mruRecord = record;

									// Only add the record once.
									if (selectedRecordHashSet.Contains(record))
										continue;

									selectedRecordHashSet.Add(record);

									object dataItem = record.DataItem;

									resultItems.Add(dataItem);

									// Checking Count > dataItemsCount first keeps the index inside
									// the existing array, and it short-circuits when that array is
									// null. For example, with existing [A] and cells in records A,
									// A, B: A matches index 0, the second A is skipped, and then
									// Count 2 > 1 flags a change.
									if (itemsChanged == false)
										itemsChanged = resultItems.Count > dataItemsCount ||
											dataItem != selectedDataItems[ resultItems.Count - 1 ];
								}
							}
						}

						// Catches results that are shorter than the current array. With no
						// selection at all, any non-empty current value counts as a change. For
						// example, current [A,B] with only A now selected gives no mismatch in the
						// loop, but 1 != 2 flags the change.
						if (itemsChanged == false)
							itemsChanged = resultItems != null ? resultItems.Count != dataItemsCount : dataItemsCount > 0;

						if( itemsChanged )
						{
							var resultItemsArray = resultItems != null ? resultItems.ToArray() : null;
							// SetCurrentValue changes the effective value without replacing a
							// binding or local value on the property.
							this.SetCurrentValue( SelectedDataItemsProperty, resultItemsArray );
						}

						return;
					}		
				}
			}
			finally
			{
				// Keep track the previous selected record
				DataRecord selectedRecord = null;
				// The previous selected record is held through a weak reference, so tracking it
				// does not keep a removed record alive.
				DataRecord previousSelectedRecord = CoreUtilities.GetWeakReferenceTargetSafe( this._previousSelectedRecord ) as DataRecord;

				bool previousSelectedRecordNoLongerValid = false;

				// There might still be selected records within the collection from a previous selection action
				if (this._selectedItems != null)
				{
					if (this._selectedItems.HasRecords)
					{
						// While the tracked record is still selected, SelectedDataItem is left
						// unchanged, so growing a selection keeps the first record as the single
						// selected item. Otherwise the first DataRecord in the selection takes its
						// place.
						previousSelectedRecordNoLongerValid = previousSelectedRecord != null &&
							previousSelectedRecord.IsSelected;

						if (previousSelectedRecordNoLongerValid == false)
						{
							SelectedRecordCollection records = this._selectedItems.Records;

							for (int i = 0, count = records.Count; i < count; i++)
							{
								selectedRecord = records[i] as DataRecord;
								if (selectedRecord != null)
									break;
							}
						}
					}
					else if (this._selectedItems.HasCells)
					{
						// For a cell selection, the tracked record stays as long as it still has
						// selected cells. Otherwise the record of the first selected cell is used.
						if (previousSelectedRecord != null)
							previousSelectedRecordNoLongerValid = previousSelectedRecord.HasSelectedCells;

						if (previousSelectedRecordNoLongerValid == false)
						{
							SelectedCellCollection cells = this._selectedItems.Cells;

							selectedRecord = cells[0].Record;
						}
					}
				}

				// When no DataRecord could be found, the weak reference and SelectedDataItem are
				// both cleared.
				if (previousSelectedRecordNoLongerValid == false)
				{
					if (selectedRecord != null)
					{
						this._previousSelectedRecord = new WeakReference(selectedRecord);
						this.SetCurrentValue(SelectedDataItemProperty, selectedRecord.DataItem);
					}
					else
					{
						this._previousSelectedRecord = null;
						this.SetCurrentValue(SelectedDataItemProperty, null);
					}
				}

				this._isSettingSelectedDataItems = false;
			}
		}

		#endregion SetSelectedDataItemsInternal

		#region SetupAsyncAutoSize

		/// <summary>
		/// Schedules one deferred field auto-size pass on the dispatcher at Normal priority. It
		/// does nothing while a pass is running, when no field layouts are queued, or when an
		/// operation is already held in _pendingFieldAutoSize, so repeated calls collapse into a
		/// single pass. It also hooks OnLayoutUpdated.
		/// </summary>
		private void SetupAsyncAutoSize()
		{
			if (this._processingFieldAutoSize == true)
				return;

			if (this._fieldLayoutsAutoSizePending == null || this._fieldLayoutsAutoSizePending.Count == 0)
				return;

			if (this._pendingFieldAutoSize != null)
				return;

			this._pendingFieldAutoSize = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(this.OnPerformFieldAutoSize), null);

			WireLayoutUpdated(new GridUtilities.MethodDelegate(this.OnLayoutUpdated));
		}

		#endregion // SetupAsyncAutoSize

		#region ShouldResizeSiblingField

		/// <summary>
		/// Decides from grid positions whether a sibling field item should be resized together with
		/// the item being resized. A sibling qualifies when its far edge along the axis equals the
		/// target's far edge, or when it starts at or before the target and reaches past it. For
		/// example, on the X axis a target at column 2 with span 1 ends at 3. A sibling at column 1
		/// with span 2 also ends at 3 and is on line, while one with span 3 ends at 4 and is
		/// checked as spanning.
		/// </summary>
		private bool ShouldResizeSiblingField(FrameworkElement resizableItem, DataItemPresenter siblingFieldItem, bool resizeInXAxis, 
			ref Field.FieldGridPosition targetPosition, ref Field.FieldGridPosition siblingPosition)
		{
			bool onLine = false;
			bool onLineAndSpanning = false;

			if (resizeInXAxis)
			{
				if (siblingPosition.Column + siblingPosition.ColumnSpan == targetPosition.Column + targetPosition.ColumnSpan)
					onLine = true;
				else if (siblingPosition.Column <= targetPosition.Column &&
					siblingPosition.Column + siblingPosition.ColumnSpan > targetPosition.Column + targetPosition.ColumnSpan)
				{
					onLine = true;
					onLineAndSpanning = true;
				}
			}
			else
			{
				if (siblingPosition.Row + siblingPosition.RowSpan == targetPosition.Row + targetPosition.RowSpan)
					onLine = true;
				else if (siblingPosition.Row <= targetPosition.Row &&
					siblingPosition.Row + siblingPosition.RowSpan > targetPosition.Row + targetPosition.RowSpan)
				{
					onLine = true;
					onLineAndSpanning = true;
				}
			}

			if (onLine)
			{
				// For a spanning sibling the grid cells alone are not enough. Both corners of the
				// sibling are translated into the resizable item's coordinates, and the sibling
				// qualifies only if it covers the item from its origin to its far corner along the
				// axis.
				if (onLineAndSpanning)
				{
					Point zeroPointInResizableItem = new Point(0, 0);
					Point sizePointInResizableItem = new Point(resizableItem.ActualWidth, resizableItem.ActualHeight);

					Point zeroInSiblingOriginalCoords = siblingFieldItem.TranslatePoint(new Point(0, 0), resizableItem);

					Point sizeInSiblingOriginalCoords = siblingFieldItem.TranslatePoint(new Point(siblingFieldItem.ActualWidth, siblingFieldItem.ActualHeight), resizableItem);

					if (resizeInXAxis)
					{
						if (zeroInSiblingOriginalCoords.X > zeroPointInResizableItem.X ||
							sizeInSiblingOriginalCoords.X < sizePointInResizableItem.X)
						{
							return false;
						}
					}
					else
					{
						if (zeroInSiblingOriginalCoords.Y > zeroPointInResizableItem.Y ||
							sizeInSiblingOriginalCoords.Y < sizePointInResizableItem.Y)
						{
							return false;
						}
					}
				}

				return true;
			}

			return false;
		}

		#endregion // ShouldResizeSiblingField

		#region StartAsyncTreeFilterManager

		/// <summary>
		/// Starts the tree-view filter manager, which is created on first use and then reused. This
		/// happens only for an initialized tree-view presenter that is not an export control.
		/// Unless force is true, the default field layout must also have record filters.
		/// </summary>
		private void StartAsyncTreeFilterManager(bool force)
		{
			if (this.IsExportControl)
				return;

			if (this.IsTreeView && this.IsInitialized)
			{
				if (force || (this.DefaultFieldLayout != null && this.DefaultFieldLayout.HasRecordFilters))
				{
					if (this._treeFilterManager == null)
						this._treeFilterManager = new GridUtilities.TreeViewFilterManager(this);

					this._treeFilterManager.Start();
				}
			}
		}

		#endregion // StartAsyncTreeFilterManager

		#region UnwireDataSourceRootList

		/// <summary>
		/// Removes the listeners that WireDataSourceRootList added for each change-notification
		/// interface the list implements, then forgets the list. The listener object itself is kept
		/// for reuse.
		/// </summary>
		private void UnwireDataSourceRootList()
		{
			if (this._dataSourceRootList == null || this._dataSourceRootListChangeListener == null)
				return;

			if (this._dataSourceRootList is INotifyCollectionChanged)
				CollectionChangedEventManager.RemoveListener(this._dataSourceRootList as INotifyCollectionChanged, this._dataSourceRootListChangeListener);

			if (this._dataSourceRootList is IBindingList)
				BindingListChangedEventManager.RemoveListener(this._dataSourceRootList as IBindingList, this._dataSourceRootListChangeListener);

			this._dataSourceRootList = null;
		}

		#endregion // UnwireDataSourceRootList

		#region UpdateScrollBarVisibility

		/// <summary>
		/// Copies the current view's horizontal and vertical scroll bar visibility into the
		/// read-only properties through their keys. With no current view, the previous values stay.
		/// </summary>
		private void UpdateScrollBarVisibility()
		{
			ViewBase currentView = this.CurrentViewInternal;
			if (currentView == null)
				return;

			System.Windows.Controls.ScrollBarVisibility horizontalScrollBarVisibility = currentView.HorizontalScrollBarVisibility;
			System.Windows.Controls.ScrollBarVisibility verticalScrollBarVisibility = currentView.VerticalScrollBarVisibility;

			this.SetValue(HorizontalScrollBarVisibilityPropertyKey, KnownBoxes.FromValue(horizontalScrollBarVisibility));
			this.SetValue(VerticalScrollBarVisibilityPropertyKey, KnownBoxes.FromValue(verticalScrollBarVisibility));
		}

		#endregion //UpdateScrollBarVisibility

		#region UpdateSelectedItems

		/// <summary>
		/// Replaces the current selection with the contents of selected. Cells and records missing
		/// from the new selection are deselected one at a time, and every new item is then
		/// selected. Fields are all deselected only when the field set differs. The lists are
		/// swapped in at the end. A snapshot of the old selection is taken only when one of the
		/// four automation selection events has a listener, because it is used only to raise those
		/// events.
		/// </summary>
		private void UpdateSelectedItems( SelectedItemHolder selected )
		{
			SelectedItemHolder previouslySelected = null;
			if ( AutomationPeer.ListenerExists( AutomationEvents.SelectionPatternOnInvalidated ) ||
				AutomationPeer.ListenerExists( AutomationEvents.SelectionItemPatternOnElementAddedToSelection ) ||
				AutomationPeer.ListenerExists( AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection ) ||
				AutomationPeer.ListenerExists( AutomationEvents.SelectionItemPatternOnElementSelected ))
			{
				// Prefill this collection with selection items that have been selected. After updating
				// the selections, we will "un-fill" in the items that have not been deselected.
				previouslySelected = new SelectedItemHolder( this );
				if ( this.SelectedItems.HasCells )
					previouslySelected.Cells.InternalAddRange( this.SelectedItems.Cells );
				if ( this.SelectedItems.HasRecords )
					previouslySelected.Records.InternalAddRange( this.SelectedItems.Records );
				if ( this.SelectedItems.HasFields )
					previouslySelected.Fields.InternalAddRange( this.SelectedItems.Fields );
			}

			// Clear the SelectedCellCollection
			if (this.SelectedItems.HasCells)
			{
				SelectedCellCollection cells = this.SelectedItems.Cells;

				// Items that appear in both the old and new sets are skipped here and selected
				// again below, so they stay selected. Items only in the old set get
				// InternalSelect(false).
				for (int i = 0; i < cells.Count; ++i)
				{
					Cell cell = cells[i];

					if (!selected.HasCells || !selected.Cells.Contains(cell))
						cell.InternalSelect(false);
				}
			}

			// Now, select the Cells that should be selected
			if (selected.HasCells)
			{
				foreach (Cell cell in selected.Cells)
					cell.InternalSelect(true);
			}

			// Clear the SelectedRecordCollection
			if (this.SelectedItems.HasRecords)
			{
				SelectedRecordCollection records = this.SelectedItems.Records;

				for (int i = 0; i < records.Count; ++i)
				{
					Record record = this.SelectedItems.Records[i];
					if (!selected.HasRecords || !selected.Records.Contains(record))
						record.InternalSelect(false);
				}
			}

			// Now, select the Records that should be selected
			if (selected.HasRecords)
			{
				foreach (Record record in selected.Records)
					record.InternalSelect(true);
			}

			// Check for Field Selection changed after we have determined that the ItemTypes are not the same
			if (this.SelectedItems.HasFields && !this.SelectedItems.IsSelectionSameForItemType(typeof(Field), selected))
			{
				// Fields are not compared item by item like cells and records: every current field
				// is deselected, and the new set is selected below.
				for (int i = 0; i < this.SelectedItems.Fields.Count; i++)
				{
					Field Field = this.SelectedItems.Fields[i];
					Field.InternalSelect(false);
				}
			}

			// Now, select the Fields that should be selected
			if (selected.HasFields)
			{
				for (int i = 0; i < selected.Fields.Count; ++i)
				{
					Field field = selected.Fields[i];
					field.InternalSelect(true);
				}
			}

			// The holder's lists are installed only after all InternalSelect calls, so
			// SelectedItems still holds the previous lists while those calls run.
			this.SelectedItems.Records.InternalSetList( selected.Records );
			this.SelectedItems.Cells.InternalSetList( selected.Cells );
			this.SelectedItems.Fields.InternalSetList( selected.Fields );

			// No need to calculate the items if no one is listening.
			//
			if ( previouslySelected != null )
				ListAutomationPeerHelper.RaiseAutomationSelectionEvents( previouslySelected, this.SelectedItems );
		}

		#endregion //UpdateSelectedItems

		#region VerifyActiveRecordNotDeleted

		/// <summary>
		/// Clears the active cell and then the active record when the active record is a DataRecord
		/// marked as deleted. Both the backing field and the property are set to null.
		/// </summary>
		private void VerifyActiveRecordNotDeleted()
		{
			DataRecord dataRecord = _activeRecord as DataRecord;
			if (dataRecord != null && dataRecord.IsDeleted)
			{
				if (_activeCell != null)
				{
					this._activeCell = null;
					this.ActiveCell = null;
				}

				this._activeRecord = null;
				this.ActiveRecord = null;
			}
		}

		#endregion VerifyActiveRecordNotDeleted

		#region VerifyContentSiteGrid

		/// <summary>
		/// Rebuilds the PART_ContentSiteGrid template part. The export status control is removed
		/// first and added back at the end, and the old grid is dropped from the logical children.
		/// If the template has no such part the method stops early, leaving the status control
		/// removed. A part that is not a Grid throws NotSupportedException. A new inner data-area
		/// grid with an Auto row over a Star row hosts the current record list control.
		/// </summary>
		private void VerifyContentSiteGrid()
		{
			RemoveStatusControl(this.ExportHelper.InternalStatusControl);

			if (this._contentSiteGrid != null)
			{
				this._logicalChildren.Remove(this._contentSiteGrid);
			}

			DependencyObject contentSite = this.GetTemplateChild("PART_ContentSiteGrid");
			if (contentSite == null)
				return;

			Grid contentSiteGrid = contentSite as Grid;
			if (contentSiteGrid == null)
				throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_4", "Grid", "PART_ContentSiteGrid", "DataPresenterBase", contentSite.GetType().Name));

			Grid oldContentSiteGrid = this._contentSiteGrid;

			this._contentSiteGrid = contentSiteGrid;

			contentSiteGrid.RowDefinitions.Clear();

			// By default the group-by area goes in row 0 and the data area in row 1, and
			// GetGroupByAndDataAreaRows may change them. Example: groupByAreaRow 0 gives row 0
			// Auto and row 1 Star, while groupByAreaRow 1 gives row 0 Star and row 1 Auto.
			int groupByAreaRow = 0;
			int dataAreaRow = 1;
			this.GetGroupByAndDataAreaRows(ref groupByAreaRow, ref dataAreaRow);

			RowDefinition rowDefinition = new RowDefinition();

			if (groupByAreaRow == 0)
				rowDefinition.Height = GridLength.Auto;
			else
				rowDefinition.Height = new GridLength(1, GridUnitType.Star);

			contentSiteGrid.RowDefinitions.Add(rowDefinition);

			rowDefinition = new RowDefinition();

			if (groupByAreaRow == 1)
				rowDefinition.Height = GridLength.Auto;
			else
				rowDefinition.Height = new GridLength(1, GridUnitType.Star);

			contentSiteGrid.RowDefinitions.Add(rowDefinition);

			this._dataAreaGrid = new Grid();

			rowDefinition = new RowDefinition();
			rowDefinition.Height = GridLength.Auto;
			this._dataAreaGrid.RowDefinitions.Add(rowDefinition);

			rowDefinition = new RowDefinition();

			rowDefinition.Height = new GridLength(1, GridUnitType.Star);
			this._dataAreaGrid.RowDefinitions.Add(rowDefinition);

			Grid.SetRow(this._dataAreaGrid, dataAreaRow);
			contentSiteGrid.Children.Add(this._dataAreaGrid);

			if (this.CurrentRecordListControl != null)
			{
				this._dataAreaGrid.Children.Add(this.CurrentRecordListControl);
			}

			this._contentSiteDataAreaContent = this.CurrentRecordListControl;

			// The group-by area is removed from its parent only when that parent is the grid this
			// template replaced. It is never removed from the new grid or from an unrelated
			// parent.
			Grid oldParent = null;
			GroupByAreaBase groupByArea = this.GetGroupByAreaResolved(false);
			if (groupByArea != null)
				oldParent = groupByArea.Parent as Grid;

			// Remove the area from the old content site grid if the control
			// was reapplied a template
			//
			if (oldParent != null && oldParent != contentSiteGrid && oldParent == oldContentSiteGrid)
				oldParent.Children.Remove(groupByArea);

			// Add the GroupByArea to the proper location
			this.VerifyGroupByAreaLocation();

			AddStatusControl(this.ExportHelper.InternalStatusControl);

			// The record manager's data source is set up only when DataSource is set or _dataItems
			// has entries.
			if (this.DataSource != null || (null != this._dataItems && 0 < this._dataItems.Count))
				this.InitializeRecordManagerDataSource();
		}

		#endregion // VerifyContentSiteGrid

		#region VerifyGroupByAreaLocation

		/// <summary>
		/// Makes sure the content site grid holds only the resolved group-by area, in the row and
		/// with the row heights that match GroupByAreaLocation. Any other GroupByAreaBase found in
		/// the grid is removed and, if left without a parent, becomes a logical child of the
		/// presenter. The method does nothing without a content grid or a current view.
		/// </summary>
		private void VerifyGroupByAreaLocation()
		{
			ViewBase currentView = this.CurrentViewInternal;

			if (null != this._contentSiteGrid && null != currentView)
			{
				// We don't show the GroupByArea if it isn't supported (for example, it isn't for the cardview)
				// or if GroupByAreaLocation is set to None
				bool removeGroupByArea = !currentView.IsGroupBySupported || this.GroupByAreaLocation == GroupByAreaLocation.None;

				// If it needs to be removed, we don't need to get the GroupByArea
				GroupByAreaBase groupByArea = removeGroupByArea ? null : this.GetGroupByAreaResolved(this.IsInitialized);

				// We don't want this to be really expensive, so we remove them from the parent and put them
				// back if we need to
				UIElement[] children = new UIElement[this._contentSiteGrid.Children.Count];
				// The children are copied into an array because the loop below removes elements
				// from the live collection.
				this._contentSiteGrid.Children.CopyTo(children, 0);

				bool groupByAreaAppearsToExist = false;

				foreach (UIElement element in children)
				{
					GroupByAreaBase foundGroupByArea = element as GroupByAreaBase;
					if (foundGroupByArea != null)
					{
						// If the found GroupByArea is in the spot for the one we want, keep it
						if (foundGroupByArea == groupByArea && removeGroupByArea == false)
						{
							groupByAreaAppearsToExist = true;
						}
						else
						{
							// Remove any found GroupByArea, because there is already one there or we don't need any
							this._contentSiteGrid.Children.Remove(foundGroupByArea);
							// make sure the new parent is set to null so we can add it to the logical children and have it be put in the visual tree
							if (null == foundGroupByArea.Parent)
								this.InternalAddLogicalChild(foundGroupByArea);
						}
					}
				}

				// If we need a GroupByArea and there isn't one yet, add it in the correct spot
				if (removeGroupByArea == false)
				{
					// If no group-by area can be resolved, the rows and positions are left as they
					// are.
					if (groupByArea == null)
						return;
					int groupByAreaRow = 0;
					int dataAreaRow = 1;
					this.GetGroupByAndDataAreaRows(ref groupByAreaRow, ref dataAreaRow);

					// The area is added only when it is not already in the grid and has no visual
					// parent. An element can have only one logical parent, so the presenter's
					// logical link is removed before the grid adopts the area.
					if (!groupByAreaAppearsToExist && VisualTreeHelper.GetParent(groupByArea) == null)
					{
						if (groupByArea.Parent == this)
							this.InternalRemoveLogicalChild(groupByArea);

						this._contentSiteGrid.Children.Add(groupByArea);
					}

					// AboveDataArea makes row 0 Auto and row 1 Star. Every other location inverts
					// this.
					if (this.GroupByAreaLocation == GroupByAreaLocation.AboveDataArea)
					{
						this._contentSiteGrid.RowDefinitions[0].Height = GridLength.Auto;
						this._contentSiteGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
					}
					else
					{
						this._contentSiteGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
						this._contentSiteGrid.RowDefinitions[1].Height = GridLength.Auto;
					}

					// If the DataPresenter hasn't had its template changed, update the position of the GroupByArea
					// and the data area
					if (this._contentSiteGrid.Children.Contains(groupByArea) && groupByArea != null)
						Grid.SetRow(groupByArea, groupByAreaRow);

					if (this._dataAreaGrid != null)
					Grid.SetRow(this._dataAreaGrid, dataAreaRow);
				}
			}
		}

		#endregion //VerifyGroupByAreaLocation

		#region VerifyPendingSelectedDataItems

		/// <summary>
		/// Reports whether a pending SelectedDataItems value already matches the selection, and
		/// returns false when nothing is pending. With selected records, it returns true only when
		/// the pending array has the same length and each entry is, by reference, the DataItem of
		/// the record at the same index. Example: pending [A,B] with records A,B is true, and
		/// records B,A is false. An empty or non-array pending value returns false. Without
		/// selected records, it returns true only when the pending value holds no items.
		/// </summary>
		private bool VerifyPendingSelectedDataItems()
		{
			if (this._pendingSelectedDataItemsOperation == null)
				return false;

			object[] dataItems = this._pendingSelectedDataItemsOperation as object[];

			if (this._selectedItems != null && this._selectedItems.HasRecords)
			{
				if (dataItems == null || dataItems.Length == 0)
					return false;

				SelectedRecordCollection records = this._selectedItems.Records;
				int selectedRecordCount = records.Count;
				bool resultsSucceeded = selectedRecordCount == dataItems.Length;

				if (resultsSucceeded)
				{
					for (int i = 0; i < selectedRecordCount; i++)
					{
						DataRecord record = records[i] as DataRecord;
						if (record == null || dataItems[i] != record.DataItem)
						{
							resultsSucceeded = false;
							break;
						}
					}
				}

				return resultsSucceeded;
			}

			if (dataItems != null && dataItems.Length > 0)
				return false;

			return true;
		}

		#endregion // VerifyPendingSelectedDataItems

		#region VerifyPivots

		/// <summary>
		/// Drops stale pivots. A record is dropped when its field layout has not loaded its initial
		/// record or the record reports it is no longer valid. A cell is dropped by the same tests,
		/// or when its field's layout has a negative Index.
		/// </summary>
		private void VerifyPivots()
		{
			// If the pivot record or field are invalid, set them to null
			//
			if (null != this._pivotRecord)
			{
				if (!this._pivotRecord.FieldLayout.IsInitialRecordLoaded || !this._pivotRecord.IsStillValid)
					this._pivotRecord = null;
			}

			if (null != this._pivotCell)
			{
				if (!this._pivotCell.Field.Owner.IsInitialRecordLoaded || !this._pivotCell.Record.IsStillValid || this._pivotCell.Field.Owner.Index < 0)
					this._pivotCell = null;
			}	

			// We need to check the owner field layout of a field to see if it's been removed
			// from the display. In that case we need to set the pivot field to null.
			//
			if ( null != this._pivotField && this._pivotField.Owner.Index < 0 )
				this._pivotField = null;
		}

		#endregion // VerifyPivots

		#region WireDataSourceRootList

		/// <summary>
		/// Subscribes the shared listener, created on first use, to the root list through the weak
		/// event managers for INotifyCollectionChanged, IBindingList, or both. Passing the current
		/// list again returns at once, so no second subscription is added. A different list, or
		/// null, first unwires the old one.
		/// </summary>
		private void WireDataSourceRootList(IEnumerable rootList)
		{
			if (this._dataSourceRootList == rootList)
				return;

			this.UnwireDataSourceRootList();

			this._dataSourceRootList = rootList;

			if (this._dataSourceRootListChangeListener == null)
				this._dataSourceRootListChangeListener = new DataSourceRootListChangeListener(this);

			if (this._dataSourceRootList is INotifyCollectionChanged)
				CollectionChangedEventManager.AddListener(this._dataSourceRootList as INotifyCollectionChanged, this._dataSourceRootListChangeListener);

			if (this._dataSourceRootList is IBindingList)
				BindingListChangedEventManager.AddListener(this._dataSourceRootList as IBindingList, this._dataSourceRootListChangeListener);
		}

		#endregion // WireDataSourceRootList

		#endregion // Private Methods

		#region Interfaces

		#region IAutoResizeHost Members

		/// <summary>
		/// Auto-sizes the field behind the resizable element along the given axis. It returns false
		/// when there is no owned field, when auto-size options are None, when there is no
		/// VirtualizingDataRecordCellPanel ancestor, when there is no record manager, when there
		/// are no items to size, or when there are no preferred sizes. When the operation is
		/// vetoed, or the helper cannot leave edit mode or finish calculating, it returns true
		/// without sizing anything.
		/// </summary>
		bool IAutoResizeHost.PerformAutoSize(FrameworkElement resizableItem, bool resizeInXAxis)
		{
			IResizableElement resizableElement = resizableItem as IResizableElement;
			Field field = resizableElement != null ? resizableElement.ResizeContext as Field : null;
			FieldLayout fieldLayout = field != null ? field.Owner : null;

			if (field == null || fieldLayout == null)
				return false;

			// This is the test CanResize uses for record height sizing: X in a horizontal layout,
			// Y in a vertical one. Auto-size is refused for that direction and applies only to
			// field extents.
			if (resizeInXAxis ? fieldLayout.IsHorizontal : !fieldLayout.IsHorizontal)
				return false;

			FieldAutoSizeOptions options = field.AutoSizeOptionsResolved;

			if (options == FieldAutoSizeOptions.None)
				return false;

			VirtualizingDataRecordCellPanel dataRecordCellArea = Utilities.GetAncestorFromType(resizableItem, typeof(VirtualizingDataRecordCellPanel), true) as VirtualizingDataRecordCellPanel;
			
			if (dataRecordCellArea == null)
				return false;

			RecordManager recordManager = GridUtilities.GetFieldRecordManager(resizableItem, field, false);
			if (null == recordManager)
				return false;

			bool isLabel = resizableItem is LabelPresenter;

			IList<FieldLayoutItemBase> fieldLayoutItemsToSize = this.GetAllResizableFieldItems(dataRecordCellArea, field, isLabel, resizeInXAxis, true);

			if (fieldLayoutItemsToSize == null || fieldLayoutItemsToSize.Count == 0)
				return false;

			if (!this.VerifyOperationIsAllowed(UIOperation.FieldAutoSizing))
				return true;

			// Create a dictionary of resizable items to their options that should be used when
			// calculating their size.
			Dictionary<Field, AutoSizeFieldSettings> autoSizeSettingsList = new Dictionary<Field, AutoSizeFieldSettings>();
			bool useCellPresenters = field.Owner.UseCellPresenters;

			foreach (FieldLayoutItemBase item in fieldLayoutItemsToSize)
			{
				Field calcField = item.Field;
				FieldAutoSizeOptions calcOptions = calcField.AutoSizeOptionsResolved;

				// If we have cell presenters, then we need to limit the options to those that the 
				// presenters support since we don't provide the label sizes otherwise.
				if (useCellPresenters)
				{
					// With cell presenters, a label item keeps only the Label flag and a cell item
					// loses it.
					if (item.IsLabel)
						calcOptions &= FieldAutoSizeOptions.Label;
					else
						calcOptions &= ~FieldAutoSizeOptions.Label;
				}

				AutoSizeFieldSettings settings;

				// Items that share a field merge their options. The first item creates settings
				// with the field's resolved scope, and later items OR in their options. The entry
				// is written back after every merge.
				if (!autoSizeSettingsList.TryGetValue(calcField, out settings))
					settings = new AutoSizeFieldSettings(calcOptions, calcField.AutoSizeScopeResolved);
				else
					settings.Options |= calcOptions;

				autoSizeSettingsList[item.Field] = settings;
			}

			AutoSizeFieldHelper autoSizer = new AutoSizeFieldHelper(autoSizeSettingsList, field.Owner);

			int nestingDepth = AutoSizeFieldHelper.GetNestingDepth(recordManager);
			AutoSizeCalculationFlags calcFlags = AutoSizeCalculationFlags.RecalculateRecords | 
				 AutoSizeCalculationFlags.UseTemplateRecordAsFallback;

			if (!autoSizer.ExitEditModeIfNeeded())
				return true;

			// Calculate the preferred widths of the Fields and Groups in the Field Layout.
			if (!autoSizer.Calculate(this.Records, nestingDepth, calcFlags, null))
				return true;

			// Now that all widths are calculated, apply those widths to the Fields and Groups in the Field Layout.
			FieldGridBagLayoutManager layoutManager = dataRecordCellArea.GetResizeLayoutManager();

			Dictionary<ILayoutItem, Size> preferredSizes = autoSizer.GetPreferredSizes(layoutManager, fieldLayoutItemsToSize);

			if (preferredSizes.Count == 0)
				return false;

			Dictionary<ILayoutItem, bool> growItems, shrinkItems;
			Dictionary<ILayoutItem, Size> desiredSizes;

			// Fits the preferred sizes into the panel's layout area, honoring the layout's
			// auto-fit width and height, and reports which items grow and which shrink.
			// ResizeItems then applies the desired sizes as preferred sizes, receiving the grow
			// items on the X axis and the shrink items on the Y axis, and its result becomes the
			// return value.
			desiredSizes = layoutManager.PerformAutoSize(CalcSizeLayoutContainer.Instance,
				new Rect(dataRecordCellArea.LayoutManagerSize), 
				preferredSizes,
				fieldLayout.IsGridBagAutoFitWidth, fieldLayout.IsGridBagAutoFitHeight, out growItems, out shrinkItems, resizeInXAxis, !resizeInXAxis);

			this._initialResizeIsPending = false;

			if (layoutManager.ResizeItems(desiredSizes, resizeInXAxis, null, true, ItemSizeType.Preferred, resizeInXAxis ? growItems : shrinkItems))
				return true;

			return false;
		}

		#endregion

		#region IResizeHost Members

		/// <summary>
		/// The resizer bar becomes a visual child of the presenter.
		/// </summary>
		void IResizeHost.AddResizerBar(FrameworkElement resizerBar)
		{
			this.AddVisualChild(resizerBar);
		}

		/// <summary>
		/// The controller is created on first access, and its spacing is initialized once, right
		/// after creation.
		/// </summary>
		ResizeController IResizeHost.Controller
		{
			get
			{
				if (this._resizeController == null)
				{
					this._resizeController = new ResizeController(this);

					this.InitializeSpacingOnResizeController();
				}

				return this._resizeController;
			}
		}

		/// <summary>
		/// Decides whether an element may be resized along an axis. CardView cards follow the card
		/// settings, and collapsed cards are refused. Labels copied into the group-by area or field
		/// chooser are refused. Other elements go through record height sizing or field width
		/// sizing depending on the axis and the layout orientation.
		/// </summary>
		bool IResizeHost.CanResize(FrameworkElement resizableItem, bool resizeInXAxis)
		{
			if (resizableItem == null)
				return false;

			ViewBase view = this.CurrentViewInternal;
			if (view == null)
				return false;

			IResizableElement resizableElement = resizableItem as IResizableElement;
			if (resizableElement == null)
				return false;

			if (this.CurrentViewInternal is CardView && resizableElement is CardViewCard)
			{
				if (((CardViewCard)resizableElement).IsCollapsed)
					return false;

				CardViewSettings settings = ((CardView)this.CurrentViewInternal).ViewSettings;
				if (resizeInXAxis)
					return settings.AllowCardWidthResizing;

				return settings.AllowCardHeightResizing;
			}

			LabelPresenter label = resizableItem as LabelPresenter;
			if (label != null)
			{
				// We can't resize labels that were in the group by area or the field chooser
				// since they are just replications of the originals and live outside the 
				// field layout
				if (label.IsInGroupByArea || label.IsInFieldChooser)
					return false;
			}

			Field field = resizableElement.ResizeContext as Field;

			// An element whose resize context is a Record sizes the record.
			//
			FieldLayout fl;
			bool isHeightSizing;

			if (null == field || null == field.Owner)
			{
				if (resizableElement.ResizeContext is Record)
				{
					isHeightSizing = true;
					fl = ((Record)resizableElement.ResizeContext).FieldLayout;

					// An element whose resize context is a record may resize along X only in a
					// horizontal layout and along Y only in a vertical one.
					if (resizeInXAxis != fl.IsHorizontal)
						return false;
				}
				else
					return false;
			}
			else
			{
				if (field.IsExpandableResolved)
					return false;

				fl = field.Owner;
				// Example: in a vertical layout, Y-axis resizing is height sizing and X-axis
				// resizing sizes the field width.
				isHeightSizing = resizeInXAxis ? fl.IsHorizontal : !fl.IsHorizontal;
			}

			if (isHeightSizing)
			{
				if ( resizableItem is LabelPresenter )
					return false;

				if (!view.IsLogicalFieldHeightResizingAllowed)
					return false;

				// Areas other than the two listed put no restriction on the element type.
				switch (fl.RecordResizingAreaResolved)
				{
					case RecordResizingArea.CellsOnly:
						if (!(resizableItem is CellValuePresenter))
							return false;
						break;
					case RecordResizingArea.RecordSelectorsOnly:
						if (!(resizableItem is RecordSelector))
							return false;
						break;
				}

				switch (fl.DataRecordSizingModeResolved)
				{
					case DataRecordSizingMode.IndividuallySizable:
					case DataRecordSizingMode.SizedToContentAndIndividuallySizable:
					case DataRecordSizingMode.SizableSynchronized:
						return true;

					default:
						return false;
				}
			}

			// Only field contexts reach this point, because a record context always sets
			// isHeightSizing, so field is not null here.
			if (!view.IsLogicalFieldWidthResizingAllowed)
				return false;

			if (!field.AllowResizeResolved)
				return false;

			switch (fl.FieldResizingAreaResolved)
			{
				case FieldResizingArea.CellsOnly:
					if (!(resizableItem is CellValuePresenter))
						return false;
					break;

				case FieldResizingArea.LabelsOnly:
					if (!(resizableItem is LabelPresenter))
						return false;
					break;
			}

			// Don't allow resizing if the minimum and maximum extents are the same
			if ((resizeInXAxis && fl.IsAutoFitWidth) || (!resizeInXAxis && fl.IsAutoFitHeight))
			{
				FrameworkElement resizeAreaForItem = ((IResizeHost)this).GetResizeAreaForItem(resizableItem);
				ResizeConstraints constraints = new ResizeConstraints(null, resizeAreaForItem, resizeInXAxis);
				((IResizeHost)this).InitializeResizeConstraints(resizeAreaForItem, resizableItem, constraints);

				if (constraints.MinExtent == constraints.MaxExtent)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Every resizable item is measured against the presenter itself.
		/// </summary>
		FrameworkElement IResizeHost.GetResizeAreaForItem(FrameworkElement resizableItem)
		{
			return this;
		}

		/// <summary>
		/// The suggested cursor is returned unchanged.
		/// </summary>
		Cursor IResizeHost.GetResizeCursor(FrameworkElement resizableItem, bool resizeInXAxis, Cursor cursor)
		{
			return cursor;
		}

		#endregion IResizeHost Members

		#endregion Interfaces
	}

	#endregion DataPresenterBase Class
}
