/*
 * Draws the gridlines of a pane as runs of horizontal and vertical segments. A run breaks wherever
 * a cell fill, a border, or one value spanning both sides of the line would cover it. It reads the
 * pane's cell value array, gridline pen and cell fill array, plus relative row and column
 * positions from the scroll regions. Nothing is drawn when any of these is missing, when there are
 * no rows or columns, or when zoom is below 0.4. The listener invalidates rendering when the pane
 * reports a CellValueArray or GridlinePen change, and it is detached on unload.
 */
using System;
using System.Windows;
using Infragistics;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Collections;
using Infragistics.Controls.Primitives;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Represents the layer that draws the gridlines that belong to a <see cref="SpreadsheetPane"/>.
	/// </summary>
	internal class SpreadsheetPaneGridlineLayer : SpreadsheetRendererElementLayer<SpreadsheetPane>
	{
		#region Constructor

		public SpreadsheetPaneGridlineLayer(SpreadsheetPane pane, IRendererElementLayerView<SpreadsheetPane, ISpreadsheetGraphics> view)
			: base(pane, view, PredefinedSpreadsheetLayers.Gridlines)
		{
			this._listener = new PropertyChangeListener<SpreadsheetPaneGridlineLayer>(this, OnSubObjectPropertyChanged, false);
			SpreadsheetUtilities.AddListener(pane, this._listener, true);
		}

		#endregion Constructor

		#region Method Overrides

		#region INativeElement

		internal override RenderLayerType LayerType
		{
			get
			{
				return RenderLayerType.Borders;
			}
		}

		#endregion

		#region OnUnloadedOverride

		protected override void OnUnloadedOverride()
		{
			base.OnUnloadedOverride();

			SpreadsheetPane pane = this.ViewModel;
			if (pane != null)
			{
				SpreadsheetUtilities.RemoveListener(pane, this._listener);
			}
		}

		#endregion OnUnloadedOverride

		#endregion Method Overrides

		#region Properties.Public.Overrides

		#region RenderCache

		internal override SpreadsheetRenderCache RenderCache
		{
			get
			{
				return this.ViewModel.Owner.RenderCache;
			}
		}

		#endregion RenderCache

		#endregion Properties.Public.Overrides

		#region Methods

		#region Render

		/// <summary>
		/// To be overridden by ISpreadsheetRenderers that want to draw their layers onto the drawing context.
		/// </summary>
		/// <param name="g">The rendering surface.</param>
		/// <param name="dpi">Information about the DPI of the monitor.</param>
		/// <param name="renderRect">The rectangle that represents the 2D space to render in.</param>
		/// <param name="elementDpiOffset">The amount to adjust the space to account for the Left, Top spacing.</param>
		internal override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.ViewModel;

			MDList<SpreadsheetCellValueInfo> cellValueArray = pane.CellValueArray;
			SpreadsheetGridLinePen gridLinePen = pane.GridlinePen;
			SpreadsheetCellRenderInfoArray cellFillList = pane.CellFillArray;

			// Each array holds one more boundary than there are visible items. The first loop
			// draws a horizontal line under each row, the second a vertical line right of each
			// column.
			double[] rowRelativeHeights = pane.RowScrollRegion.GetRelativeItemPositions(true, false);
			double[] columnRelativeWidths = pane.ColumnScrollRegion.GetRelativeItemPositions(true, false);
			int vertLineCount = rowRelativeHeights.Length - 1;
			int horzLineCount = columnRelativeWidths.Length - 1;

			if (cellValueArray != null
				&& gridLinePen != null
				&& vertLineCount > 0
				&& horzLineCount > 0
				&& pane.RowScrollRegion.ZoomLevel >= .4)
			{
				double sharedPixelSizeX = pane.RowScrollRegion.PixelSizeX;

				// Half a thin pen's thickness centers each stroke on its boundary.
				double unzoomedIntenseThickness = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Thin, sharedPixelSizeX);
				unzoomedIntenseThickness /= 2;

				double hPadding = elementDpiOffset.X;
				double vPadding = elementDpiOffset.Y;

				double dpiScaleFactor = dpi.LogicalToDevicePixelFactor;
				double doubleDPIScale = dpiScaleFactor * 2;

				double xTranslation = -hPadding;
				// Horizontal lines shift up by half the thickness and down by the padding.
				double yTranslation = unzoomedIntenseThickness - vPadding;

				for (int i = 0; i < vertLineCount; i++)
				{
					// Boundary between visible rows i+1 and i+2 in the fill and value arrays.
					double y = dpi.SnapUp(rowRelativeHeights[i + 1] + renderRect.Y) - yTranslation;

					// Index into the column positions where the open run began, or -1 when no run
					// is open. hMod nudges that start.
					int lineStart = -1;
					double hMod = 0; // horizontal line modifier due to gridline thickness

					for (int j = 1; j <= horzLineCount; j++)
					{
						// A background on either side, a top border on the cell below, a left
						// border on either row, or one value info shared by both rows each mark
						// column j as covered.
						bool hasBackground = cellFillList[i + 1, j].Background != null
							|| cellFillList[i + 2, j].Background != null;

						bool topBorder = cellFillList[i + 2, j].TopBorderStyle != CellBorderLineStyle.None;
						bool leftBorder = cellFillList[i + 1, j].LeftBorderStyle != CellBorderLineStyle.None
							|| cellFillList[i + 2, j].LeftBorderStyle != CellBorderLineStyle.None;

						bool exRows = cellValueArray[i + 1, j] != null && cellValueArray[i + 1, j] == cellValueArray[i + 2, j];

						// A left border only interrupts a run that is already open. The other
						// conditions also keep a run from starting.
						if ((hasBackground || topBorder || lineStart >= 0 && leftBorder) || exRows)
						{
							if (lineStart >= 0)
							{
								// The end backs off two pixel steps before a left border thicker
								// than 1, and one step before a thin left border, a background or
								// a top border. It backs off nothing when the block is only a
								// spanning value.
								double hModOffset = 0;
								double verticalLinesLeftThickness = 0;
								if (leftBorder)
								{
									verticalLinesLeftThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j].LeftBorderStyle),
										SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 2, j].LeftBorderStyle));

									if (verticalLinesLeftThickness > 1)
									{
										hModOffset = -doubleDPIScale;
									}
									else
									{
										hModOffset = -dpiScaleFactor;
									}
								}
								else
								{
									if (hasBackground || topBorder)
									{
										hModOffset = -dpiScaleFactor;
									}
								}

								// Closes the run at the left edge of column j. For example, with
								// columns 1-5 and column 3 filled, this draws from position 0 to
								// position 2 minus one step, and a new run then starts at position
								// 3.
								g.DrawLine(gridLinePen, sharedPixelSizeX,
									dpi.SnapUp(columnRelativeWidths[lineStart] + hMod + renderRect.X) - xTranslation, y,
									dpi.SnapUp(columnRelativeWidths[j - 1] + hModOffset + renderRect.X) - xTranslation, y);

								// When only a left border caused the break, the run resumes at the
								// same boundary. It starts one unit later past borders thicker
								// than 2.
								if (leftBorder && (!topBorder && !exRows && !hasBackground))
								{
									lineStart = j - 1;
									if (verticalLinesLeftThickness <= 2)
										hMod = 0;
									else
										hMod = 1;
								}
								else
								{
									lineStart = -1;
									hMod = 0;
								}
							}
						}
						else if (lineStart < 0)
						{
							lineStart = j - 1;
							if (leftBorder && Math.Max(SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j].LeftBorderStyle),
								SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 2, j].LeftBorderStyle)) > 2)
							{
								hMod = 1;
							}
							else
							{
								hMod = 0;
							}
						}
					}

					// A run still open reaches the right edge of the last column.
					if (lineStart >= 0)
					{
						g.DrawLine(gridLinePen, sharedPixelSizeX,
							dpi.SnapUp(columnRelativeWidths[lineStart] + hMod + renderRect.X) - xTranslation, y,
							dpi.SnapUp(columnRelativeWidths[horzLineCount] + renderRect.X) - xTranslation, y);
					}
				}

				// Vertical pass with the roles swapped: half the thickness shifts lines left, and
				// the vertical padding is added.
				xTranslation = unzoomedIntenseThickness - hPadding;
				yTranslation = -vPadding;
				for (int j = 1; j <= horzLineCount; j++)
				{
					double x = dpi.SnapUp(columnRelativeWidths[j] + renderRect.X) - xTranslation;

					int lineStart = -1;
					double vMod = 0; // vertical line modifier due to gridline thickness

					for (int i = 0; i < vertLineCount; i++)
					{
						bool hasBackground = cellFillList[i + 1, j].Background != null
							|| cellFillList[i + 1, j + 1].Background != null;

						bool leftBorder = cellFillList[i + 1, j + 1].LeftBorderStyle != CellBorderLineStyle.None;
						bool topBorder = cellFillList[i + 1, j].TopBorderStyle != CellBorderLineStyle.None
							|| cellFillList[i + 1, j + 1].TopBorderStyle != CellBorderLineStyle.None;

						// One value info shared by columns j and j+1 covers the line between them.
						bool exRows = cellValueArray[i + 1, j] != null && cellValueArray[i + 1, j] == cellValueArray[i + 1, j + 1];

						if ((hasBackground || leftBorder || lineStart >= 0 && topBorder) || exRows)
						{
							if (lineStart >= 0)
							{
								double vModOffset = 0;
								double horizontalLinesUpperThickness = 0;
								if (topBorder)
								{
									horizontalLinesUpperThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j].TopBorderStyle),
										SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j + 1].TopBorderStyle));

									if (horizontalLinesUpperThickness > 1)
									{
										vModOffset = -doubleDPIScale;
									}
									else
									{
										vModOffset = -dpiScaleFactor;
									}
								}
								else
								{
									if (hasBackground || leftBorder)
									{
										vModOffset = -dpiScaleFactor;
									}
								}

								g.DrawLine(gridLinePen, sharedPixelSizeX, x,
									dpi.SnapUp(rowRelativeHeights[lineStart] + vMod + renderRect.Y) - yTranslation, x,
									dpi.SnapUp(rowRelativeHeights[i] + vModOffset + renderRect.Y) - yTranslation);

								// Resuming after a top-border break also requires that the
								// right-hand cell has no left border.
								if (topBorder && ((!leftBorder && !exRows && !hasBackground) && cellFillList[i + 1, j + 1].LeftBorderStyle == CellBorderLineStyle.None))
								{
									lineStart = i;
									if (horizontalLinesUpperThickness <= 2)
										vMod = 0;
									else
										vMod = 1;
								}
								else
								{
									lineStart = -1;
									vMod = 0;
								}
							}
						}
						else if (lineStart < 0)
						{
							lineStart = i;
							if (topBorder && Math.Max(SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j].TopBorderStyle),
								SpreadsheetUtilities.GetBorderThickness(cellFillList[i + 1, j + 1].TopBorderStyle)) > 2)
							{
								vMod = 1;
							}
							else
							{
								vMod = 0;
							}
						}
					}

					if (lineStart >= 0)
					{
						// A run still open reaches the bottom of the last row.
						g.DrawLine(gridLinePen, sharedPixelSizeX, x,
							dpi.SnapUp(rowRelativeHeights[lineStart] + vMod + renderRect.Y) - yTranslation, x,
							dpi.SnapUp(rowRelativeHeights[vertLineCount] + renderRect.Y) - yTranslation);
					}
				}
			}
		} 

		#endregion Render

		#endregion Methods

		/// <summary>
		/// Only CellValueArray and GridlinePen changes on the pane cause a repaint.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool doRender = false;

			if (sender is SpreadsheetPane)
			{
				if (property == "CellValueArray" || property == "GridlinePen")
				{
					doRender = true;
				}
			}

			if (doRender)
			{
				this.InvalidateRender();
			}
		}
		/// <summary>
		/// Listener-shaped overload that forwards to the given layer's handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneGridlineLayer panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		private IPropertyChangeListener _listener;
	}
}
