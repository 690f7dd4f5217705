/*
 * While a column or row is being resized, draws a guide line across the pane at that item's
 * leading edge. When the region reports the dragged edge, it draws a second line there. The column
 * region is checked before the row region. Render records in _hasVisuals whether lines were drawn,
 * so scroll offset changes cause a repaint only while guides are showing, whereas resize-state
 * changes on a scroll region always do. On unload the listener is detached from the pane and both
 * scroll regions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Editors;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Primitives;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Represents the layer that draws user interaction overlays onto a <see cref="SpreadsheetPane"/>.
	/// </summary> 
	internal class SpreadsheetPaneInteractionOverlayLayer : SpreadsheetRendererElementLayer<SpreadsheetPane>
	{
		#region Overrides

		#region LayerType

		internal override RenderLayerType LayerType
		{
			get
			{
				return RenderLayerType.Foreground;
			}
		}

		#endregion LayerType

		#region OnUnloadedOverride

		protected override void OnUnloadedOverride()
		{
			base.OnUnloadedOverride();

			SpreadsheetPane pane = this.ViewModel;
			if (pane != null)
			{
				SpreadsheetUtilities.RemoveListener(pane, this._listener);
				SpreadsheetUtilities.RemoveListener(pane.ColumnScrollRegion, this._listener);
				SpreadsheetUtilities.RemoveListener(pane.RowScrollRegion, this._listener);
			}
		}

		#endregion OnUnloadedOverride

		#region RenderCache

		internal override SpreadsheetRenderCache RenderCache
		{
			get
			{
				return this.ViewModel.Owner.RenderCache;
			}
		}

		#endregion RenderCache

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

			SpreadsheetColumnScrollRegion columnRegion = pane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rowRegion = pane.RowScrollRegion;
			
			// The column region wins when both report an item being resized.
			SpreadsheetScrollRegion resizingRegion = columnRegion.ItemBeingResized != null
				? columnRegion as SpreadsheetScrollRegion
				: rowRegion.ItemBeingResized != null
					? rowRegion 
					: null;
			
			// Read by the change handler to decide whether scrolling needs a repaint.
			this._hasVisuals = resizingRegion != null;

			if (resizingRegion != null)
			{
				// Negated, so subtracting these below adds the element offset.
				double hPadding = -elementDpiOffset.X;
				double vPadding = -elementDpiOffset.Y;

				bool isRowHeader = resizingRegion.IsRowHeader;
				double zoomLevel = resizingRegion.ZoomLevel;

				// Leading edge of the resized item in zoomed units.
				double translation = resizingRegion.GetRelativeOffset(resizingRegion.ItemBeingResized.Value, true) * zoomLevel;

				// The line starts as the whole rectangle and one axis is then collapsed, so it
				// spans the full pane.
				double x = renderRect.X;
				double y = renderRect.Y;
				double x2 = renderRect.Right;
				double y2 = renderRect.Bottom;
				double sharedPixelSizeX = resizingRegion.PixelSizeX;

				double unzoomedIntenseThickness = 0;

				// we offset here , otherwise the drawing is missing a pixel
				x = dpi.SnapUp(x) - hPadding;
				y = dpi.SnapUp(y) - vPadding;
				x2 = dpi.SnapUp(x2) - hPadding;
				y2 = dpi.SnapUp(y2) - vPadding;

				// Row-header regions use the active border brush and others use the inactive one.
				SpreadsheetResourceId brushId = isRowHeader ? SpreadsheetResourceId.ActiveRegionBorder : SpreadsheetResourceId.InactiveRegionBorder;

				CellBorderPen penStyle = CellBorderPen.Thin;
				// Half a thin pen's thickness centers the stroke on the edge.
				unzoomedIntenseThickness = SpreadsheetUtilities.GetPenThickness(penStyle, sharedPixelSizeX) / 2;
				// A row resize gives a horizontal line; a column resize gives a vertical one.
				if (isRowHeader)
				{
					y2 = y = dpi.SnapUp(translation + renderRect.Y) - vPadding - unzoomedIntenseThickness;
				}
				else
				{
					x2 = x = dpi.SnapUp(translation + renderRect.X) - hPadding - unzoomedIntenseThickness;
				}

				g.DrawLine(penStyle, brushId, sharedPixelSizeX, x, y, x2, y2);

				double resizingRelativeEdge = resizingRegion.ItemBeingResizedRelativeEdge;
				// NaN means no dragged edge, so only the leading line is drawn. Otherwise the edge
				// is zoomed and gets its own line.
				if (!Double.IsNaN(resizingRelativeEdge))
				{
					resizingRelativeEdge *= zoomLevel;
					if (isRowHeader)
					{
						y2 = y = dpi.SnapUp(resizingRelativeEdge + renderRect.Y) - vPadding - unzoomedIntenseThickness;
					}
					else
					{
						x2 = x = dpi.SnapUp(resizingRelativeEdge + renderRect.X) - hPadding - unzoomedIntenseThickness;
					}
					g.DrawLine(penStyle, brushId, sharedPixelSizeX, x, y, x2, y2);
				}
			}
		} 

		#endregion Render

		#region OnSubObjectPropertyChanged

		/// <summary>
		/// Offset changes matter only while guides are visible, and ItemBeingResized or
		/// ItemBeingResizedRelativeEdge changes always matter.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool doRender = false;

			if (sender is SpreadsheetScrollInfo)
			{
				if (string.IsNullOrEmpty(property) ||
					property == "Offset")
				{
					if (this._hasVisuals)
					{
						doRender = true;
					}
				}
			}

			if (sender is SpreadsheetScrollRegion)
			{
				if (property == "ItemBeingResized" || property == "ItemBeingResizedRelativeEdge")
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
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneInteractionOverlayLayer panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		} 

		#endregion // OnSubObjectPropertyChanged

		#endregion // Overrides

		private IPropertyChangeListener _listener;

		private bool _hasVisuals;
	}
}
