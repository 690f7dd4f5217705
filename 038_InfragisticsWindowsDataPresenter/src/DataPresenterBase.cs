using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Styles;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using System.Windows.Threading;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Commands;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Windows.Controls.Events;
using System.Windows.Markup;
using Infragistics.Windows.DataPresenter.EventObjects;
using Infragistics.Collections;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Reporting;
using Infragistics.Controls;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base panel for elements designed to show complex data.
	/// </summary>
	public abstract partial class DataPresenterBase
		: IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, Infragistics.Controls.ISupportScrollHelper, IEmbeddedVisualPaginatorFactory
	{
		#region Private Methods

		#region VerifyContentSiteGrid

		private void VerifyContentSiteGrid()
		{
			// The status control is removed before the grid is replaced and added back at the end,
			// so it moves to the new content site grid.
			this.RemoveStatusControl(this.ExportHelper.InternalStatusControl);

			if (_contentSiteGrid != null)
				_logicalChildren.Remove(_contentSiteGrid);

			DependencyObject templateChild = this.GetTemplateChild("PART_ContentSiteGrid");

			if (templateChild == null)
				return;

			Grid grid = templateChild as Grid;

			// A template part that exists but is not a Grid is rejected with an exception. A
			// missing part just leaves the current grid in place.
			if (grid == null)
				throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_4", "Grid", "PART_ContentSiteGrid", "DataPresenterBase", templateChild.GetType().Name));

			Grid oldContentSiteGrid = _contentSiteGrid;
			_contentSiteGrid = grid;

			grid.RowDefinitions.Clear();

			int groupByAreaRow = 0;
			int dataAreaRow = 1;
			this.GetGroupByAndDataAreaRows(ref groupByAreaRow, ref dataAreaRow);

			RowDefinition rowDefinition = new RowDefinition();
			// The group-by row is sized Auto and the other row takes the remaining space with
			// Star.
			if (groupByAreaRow == 0)
				rowDefinition.Height = GridLength.Auto;
			else
				rowDefinition.Height = new GridLength(1, GridUnitType.Star);
			grid.RowDefinitions.Add(rowDefinition);

			rowDefinition = new RowDefinition();
			if (groupByAreaRow == 1)
				rowDefinition.Height = GridLength.Auto;
			else
				rowDefinition.Height = new GridLength(1, GridUnitType.Star);
			grid.RowDefinitions.Add(rowDefinition);

			// the data area holds an auto sized row above the row that fills the remaining space
			_dataAreaGrid = new Grid();

			rowDefinition = new RowDefinition();
			rowDefinition.Height = GridLength.Auto;
			_dataAreaGrid.RowDefinitions.Add(rowDefinition);

			rowDefinition = new RowDefinition();
			rowDefinition.Height = new GridLength(1, GridUnitType.Star);
			_dataAreaGrid.RowDefinitions.Add(rowDefinition);

			Grid.SetRow(_dataAreaGrid, dataAreaRow);
			_contentSiteGrid.Children.Add(_dataAreaGrid);

			RecordListControl recordListControl = this.CurrentRecordListControl;

			if (recordListControl != null)
				_dataAreaGrid.Children.Add(recordListControl);

			_contentSiteDataAreaContent = recordListControl;

			// remove the group by area from the previous content site grid
			Grid groupByAreaParent = null;
			GroupByAreaBase groupByArea = this.GetGroupByAreaResolved(false);

			if (groupByArea != null)
				groupByAreaParent = groupByArea.Parent as Grid;

			// The group-by area is removed only when it sat in the previous content site grid, so
			// an area placed elsewhere is left where it is.
			if (groupByAreaParent != null &&
				groupByAreaParent != _contentSiteGrid &&
				groupByAreaParent == oldContentSiteGrid)
				groupByAreaParent.Children.Remove(groupByArea);

			this.VerifyGroupByAreaLocation();

			this.AddStatusControl(this.ExportHelper.InternalStatusControl);

			// The record manager is initialized again so the records show up in the new record
			// list control.
			if (this.DataSource != null || (_dataItems != null && _dataItems.Count > 0))
				this.InitializeRecordManagerDataSource();
		}

		#endregion //VerifyContentSiteGrid

		#region VerifyGroupByAreaLocation

		private void VerifyGroupByAreaLocation()
		{
			ViewBase view = this.CurrentViewInternal;

			if (_contentSiteGrid == null || view == null)
				return;

			// The group-by area is hidden when the view does not support grouping or when its
			// location is None.
			bool hideGroupByArea = !view.IsGroupBySupported || this.GroupByAreaLocation == GroupByAreaLocation.None;

			GroupByAreaBase groupByArea = hideGroupByArea ? null : this.GetGroupByAreaResolved(this.IsInitialized);

			// The children are copied first because the loop removes items from the collection.
			UIElement[] children = new UIElement[_contentSiteGrid.Children.Count];
			_contentSiteGrid.Children.CopyTo(children, 0);

			bool isGroupByAreaInGrid = false;

			// remove any group by areas other than the one to be displayed
			foreach (UIElement child in children)
			{
				GroupByAreaBase childGroupByArea = child as GroupByAreaBase;

				if (childGroupByArea == null)
					continue;

				if (childGroupByArea == groupByArea && !hideGroupByArea)
				{
					isGroupByAreaInGrid = true;
				}
				else
				{
					_contentSiteGrid.Children.Remove(childGroupByArea);

					// A removed group-by area that now has no parent becomes a logical child of
					// this control and stays in the logical tree.
					if (childGroupByArea.Parent == null)
						this.InternalAddLogicalChild(childGroupByArea);
				}
			}

			if (hideGroupByArea || groupByArea == null)
				return;

			int groupByAreaRow = 0;
			int dataAreaRow = 1;
			this.GetGroupByAndDataAreaRows(ref groupByAreaRow, ref dataAreaRow);

			// The group-by area is added only when it has no visual parent. It is detached from
			// this control's logical children first, so it is not held in two places.
			if (!isGroupByAreaInGrid && VisualTreeHelper.GetParent(groupByArea) == null)
			{
				if (groupByArea.Parent == this)
					this.InternalRemoveLogicalChild(groupByArea);

				_contentSiteGrid.Children.Add(groupByArea);
			}

			if (this.GroupByAreaLocation == GroupByAreaLocation.AboveDataArea)
			{
				_contentSiteGrid.RowDefinitions[0].Height = GridLength.Auto;
				_contentSiteGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
			}
			else
			{
				_contentSiteGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
				_contentSiteGrid.RowDefinitions[1].Height = GridLength.Auto;
			}

			if (_contentSiteGrid.Children.Contains(groupByArea))
				Grid.SetRow(groupByArea, groupByAreaRow);

			if (_dataAreaGrid != null)
				Grid.SetRow(_dataAreaGrid, dataAreaRow);
		}

		#endregion //VerifyGroupByAreaLocation

		#region VerifyPendingSelectedDataItems

		private bool VerifyPendingSelectedDataItems()
		{
			if (null == _pendingSelectedDataItemsOperation)
				return false;

			object[] pendingArray = _pendingSelectedDataItemsOperation as object[];

			// When records are selected, the pending operation counts as done only if it holds the
			// same data items in the same order. Items are compared by reference.
			if (null != _selectedItems && _selectedItems.HasRecords)
			{
				if (null == pendingArray || pendingArray.Length == 0)
					return false;

				SelectedRecordCollection records = _selectedItems.Records;
				int count = records.Count;
				bool synchronized = count == pendingArray.Length;
				if (synchronized)
				{
					for (int i = 0; i < count; i++)
					{
						DataRecord record = records[i] as DataRecord;
						if (null == record || pendingArray[i] != record.DataItem)
						{
							synchronized = false;
							break;
						}
					}
				}

				// if the selected item holder is synchronized and records exist in it then reset the pending
				// operation
				return synchronized;
			}
			else
			{
				// An empty or missing pending list matches a selection with no records, so the
				// pending operation can be reset.
				if (null == pendingArray || pendingArray.Length == 0)
				{
					// if the selected item holder is synchronized and records don't exist in it then reset 
					// the pending operation
					return true;
				}
			}

			return false;
		}
		#endregion //VerifyPendingSelectedDataItems	
    
		#region VerifyPivots

		private void VerifyPivots()
		{
			// The pivot objects are stored as members so we don't have to refetch them
			if (_pivotRecord != null)
			{
				// A pivot is dropped once its field layout has no initial record loaded, its
				// record is no longer valid, or its field layout's Index is negative.
				if (!_pivotRecord.FieldLayout.IsInitialRecordLoaded ||
						!_pivotRecord.IsStillValid)
				{
					_pivotRecord = null;
				}
			}

			if (_pivotCell != null)
			{
				if (!_pivotCell.Field.Owner.IsInitialRecordLoaded ||
						!_pivotCell.Record.IsStillValid ||
						_pivotCell.Field.Owner.Index < 0)
				{
					_pivotCell = null;
				}
			}

			if (_pivotField != null && _pivotField.Owner.Index < 0)
			{
				_pivotField = null;
			}

		}

		#endregion //VerifyPivots			
    
		#region WireDataSourceRootList

		private void WireDataSourceRootList(IEnumerable rootList)
		{
			// Passing the list that is already wired returns early, which keeps the same listeners
			// from being added twice.
			if (_dataSourceRootList == rootList)
				// no need to do anything if both are the same
				return;

			this.UnwireDataSourceRootList();

			_dataSourceRootList = rootList;

			// Use a WPF structure and implement the INotifyCollectionChanged as well as the IBindingList
			//
			if (_dataSourceRootListChangeListener == null)
				_dataSourceRootListChangeListener = new DataSourceRootListChangeListener(this);

			// A list can implement both interfaces, in which case the shared listener is
			// registered with both weak event managers.
			INotifyCollectionChanged inpc = _dataSourceRootList as INotifyCollectionChanged;

			if (inpc != null)
				CollectionChangedEventManager.AddListener(inpc, _dataSourceRootListChangeListener);

			IBindingList bindingList = _dataSourceRootList as IBindingList;

			if (bindingList != null)
				BindingListChangedEventManager.AddListener(bindingList, _dataSourceRootListChangeListener);
		}
		#endregion //WireDataSourceRootList

		#endregion // Private Methods

		#region IAutoResizeHost Members

		bool IAutoResizeHost.PerformAutoSize(FrameworkElement resizableItem, bool resizeInXAxis)
		{ 
			IResizableElement item = resizableItem as IResizableElement;
			Field field = item != null ? item.ResizeContext as Field : null;
			FieldLayout layout = field != null ? field.Owner : null;

			if (field == null || layout == null)
				return false;

			// make sure this isn't for a horizontal field layout/orientation
			if (resizeInXAxis == layout.IsHorizontal)
				return false;

			FieldAutoSizeOptions fieldOption = field.AutoSizeOptionsResolved;

			if (fieldOption == FieldAutoSizeOptions.None)
				return false;

			VirtualizingDataRecordCellPanel panel = Utilities.GetAncestorFromType(resizableItem, typeof(VirtualizingDataRecordCellPanel), true) as VirtualizingDataRecordCellPanel;

			if (panel == null)
				return false;

			// determine the record manager that should participate for the given element
			RecordManager rm = GridUtilities.GetFieldRecordManager(resizableItem, field, false);

			if (rm == null)
				return false;

			bool resizeLabel = resizableItem is LabelPresenter;

			// We should get all of the items rather than just those in the row since when we are resizing 
			// based on having the LastField extended all available widths then not all fields will be in 
			// the row.
			//
			IList<FieldLayoutItemBase> items = GetAllResizableFieldItems(panel, field, resizeLabel, resizeInXAxis, true);

			if (items == null || items.Count == 0)
				return false;

			// Returning true when the operation is not allowed reports the request as handled even
			// though nothing is resized. The same holds when leaving edit mode or the size
			// calculation fails.
			if (!this.VerifyOperationIsAllowed(UIOperation.FieldAutoSizing))
				return true;

			Dictionary<Field, AutoSizeFieldSettings> sizableItems = new Dictionary<Field, AutoSizeFieldSettings>();

			bool isUsingCellPresenters = field.Owner.UseCellPresenters;

			foreach (FieldLayoutItemBase itemBase in items)
			{
				Field itemField = itemBase.Field;
				// When cell presenters are used we filter the label/value options for each field
				// based on whether the item is a label so we know what options to pass on.
				//
				FieldAutoSizeOptions itemOptions = itemField.AutoSizeOptionsResolved;

				if (isUsingCellPresenters)
				{
					// With cell presenters a label item keeps only the Label flag, and a cell item
					// keeps every flag but Label. The options therefore follow the kind of item
					// that was found.
					if (itemBase.IsLabel)
						itemOptions &= FieldAutoSizeOptions.Label;
					else
						itemOptions &= ~FieldAutoSizeOptions.Label;
				}

				// Since this is looping through all of the fields in the layout we will need to take into account 
				// fields that appear in multiple items (e.g. if label and cell value appear).
				//
				AutoSizeFieldSettings settings;

				// A field can appear twice, once as its label and once as its cell, so the options
				// of both items are OR'ed into a single entry per field.
				if (!sizableItems.TryGetValue(itemField, out settings))
					settings = new AutoSizeFieldSettings(itemOptions, itemField.AutoSizeScopeResolved);
				else
					settings.Options |= itemOptions;

				sizableItems[itemBase.Field] = settings;
			}

			AutoSizeFieldHelper helper = new AutoSizeFieldHelper(sizableItems, field.Owner);
			int recordDepth = AutoSizeFieldHelper.GetNestingDepth(rm);

			AutoSizeCalculationFlags flags = AutoSizeCalculationFlags.RecalculateRecords
				| AutoSizeCalculationFlags.UseTemplateRecordAsFallback;

			if (!helper.ExitEditModeIfNeeded())
				return true;

			if (!helper.Calculate(this.Records, recordDepth, flags, null))
				return true;

			FieldGridBagLayoutManager manager = panel.GetResizeLayoutManager();
			Dictionary<ILayoutItem, Size> itemSizes = helper.GetPreferredSizes(manager, items);

			if (itemSizes.Count == 0)
				return false;

			Rect panelSize = new Rect(panel.LayoutManagerSize);

			Dictionary<ILayoutItem, bool> itemsAdjustedInWidth;
			Dictionary<ILayoutItem, bool> itemsAdjustedInHeight;

			Dictionary<ILayoutItem, Size> sizes = manager.PerformAutoSize(CalcSizeLayoutContainer.Instance, panelSize, itemSizes,
				layout.IsGridBagAutoFitWidth,
				layout.IsGridBagAutoFitHeight,
				out itemsAdjustedInWidth,
				out itemsAdjustedInHeight,
				resizeInXAxis, !resizeInXAxis);

			// reset the flag since we've used it 
			_initialResizeIsPending = false;

			// Auto-sized items are applied as Star sizes, while a drag resize applies Fixed sizes.
			bool success = manager.ResizeItems(sizes, resizeInXAxis, null, true, ItemSizeType.Star,
				resizeInXAxis ? itemsAdjustedInWidth : itemsAdjustedInHeight);

			return success;
		}

		#endregion IAutoResizeHost Members

		#region IResizeHost Members

		void IResizeHost.AddResizerBar(FrameworkElement resizerBar)
		{
			this.AddVisualChild(resizerBar);
		}

		ResizeController IResizeHost.Controller
		{
			get
			{
				if (_resizeController == null)
				{
					_resizeController = new ResizeController(this);

					this.InitializeSpacingOnResizeController();
				}

				return _resizeController;
			}
		}


		/// <summary>
		/// Method called by the resize controller to determine if a specific object can be resized.
		/// </summary>
		/// <param name="resizableItem">The object being resized</param>
		/// <param name="resizeInXAxis">indicates whether the XAxis is being resized</param>	
		bool IResizeHost.CanResize(FrameworkElement resizableItem, bool resizeInXAxis)
		{
			if (resizableItem == null)
				return false;

			var view = this.CurrentViewInternal;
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

				return resizeInXAxis ? settings.AllowCardWidthResizing : settings.AllowCardHeightResizing;
			}

			LabelPresenter labelPresenter = resizableItem as LabelPresenter;

			if (labelPresenter != null)
			{
				// don't allow resizing of labels in the group by area 
				// or field chooser control
				if (labelPresenter.IsInGroupByArea || labelPresenter.IsInFieldChooser)
					return false;
			}

			Field field = resizableElement.ResizeContext as Field;
			FieldLayout layout = null;
			bool resizesVertically;

			if (field != null && field.Owner != null)
			{
				if (field.IsExpandableResolved)
					return false;

				layout = field.Owner;
				// can resize in the XAxis if its a horizontal field and we're resizing the XAxis or
				// if its vertical and we're resizing the y dimension
				resizesVertically = resizeInXAxis ? layout.IsHorizontal : layout.IsHorizontal == false;
			}
			else
			{
				Record record = resizableElement.ResizeContext as Record;

				if (record == null)
					return false;

				resizesVertically = true;

				layout = record.FieldLayout;

				// A record resize is only allowed along the axis that matches the layout
				// orientation: X for a horizontal layout, Y for a vertical one.
				if (resizeInXAxis != layout.IsHorizontal)
					return false;
			}

			if (resizesVertically)
			{
				if (labelPresenter != null)
					return false;

				if (view.IsLogicalFieldHeightResizingAllowed == false)
					return false;

				// based on the area from which we're resizing check the appropriate
				// option
				switch (layout.RecordResizingAreaResolved)
				{
					case RecordResizingArea.CellsOnly:
						if (resizableItem is CellValuePresenter == false)
							return false;
						break;
					case RecordResizingArea.RecordSelectorsOnly:
						if (resizableItem is RecordSelector == false)
							return false;
						break;
				}

				DataRecordSizingMode sizingMode = layout.DataRecordSizingModeResolved;

				// Any sizing mode not listed here falls through to the final return false, so the
				// record cannot be resized.
				switch (sizingMode)
				{
					case DataRecordSizingMode.IndividuallySizable:
					case DataRecordSizingMode.AllRecordsAreSameFixedHeight:
					case DataRecordSizingMode.FirstRecordDeterminesHeight:
						return true;
				}
			}
			else
			{
				if (view.IsLogicalFieldWidthResizingAllowed == false)
					return false;

				// if the field doesn't allow resizing then return false
				if (field.AllowResizeResolved == false)
					return false;

				switch (layout.FieldResizingAreaResolved)
				{
					case FieldResizingArea.CellsOnly:
						if (resizableItem is CellValuePresenter == false)
							return false;
						break;
					case FieldResizingArea.LabelsOnly:
						if (resizableItem is LabelPresenter == false)
							return false;
						break;
				}

				if ((resizeInXAxis && layout.IsAutoFitWidth) || (!resizeInXAxis && layout.IsAutoFitHeight))
				{
					// get the resize area
					FrameworkElement resizeArea = ((IResizeHost)this).GetResizeAreaForItem(resizableItem);

					// this is usually called after the controls are visible so we can calculate the available size
					// of the item
					ResizeConstraints resizeConstraints = new ResizeConstraints(null, resizeArea, resizeInXAxis);

					// then call the callback for the resize host to determine how the item may be resized.
					// these values are in the host's coordinates.
					((IResizeHost)this).InitializeResizeConstraints(resizeArea, resizableItem, resizeConstraints);

					// In an auto-fit layout, equal min and max extents mean the item has no room
					// to change size, so no resize bar is offered.
					if (resizeConstraints.MinExtent == resizeConstraints.MaxExtent)
						return false;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Method called to verify the area for which the resizebar will be sized.
		/// </summary>
		/// <param name="resizableItem">The element being resized</param>
		/// <returns>An element (in the same tree as the item being resized) for the resizing area</returns>
		FrameworkElement IResizeHost.GetResizeAreaForItem(FrameworkElement resizableItem)
		{
			return this;
		}

		/// <summary>
		/// Method called to retrieve the cursor for a resize.
		/// </summary>
		/// <param name="resizableItem">The element being resized</param>
		/// <param name="resizeInXAxis">Whether the item is being resized in the X axis</param>
		/// <param name="cursor">The cursor associated with the item being resized</param>
		/// <returns>The cursor to use for the resizebar</returns>
		System.Windows.Input.Cursor IResizeHost.GetResizeCursor(FrameworkElement resizableItem, bool resizeInXAxis, System.Windows.Input.Cursor cursor)
		{ return cursor; }

		/// <summary>
		/// Method called to initialize the constraints used for the resize.
		/// </summary>
		/// <param name="resizeArea">The element used to limit the resizing of the item</param>
		/// <param name="resizableItem">The element being resized</param>
		/// <param name="constraints">Structure to initialize with the limits for the operation.</param>
		void IResizeHost.InitializeResizeConstraints(FrameworkElement resizeArea, FrameworkElement resizableItem, ResizeConstraints constraints)
		{
			// Track whether an initial resize is pending so that the first resize
			// of the item is not limited to its current size.
			//
			_initialResizeIsPending = true;
			
			constraints.ResizeWhileDragging = false;

			if (resizableItem is CardViewCard)
			{
				CardViewPanel panel = this.CurrentPanel as CardViewPanel;

				if (panel == null)
					return;

				ScrollContentPresenter scp = Utilities.GetAncestorFromType(resizableItem, typeof(ScrollContentPresenter), true) as ScrollContentPresenter;
				CardViewSettings settings = panel.ViewSettings;
				
				Point location = resizableItem.TranslatePoint(new Point(), panel);

				// ideally we'd like the card to be at least 50 pixels but if its smaller then use it's desired size or minwidth
				const double IdealSize = 50;

				if (constraints.ResizeInXAxis)
				{
					// For a 30 pixel card the minimum is min(50, 30) = 30, raised to MinWidth if
					// that is larger. A NaN desired size falls back to 50.
					double min = double.IsNaN(resizableItem.DesiredSize.Width) ? IdealSize : Math.Min(IdealSize, resizableItem.DesiredSize.Width);
					constraints.MinExtent = Math.Max(min, resizableItem.MinWidth);
					double viewportWidth = scp != null ? scp.ActualWidth : panel.ActualWidth;
					// The max extent is the viewport size minus the panel padding, the card's
					// offset in the panel and a 4 pixel margin. For example, a 500 wide viewport
					// with padding 10 + 10 and the card at X = 100 gives 500 - 120 - 4 = 376.
					constraints.MaxExtent = viewportWidth - (settings.Padding.Left + settings.Padding.Right + location.X) - 4;
				}
				else
				{
					double min = double.IsNaN(resizableItem.DesiredSize.Height) ? IdealSize : Math.Min(IdealSize, resizableItem.DesiredSize.Height);
					constraints.MinExtent = Math.Max(min, resizableItem.MinHeight);
					double viewportHeight = scp != null ? scp.ActualHeight : panel.ActualHeight;
					constraints.MaxExtent = viewportHeight - (settings.Padding.Top + settings.Padding.Bottom + location.Y) - 4;
				}

				return;
			}

			// We need to constrain the resizing when we have fixed width fields.
			//
			ResizingMode resizingMode = ResizingMode.Default;
			
			if (resizableItem is IResizableElement)
			{
				Field field = ((IResizableElement)resizableItem).ResizeContext as Field;
				Record record = ((IResizableElement)resizableItem).ResizeContext as Record;

				FieldLayout fl = field != null ? field.Owner : (record != null ? record.FieldLayout : null);
				if (fl != null)
				{
					resizingMode = fl.ResizingModeResolved;

					VirtualizingDataRecordCellPanel cellPanelForResize = this.GetCellPanelForResize(resizableItem, record);

					if (cellPanelForResize != null)
					{
						FieldGridBagLayoutManager manager = cellPanelForResize.GetResizeLayoutManager();

						bool isLabel = resizableItem is LabelPresenter;
						if (record != null && field == null)
							field = this.GetFieldForRecordResize(manager);

						FieldLayoutItemBase item = field != null ? manager.GetLayoutItem(field, isLabel) : null;

						if (item != null)
						{
							var resizableItems = GetAllResizableFieldItems(cellPanelForResize, field, isLabel, constraints.ResizeInXAxis, false);

							double minWidthDelta, maxWidthDelta, minHeightDelta, maxHeightDelta;

							object availableRect = new Rect(cellPanelForResize.LayoutManagerSize);

							// if the layout manager isn't associated with a panel then temporarily
							// associate it with the panel used for the resize
							bool releasePanelReference = manager.CellPanel == null;

							if (releasePanelReference)
							{
								manager.InitializePanelReference(cellPanelForResize);
								cellPanelForResize.InitializeCachedDimensions();
								manager.InvalidateLayout();
							}

							fl.TemplateDataRecordCache.Verify();
							manager.VerifyLayout();

							manager.GetResizeRange(CalcSizeLayoutContainer.Instance, availableRect,
								item, out minWidthDelta, out maxWidthDelta,
								out minHeightDelta, out maxHeightDelta,
								fl.IsGridBagAutoFitWidth, fl.IsGridBagAutoFitHeight,
								FieldGridBagLayoutManager.ConvertLayoutItems(resizableItems));

							if (releasePanelReference)
							{
								cellPanelForResize.ReleaseCachedDimensions();
								manager.InitializePanelReference(null);
							}

							if (constraints.ResizeInXAxis)
							{
								// The min extent is never above the current size and the max
								// extent is never below it, so a negative delta from the layout
								// manager cannot push the current size outside the range.
								constraints.MinExtent = Math.Min(resizableItem.ActualWidth - minWidthDelta, resizableItem.ActualWidth);
								constraints.MaxExtent = Math.Max(resizableItem.ActualWidth + maxWidthDelta, resizableItem.ActualWidth);
							}
							else
							{
								constraints.MinExtent = Math.Min(resizableItem.ActualHeight - minHeightDelta, resizableItem.ActualHeight);
								constraints.MaxExtent = Math.Max(resizableItem.ActualHeight + maxHeightDelta, resizableItem.ActualHeight);
							}

							ConstrainFixedFieldMaxExtent(resizableItem, constraints, field, cellPanelForResize);
						}
					}
				}
			}

			switch (resizingMode)
			{
				case ResizingMode.Deferred:
					constraints.ResizeWhileDragging = false;
					break;
				case ResizingMode.Immediate:
					constraints.ResizeWhileDragging = true;
					break;
				default:
					constraints.ResizeWhileDragging = false;
					break;
			}
		}

		FrameworkElement IResizeHost.RootElement
		{
			get
			{
				return this;
			}
		}

		void IResizeHost.RemoveResizerBar(FrameworkElement resizerBar)
		{
			this.RemoveVisualChild(resizerBar);
		}

		void IResizeHost.Resize(FrameworkElement resizableItem, bool resizeInXAxis, double delta)
		{
			if (resizableItem == null ||
				 delta == 0)
				return;


			IResizableElement resizableElement = resizableItem as IResizableElement;

			if (resizableElement == null)
				return;

			if (resizableItem is CardViewCard)
			{
				CardView view = this.CurrentViewInternal as CardView;
				if (view != null)
				{
					if (resizeInXAxis)
						view.ViewSettings.CardWidth = resizableItem.ActualWidth + delta;
					else
						view.ViewSettings.CardHeight = resizableItem.ActualHeight + delta;
				}
				return;
			}

			Field field = resizableElement.ResizeContext as Field;
			Record record = resizableElement.ResizeContext as Record;

			if (field == null || field.Owner == null)
			{
				if (record == null)
					return;
			}

			FieldLayout layout = record != null ? record.FieldLayout : field.Owner;

			bool isLabel = resizableItem is LabelPresenter;

			// verify that this the resize is not based on this data presenters resizing
			// takes into account horizontal and vertical fields
			bool isResizingHost;
			if (resizeInXAxis)
				isResizingHost = layout.IsHorizontal;
			else
				isResizingHost = layout.IsHorizontal == false;

			VirtualizingDataRecordCellPanel panel = this.GetCellPanelForResize(resizableItem, record);

			if (panel == null)
				return;

			// A label resize is a field resize, and a resize of the host axis is a record resize.
			// Each is checked against its own allowed operation.
			if (isLabel && false == this.VerifyOperationIsAllowed(UIOperation.FieldResizing))
				return;

			if (isResizingHost && false == this.VerifyOperationIsAllowed(UIOperation.RecordResizing))
				return;

			FieldGridBagLayoutManager manager = panel.GetResizeLayoutManager();

			if (record != null && field == null)
				field = this.GetFieldForRecordResize(manager);


			FieldLayoutItemBase labelLayoutItem = manager.GetLayoutItem(field, isLabel);

			Record recordResized = null;

			if (labelLayoutItem != null)
			{
				Rect panelSize = new Rect(panel.LayoutManagerSize);

				// If this is a layout with options where the last field stretches to fill,
				// tell it that it has infinite room to grow into.
				// 
				if (layout.AutoFitModeResolved == AutoFitMode.ExtendLastField)
				{
					panelSize = new Rect(
						panelSize.X,
						panelSize.Y,
						layout.IsGridBagAutoFitWidth ? panelSize.Width : double.PositiveInfinity,
						layout.IsGridBagAutoFitHeight ? panelSize.Height : double.PositiveInfinity);
				}

				object itemSize = panelSize;

				CellValuePresenter cellPresenter = null;
				bool cleanupMgr2 = false;

				// Reinitialize the layout manager, as it stores the fields, which may have changed if height resizing for this record and not the panel.
				// 
				if (!isLabel && isResizingHost)
				{
					cellPresenter = resizableItem as CellValuePresenter
						?? Utilities.GetDescendantFromType(resizableItem, typeof(CellValuePresenter), true) as CellValuePresenter;

					if (record == null && cellPresenter != null)
						record = cellPresenter.Record;

					if (record == null)
						return;

					// Only variable height records have their own layout manager.
					//
					if (GridUtilities.IsVariableHeightRecordMode(labelLayoutItem.RecordSizingMode))
					{
						// Variable height records keep their own layout manager. It is re-attached
						// to the panel and laid out again before resizing, because its fields may
						// differ from the panel's manager.
						recordResized = record;

						manager = record.GetLayoutManager(true);

						labelLayoutItem = manager.GetLayoutItem(field, isLabel);

						if (labelLayoutItem == null)
							return;

						cleanupMgr2 = true;

						manager.InitializePanelReference( panel );
						panel.InitializeCachedDimensions();

						manager.InvalidateLayout();
						
						manager.LayoutContainer(CalcSizeLayoutContainer.Instance, itemSize);
					}
				}

				IList<FieldLayoutItemBase> items = GetAllResizableFieldItems(panel, field, isLabel, resizeInXAxis, false);

				Dictionary<ILayoutItem, bool> preAffectedFrozenItemSizeDeltas;
				Dictionary<ILayoutItem, bool> preAffectedNonFrozenItemSizeDeltas;

				Dictionary<ILayoutItem, Size> newItemSizes = manager.ResizeItem(CalcSizeLayoutContainer.Instance, itemSize, labelLayoutItem, 
					resizeInXAxis ? delta : 0, 
					resizeInXAxis ? 0 : delta,
					layout.IsGridBagAutoFitWidth, 
					layout.IsGridBagAutoFitHeight, 
					FieldGridBagLayoutManager.ConvertLayoutItems(items),
					out preAffectedFrozenItemSizeDeltas,
					out preAffectedNonFrozenItemSizeDeltas);

				// The pending flag is read and cleared before ResizeItems runs, so only the first
				// resize after the constraints were set up is passed as an initial resize.
				bool isInitialResize = _initialResizeIsPending;
				_initialResizeIsPending = false;

				if (cleanupMgr2)
				{
					panel.ReleaseCachedDimensions();
					manager.InitializePanelReference(null);
				}

				manager.ResizeItems(newItemSizes, resizeInXAxis, recordResized, isInitialResize, 
			   		ItemSizeType.Fixed,
					resizeInXAxis ? preAffectedFrozenItemSizeDeltas : preAffectedNonFrozenItemSizeDeltas);


			}
		}

		#endregion //IResizeHost Members

		#region ISelectionHost Members

		FrameworkElement ISelectionHost.RootElement
		{
			get
			{
				return this;
			}
		}

		bool ISelectionHost.ActivateItem(ISelectableItem item, bool preventScrollItemIntoView)
		{
			// Call the VerifyPivots method which will clear out invalid pivots
			this.VerifyPivots();

			_bypassScrollIntoView = preventScrollItemIntoView;

			// Keep track of a different item being activated, which would
			// mean the bypass value is no longer valid.
			//
			if (item != _itemPendingScrollItemIntoView)
				_itemPendingScrollItemIntoView = _bypassScrollIntoView ? item : null;

			try
			{
				Cell cell = item as Cell;

				if (cell != null)
				{
					if (cell.DataPresenter != this)
						return false;

					// Setting ActiveRecord can be refused or redirected, so the cell is activated
					// only if its record actually became the active one.
					if (cell.Record != this.ActiveRecord)
						this.ActiveRecord = cell.Record;

					if (cell.Record == this.ActiveRecord)
						this.ActiveCell = cell;

					return this.ActiveCell == cell;
				}

				Record record = item as Record;

				if (record != null)
				{
					if (record.DataPresenter != this)
						return false;

					this.ActiveRecord = record;

					return this.ActiveRecord == record;
				}

				Field field = item as Field;

				if (field != null)
				{
					this.BringFieldIntoView(field);

					return true;
				}
			}
			finally
			{
				_bypassScrollIntoView = false;
			}

			return false;
		}

		void ISelectionHost.ClearSnapshot()
		{
			this.SelectionSnapshot.SetCells(null);
			this.SelectionSnapshot.SetFields(null);
			this.SelectionSnapshot.SetRecords(null);
		}

		bool ISelectionHost.DeselectItem(ISelectableItem item)
		{
			return this.InternalSelectItem(item, false, false);
		}

		bool ISelectionHost.DeselectRange(ISelectableItem item)
		{
			return this.InternalSelectRange(item, false, false);
		}

		void ISelectionHost.DoAutoScrollHorizontal(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed)
		{
			IScrollInfo sc = this.CurrentPanel as IScrollInfo;

			if (null == sc)
				return;

			ViewBase view = this.CurrentViewInternal;

			if (!view.HasLogicalOrientation)
				return;

			double scrollOffsetFactor;
			// A horizontal logical orientation scrolls by records, so the factor is a record
			// count; otherwise the horizontal offset is in pixels.
			if (view.LogicalOrientation == Orientation.Horizontal)
				scrollOffsetFactor = this.CalculateScrollOffsetFactorInRecords(speed, sc.ViewportWidth);
			else
				scrollOffsetFactor = this.CalculateScrollOffsetFactorInPixels(speed, sc.ViewportWidth);

			double delta = direction == ScrollDirection.Increment
				? 1
				: -1;

			delta *= scrollOffsetFactor;

			// The new offset is clamped to [0, ExtentWidth - ViewportWidth]; the outer Max keeps
			// it at 0 when the extent is narrower than the viewport and that difference is
			// negative.
			sc.SetHorizontalOffset(Math.Max(Math.Min(sc.HorizontalOffset + delta, sc.ExtentWidth - sc.ViewportWidth), 0));

			// The cell value presenter will check to see if a text value area is
			// obscured when determining whether to show a tooltip. This code is
			// to force an update at this point so that is all up to date.
			//
			if (view.LogicalOrientation != Orientation.Horizontal)
				this.UpdateLayout();
		}
		#endregion //ISelectionHost Members
	}
}
