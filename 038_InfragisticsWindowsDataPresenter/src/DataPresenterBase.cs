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
		#region IResizeHost Members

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
