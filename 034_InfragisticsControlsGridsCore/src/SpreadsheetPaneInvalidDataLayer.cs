/*
 * Draws an ellipse around each visible cell flagged in the pane's invalid cell array. A merged
 * cell is circled once around its whole area. Cell bounds come from the scroll regions' relative
 * positions, or for merged cells from the merge's start and end rows and columns scaled by zoom. A
 * repaint is requested on scroll offset changes, on InvalidCellArray changes on the pane, on
 * ResourceProvider changes on a scroll region, and on ResourceVersion changes on a resource
 * provider. On unload the listener is detached from the pane and both scroll infos.
 */
using Infragistics;
using Infragistics.Controls.Editors;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Collections;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Primitives;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Arranges Invalid Data elements that belong to an instance of <see cref="SpreadsheetPane"/>.
	/// </summary>
	internal class SpreadsheetPaneInvalidDataLayer : SpreadsheetRendererElementLayer<SpreadsheetPane>
	{
		internal override RenderLayerType LayerType
		{
			get
			{
				return RenderLayerType.Foreground;
			}
		}

		#region OnUnloadedOverride

		protected override void OnUnloadedOverride()
		{
			base.OnUnloadedOverride();

			SpreadsheetPane pane = this.ViewModel;
			if (pane != null)
			{
				SpreadsheetUtilities.RemoveListener(pane, this._listener);
				SpreadsheetUtilities.RemoveListener(pane.ColumnScrollRegion.ScrollInfo, this._listener);
				SpreadsheetUtilities.RemoveListener(pane.RowScrollRegion.ScrollInfo, this._listener);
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
		internal override void Render(ISpreadsheetGraphics g, PixelConverter dpi, System.Windows.Rect renderRect, System.Windows.Point elementDpiOffset)
		{
			SpreadsheetPane pane = this.ViewModel;
			MDBitArray invalidList = pane.InvalidCellArray;
			MDList<SpreadsheetCellValueInfo> cellValueArray = pane.CellValueArray;
			SpreadsheetColumnScrollRegion columnRegion = pane.ColumnScrollRegion;
			SpreadsheetRowScrollRegion rowRegion = pane.RowScrollRegion;

			SpreadsheetCellValueInfo info;

			// One more boundary than visible items; cells are addressed 1-based, so cell (i, j)
			// lies between entries i-1 and i, and j-1 and j.
			double[] rowRelativeHeights = rowRegion.GetRelativeItemPositions(true, false);
			double[] columnRelativeWidths = columnRegion.GetRelativeItemPositions(true, false);
			int rowCount = rowRelativeHeights.Length - 1;
			int columnCount = columnRelativeWidths.Length - 1;

			double zoomLevel = rowRegion.ZoomLevel;

			if (rowCount > 0 && columnCount > 0)
			{
				SpreadsheetResourceId brushId = SpreadsheetResourceId.InvalidDataBorder;

				double hPadding = -elementDpiOffset.X;
				double vPadding = -elementDpiOffset.Y;

				CellBorderPen penStyle = CellBorderPen.Medium;
				// Medium pen thickness, scaled by zoom.
				double unzoomedIntenseThickness = SpreadsheetUtilities.GetPenThickness(penStyle, columnRegion.PixelSizeX) * zoomLevel;

				for (int i = 1; i <= rowCount; i++)
				{
					// Rows with no flags are skipped entirely.
					if (invalidList.HasRow(i))
					{
						// Rows absent from the value array are treated as having no value info.
						bool isRow = cellValueArray.HasRow(i);

						for (int j = 1; j <= columnCount; j++)
						{
							if (invalidList[i, j])
							{
								double left;
								double right;
								double top;
								double bottom;

								info = isRow ? cellValueArray[i, j] : null;

								if (info != null && info.IsMergedCell)
								{
									// A merged cell is drawn only at its first flagged cell. It is
									// skipped when the cell above or to the left shares the same
									// info.
									if (!(i > 1 && cellValueArray[i - 1, j] == info || j > 1 && cellValueArray[i, j - 1] == info))
									{
										left = columnRegion.GetRelativeOffset(info.StartColumnIndex, true) * zoomLevel + renderRect.X;
										right = columnRegion.GetRelativeOffset(info.EndColumnIndex, false) * zoomLevel + renderRect.X;
										top = rowRegion.GetRelativeOffset(info.StartRowIndex, true) * zoomLevel + renderRect.Y;
										bottom = rowRegion.GetRelativeOffset(info.EndRowIndex, false) * zoomLevel + renderRect.Y;
									}
									else
									{
										continue;
									}
								}
								else
								{
									left = columnRelativeWidths[j - 1] + renderRect.X;
									right = columnRelativeWidths[j] + renderRect.X;
									top = rowRelativeHeights[i - 1] + renderRect.Y;
									bottom = rowRelativeHeights[i] + renderRect.Y;
								}

								//-1 offset for each dimension in order to get better hiding of the cell borders
								left = dpi.SnapUp(left - 1) - hPadding;
								top = dpi.SnapUp(top - 1) - vPadding;
								right = dpi.SnapUp(right) - hPadding;
								bottom = dpi.SnapUp(bottom) - vPadding;

								// The ellipse reaches 5 beyond the left and right edges and 2
								// above and below. A cell with left 100, right 164, top 40 and
								// bottom 60 gives an ellipse at (95, 38) that is 74 wide and 24
								// tall.
								g.DrawEllipse(unzoomedIntenseThickness, brushId,
									columnRegion.PixelSizeX,
									left - 5.0, top - 2.0,
									((right - left) + 5.0 + 5.0),
									((bottom - top) + 2.0 + 2.0));
							}
						}
					}
				}
			}
		} 

		#endregion Render

		#region OnSubObjectPropertyChanged

		/// <summary>
		/// Scroll offsets, the invalid cell array and resource changes each invalidate the render.
		/// A scroll region is checked for ResourceProvider before a resource provider is checked
		/// for ResourceVersion.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool doRender = false;

			if (sender is SpreadsheetScrollInfo)
			{
				if (string.IsNullOrEmpty(property) ||
					property == "Offset")
				{
					doRender = true;
				}
			}

			if (sender is SpreadsheetPane)
			{
				if (property == "InvalidCellArray")
				{
					doRender = true;
				}
			}

			if (sender is SpreadsheetScrollRegion)
			{
				if (property == "ResourceProvider")
				{
					doRender = true;
				}
			}
			else
				if (sender is ISpreadsheetResourceProvider)
				{
					if (property == "ResourceVersion")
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
		private static void OnSubObjectPropertyChanged(SpreadsheetPaneInvalidDataLayer panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		} 

		#endregion OnSubObjectPropertyChanged

		private IPropertyChangeListener _listener;
	}
}
