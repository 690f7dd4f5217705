/*
 * Keeps one visual of a subclass-chosen type for each visible cell value of a spreadsheet pane,
 * reuses those visuals from one layout to the next, and draws accounting-style underlines under
 * the values. The constructor attaches a listener to the pane. That listener turns scroll offset
 * changes, HideActiveCellContent changes and collection changes of cell value infos into arrange,
 * render and layout invalidations. PerformLayout rebuilds the info-to-visual dictionary from the
 * pane's CellValuesInternal. It keeps visuals whose info is still present, recycles leftovers
 * before creating new ones, and removes those never reused. Render walks the same dictionary, so
 * an underline appears only for a value that got a visual in the last layout. Subclasses create,
 * size, position and remove the visuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Infragistics;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Primitives;
using System.Collections.Specialized;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Arranges the cell values of a <see cref="XamSpreadsheet"/> control that belong to one <see cref="SpreadsheetPane"/>.
	/// </summary>
	internal abstract class SpreadsheetPaneCellValueLayerBase<TVisual> : SpreadsheetRendererElementLayer<SpreadsheetPane>
	{
		#region Constructor

		public SpreadsheetPaneCellValueLayerBase(SpreadsheetPane pane, IRendererElementLayerView<SpreadsheetPane, ISpreadsheetGraphics> view)
			: base(pane, view, PredefinedSpreadsheetLayers.CellValues)
		{
			// Maps each laid-out cell value info to its visual. PerformLayout rebuilds it, and
			// Render and Visuals read it.
			this._cellValueVisuals = new Dictionary<SpreadsheetCellValueInfo, TVisual>();

			this._listener = new PropertyChangeListener<SpreadsheetPaneCellValueLayerBase<TVisual>>(this, OnSubObjectPropertyChanged, false);
			// Routes change notifications from the pane to OnSubObjectPropertyChanged.
			// OnUnloadedOverride detaches the same listener.
			SpreadsheetUtilities.AddListener(pane, this._listener, true);
		}

		#endregion Constructor

		#region Method Overrides

		#region INativeElement

		internal override RenderLayerType LayerType
		{
			get
			{
				return RenderLayerType.Foreground;
			}
		}

		#endregion

		#region OnUnloadedOverride

		protected override void OnUnloadedOverride()
		{
			SpreadsheetPane pane = this.ViewModel;

			if (pane != null)
			{
				SpreadsheetUtilities.RemoveListener(pane, this._listener);
			}
		}

		#endregion OnUnloadedOverride

		#endregion Method Overrides
		#region Properties

		#region RenderCache

		internal override SpreadsheetRenderCache RenderCache
		{

			get
			{
				// Borrows the render cache of the pane's owner, so ViewModel must be set before
				// this is read.
				return this.ViewModel.Owner.RenderCache;
			}
		}

		#endregion RenderCache

		#endregion Properties

		#region Methods

		#region Render

		/// <summary>
		/// Draws only underlines; the text itself belongs to the subclass visuals. Edges are scaled
		/// by the zoom level here, unlike the unscaled positions PerformLayout hands to the
		/// visuals.
		/// </summary>
		internal override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.ViewModel;

			if (null == pane)
				return;

			// Every underline stroke is drawn with this column-region pixel size.
			double sharedPixelSizeX = pane.ColumnScrollRegion.PixelSizeX;

			double hPadding = elementDpiOffset.X;
			double vPadding = elementDpiOffset.Y;

			SpreadsheetColumnScrollRegion columnScrollRegion = pane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rowScrollRegion = pane.RowScrollRegion;
			double zoomLevel = columnScrollRegion.ZoomLevel;
			double dpiScaleFactor = dpi.LogicalToDevicePixelFactor;
			// The DPI factor acts as the one-pixel step for nudging edges and as the thinnest
			// allowed stroke.
			double unaryPixel = dpiScaleFactor;

			// Negated, so subtracting it below adds the horizontal padding.
			double xTranslation = -hPadding;

			Color actualFontColor = Infragistics.Documents.Excel.Utilities.ColorEmpty;

			foreach (KeyValuePair<SpreadsheetCellValueInfo, TVisual> visualPair in this._cellValueVisuals)
			{
				SpreadsheetCellValueInfo info = visualPair.Key;
				AccountingUnderlineInfo underlineInfo = info.UnderlineInfo;
				if (null == underlineInfo)
					continue;

				// Draw underline

				int lineCount = (underlineInfo.IsSingle) ? 1 : 2;

				// A Fill-aligned value measures its underline against the start column only; other
				// values span through the trailing edge of their end column.
				double x = renderRect.X + columnScrollRegion.GetRelativeOffset(info.StartColumnIndex, true) * zoomLevel;
				double xEnd = renderRect.X + columnScrollRegion.GetRelativeOffset(
					info.HorizontalAlignment != HorizontalCellAlignment.Fill ? info.EndColumnIndex : info.StartColumnIndex, false) * zoomLevel;
				double y = renderRect.Y + rowScrollRegion.GetRelativeOffset(info.StartRowIndex, true) * zoomLevel;
				double yEnd = renderRect.Y + rowScrollRegion.GetRelativeOffset(info.EndRowIndex, false) * zoomLevel;
				double cellWidth = xEnd - x;

				y = y + info.TopIndent * zoomLevel;
				yEnd = yEnd - info.BottomIndent * zoomLevel;

				// The underline hugs the text only when clipping to text is requested, text exists
				// and its zoomed width is narrower than the cell span. Otherwise it runs across
				// the cell.
				bool isUnderlineDontClipText = (underlineInfo.ClipToTextArea && null != info.FormattedText &&
					info.FormattedText.Width * zoomLevel < cellWidth);

				// Never below 1: a thickness of 3 gives 2, and a thickness of 1 gives 1 rather
				// than 0.67.
				double thicknessUnit = Math.Max(underlineInfo.Thickness / 1.5, 1d);

				if (isUnderlineDontClipText)
				{
					x = x + info.LeftIndent * zoomLevel;
					xEnd = xEnd - info.RightIndent * zoomLevel;
					cellWidth = info.FormattedText.Width * zoomLevel;
					switch (info.HorizontalAlignment)
					{
						case HorizontalCellAlignment.Center:
						case HorizontalCellAlignment.Justify:
						case HorizontalCellAlignment.CenterAcrossSelection:
						case HorizontalCellAlignment.Distributed:
							// Centers the text width in the indented span: x=10, xEnd=110 and
							// width 40 give x=40, xEnd=80.
							x = x + (xEnd - x) / 2d - cellWidth / 2d;
							xEnd = x + cellWidth;
							break;
						case HorizontalCellAlignment.Right:
							xEnd = xEnd - unaryPixel;
							x = xEnd - cellWidth;
							break;
						default:
							xEnd = x + cellWidth;
							break;
					}
				}
				else
				{
					// A full-cell underline is pulled in by one pixel on the right and by
					// thicknessUnit at both ends.
					xEnd = xEnd - unaryPixel;
					x = x + thicknessUnit;
					xEnd = xEnd - thicknessUnit;
				}

				x = dpi.SnapUp(x) - xTranslation;
				xEnd = dpi.SnapUp(xEnd) - xTranslation;

				double cellActualThickness = underlineInfo.Thickness * zoomLevel;
				// The gap between strokes, which is also the stroke width, is a third of the
				// zoomed thickness.
				double lineInterval = cellActualThickness;
				lineInterval /= 3;

				// Snaps the interval to a multiple of the pixel step. The remainder is dropped
				// when it is below half the interval, and the interval rounds up otherwise. With
				// step 1, 1.67 becomes 1.0 and 0.67 becomes 1.0.
				double intervalMod = lineInterval % unaryPixel;
				if (intervalMod != 0)
				{
					lineInterval += intervalMod < lineInterval / 2 ? -intervalMod : unaryPixel - intervalMod;
				}

				if (lineInterval < unaryPixel)
					lineInterval = unaryPixel;

				// Spans no wider than two intervals get no underline.
				if (cellWidth > lineInterval * 2)
				{
					actualFontColor = info.Foreground;

					double gridOffset = lineInterval / 2;
					double valueHeight = info.ValueHeightForUnderline * zoomLevel;
					double convYEnd;
					// Picks the text baseline. Top uses the top plus the value height, Center uses
					// the middle plus half the value height minus one pixel, and any other
					// alignment uses the bottom minus the zoomed thickness.
					switch (info.VerticalAlignment)
					{
						case VerticalCellAlignment.Top:
							convYEnd = y + valueHeight;
							break;
						case VerticalCellAlignment.Center:
							convYEnd = y + (yEnd - y) / 2d + valueHeight / 2d - unaryPixel;
							break;
						default:
							convYEnd = yEnd - cellActualThickness;
							break;
					}

					// The snapped bottom serves as the clip limit; a stroke below it is skipped.
					yEnd = dpi.SnapUp(yEnd);

					if (lineCount == 1)
					{
						double yLine = dpi.SnapUp(convYEnd + lineInterval);
						// Moves the stroke up by half its width so it centers on the computed
						// line, then down by the vertical padding.
						yLine -= gridOffset - vPadding;
						if (yLine <= yEnd)
						{
							g.DrawLine(lineInterval, actualFontColor, sharedPixelSizeX, x, yLine, xEnd, yLine);
						}
					}
					else
					{
						// Double underline: the first stroke sits on the baseline and the second
						// two intervals lower, leaving a one-interval gap between them.
						double yLine = dpi.SnapUp(convYEnd);
						yLine -= gridOffset - vPadding;
						if (yLine <= yEnd)
						{
							g.DrawLine(lineInterval, actualFontColor, sharedPixelSizeX, x, yLine, xEnd, yLine);
						}

						yLine += lineInterval * 2;
						if (yLine <= yEnd)
						{
							g.DrawLine(lineInterval, actualFontColor, sharedPixelSizeX, x, yLine, xEnd, yLine);
						}
					}
				}
			}
		} 

		#endregion Render

		/// <summary>
		/// A live view of the dictionary values, so it reflects the latest PerformLayout.
		/// </summary>
		protected IEnumerable<TVisual> Visuals
		{
			get { return this._cellValueVisuals.Values; }
		}

		/// <summary>
		/// Only three kinds of change trigger a full relayout: a scroll offset,
		/// HideActiveCellContent on the pane, and a collection change of cell value infos. All
		/// other notifications are ignored.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo) 
        {
            bool performLayout = false;

            if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
            {
                performLayout = true;
            }
            else if (sender is SpreadsheetPane && property == "HideActiveCellContent")
            {
                performLayout = true;
            }
            else if (sender is IEnumerable<SpreadsheetCellValueInfo> && extraInfo is NotifyCollectionChangedEventArgs)
            {
                performLayout = true;
            }                

            if (performLayout)
            {
                InvalidateArrange();
                InvalidateRender();
                InvalidateLayout();
            }
        }
        /// <summary>
        /// Listener-shaped overload that forwards to the instance handler of the given layer.
        /// </summary>
        private void OnSubObjectPropertyChanged(SpreadsheetPaneCellValueLayerBase<TVisual> panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		protected void PerformLayout()
		{
			SpreadsheetPane pane = this.ViewModel;

			// The version rises on every layout pass, including the pass that clears everything.
			if (pane != null)
				pane.CellTextArrangeVersion++;

			// With no pane or no values, every visual goes and the dictionary is emptied.
			if (pane == null
				|| pane.CellValuesInternal.Count == 0)
			{
				// Need to remove all the visuals.
				this.RemoveAllVisuals();

				this._cellValueVisuals.Clear();
				return;
			}

			SpreadsheetCell? hideActiveCell = null;

			// When the active cell's content is hidden, infos whose value column and start row
			// match its upper-left cell are skipped in both passes. Their visual therefore ends up
			// recycled or removed.
			if (pane.HideActiveCellContent)
			{
				SpreadsheetCellRange range = pane.RowScrollRegion.ActiveSelection.ActiveCellAsRange;
				hideActiveCell = range.UpperLeft;
			}

			// Snapshots the current pairs so that matches can be moved back while everything else
			// stays as leftovers.
			Dictionary<SpreadsheetCellValueInfo, TVisual> existingVisuals =
				new Dictionary<SpreadsheetCellValueInfo, TVisual>(this._cellValueVisuals);

			this._cellValueVisuals.Clear();

			// First pass: infos still present with a non-null value keep their own visual. This
			// needs no new InitializeVisual call, only an offset update later.
			if (existingVisuals.Count > 0)
			{
				foreach (SpreadsheetCellValueInfo info in this.ViewModel.CellValuesInternal)
				{
					if (hideActiveCell.HasValue	&& info.ColumnIndexForValue == hideActiveCell.Value.Column && info.StartRowIndex == hideActiveCell.Value.Row)
						continue;

					if (info.Value == null)
						continue;

					// Move the existing visual to the new dictionary and remove it from the old one.
					TVisual visual;
					if (existingVisuals.TryGetValue(info, out visual))
					{
						this._cellValueVisuals.Add(info, visual);
						existingVisuals.Remove(info);
					}
				}
			}

			// Leftovers become a recycle pool that is consumed from its end.
			List<TVisual> existingVisualList = existingVisuals.Values.ToList();
			existingVisuals.Clear();
			int existingIndex = existingVisualList.Count - 1;

			double sharedPixelSizeX = pane.RowScrollRegion.PixelSizeX;

			foreach (SpreadsheetCellValueInfo info in this.ViewModel.CellValuesInternal)
			{
				if (info.Value == null)
					continue;

				if (hideActiveCell.HasValue && info.ColumnIndexForValue == hideActiveCell.Value.Column && info.StartRowIndex == hideActiveCell.Value.Row)
					continue;

				// No need in rendering empty TB's
				string stringValue = info.Value as string;
				if (stringValue != null && stringValue.Length == 0)
					continue;

				// Calculate the location of the text block
				double x = pane.ColumnScrollRegion.GetRelativeOffset(info.StartColumnIndex, true) + info.LeftIndent;
				double y = pane.RowScrollRegion.GetRelativeOffset(info.StartRowIndex, true) + info.TopIndent;
				double right = pane.ColumnScrollRegion.GetRelativeOffset(info.EndColumnIndex, false) - info.RightIndent - sharedPixelSizeX;

				double yEnd;

				TVisual visual;
				// Only infos without a kept visual are initialized with full bounds. They take the
				// last pooled visual, or a new one when the pool is empty.
				if (!this._cellValueVisuals.TryGetValue(info, out visual))
				{
					// Use any existing visual we may have to recycle.
					if (existingIndex >= 0)
					{
						visual = existingVisualList[existingIndex];
						existingVisualList.RemoveAt(existingIndex--);
					}
					else
					{
						visual = this.CreateVisual();
					}

					this._cellValueVisuals[info] = visual;
					yEnd = pane.RowScrollRegion.GetRelativeOffset(info.EndRowIndex, false) - info.BottomIndent - sharedPixelSizeX;

					this.InitializeVisual(visual, info, x, y, right, yEnd);
				}

				// Right-aligned text whose indents push right past x is anchored at right: x=50
				// and right=45 give x=45.
				if (info.HorizontalAlignment == HorizontalCellAlignment.Right && right < x)
					x = right;

				// Every laid-out visual, kept or new, gets its offset refreshed, which moves it
				// after scrolling.
				this.InitializeVisualOffset(visual, x, y);
			}

			// Remove any remaining visuals since they were associated with values that have since been removed.
			for (int i = 0, count = existingVisualList.Count; i < count; i++)
				this.RemoveVisual(existingVisualList[i]);
		} 

		/// <summary>
		/// Makes a fresh visual when the recycle pool is empty.
		/// </summary>
		protected abstract TVisual CreateVisual();

		/// <summary>
		/// Sets up a new or recycled visual for an info within the given unscaled bounds.
		/// </summary>
		protected abstract void InitializeVisual(TVisual visual, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom);

		/// <summary>
		/// Moves a visual to its top-left position; this is called on every layout pass.
		/// </summary>
		protected abstract void InitializeVisualOffset(TVisual visual, double left, double top);

		/// <summary>
		/// Drops all visuals at once, which is used when the pane is gone or has no values.
		/// </summary>
		protected abstract void RemoveAllVisuals();

		protected abstract void RemoveVisual(TVisual visual);

		#endregion Methods

		private readonly IPropertyChangeListener _listener;

		private readonly Dictionary<SpreadsheetCellValueInfo, TVisual> _cellValueVisuals;
	}
}
