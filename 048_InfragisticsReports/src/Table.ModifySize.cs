/*
 * Resizes the table by spreading the size change evenly over its rows or columns, then passes the
 * new pixel size to the base class. Every overload funnels into the pixel-and-unit version. If a
 * change would push any row or column below zero, the method returns with nothing changed.
 */
using System;
using System.Linq;
using Infragistics.Models.Presentation;

namespace Infragistics.Reports
{
	internal partial class Table
	{
		public override void ModifyHeight(double newHeight)
		{
			ModifyHeight(newHeight, this.Height.Unit);
		}

		public void ModifyHeight(Measure newHeight)
		{
			this.ModifyHeight(newHeight.InPixels, newHeight.Unit);
		}

		public void ModifyHeight(double newHeightInPixels, Unit newUnit)
		{
			var rows = this.GetRows().ToList();

			double oldBorder = this.BorderThickness.Top.InPixels + this.BorderThickness.Bottom.InPixels;

			// A table no taller than its border shares the space beyond the border among its rows.
			// If both the old and new heights are within the border, no row changes.
			if (this.Height.InPixels <= oldBorder && newHeightInPixels >= oldBorder)
			{
				double addedHeight = newHeightInPixels - oldBorder;
				double heightIncrease = addedHeight / (this.GetRows().Count());

				bool canResize = CanResizeRows(heightIncrease);

				if (!canResize)
					return;
				
				foreach (var row in rows)
				{
					row.Height = row.Height.IncreaseBy(heightIncrease).ConvertTo(newUnit);
				}
			}
			else if (this.Height.InPixels > oldBorder)
			{
				// Example: Height 100, rows 40 and 60, new height 120: each row gains 10. A new
				// height of 10 would need -45 per row, driving the 40 row negative, so nothing
				// changes.
				var amountOfRows = rows.Count;

				double increaseInHeight = newHeightInPixels - this.Height.InPixels;
				double valueToBeReducedPerRow = increaseInHeight / amountOfRows;

				bool canResize = CanResizeRows(valueToBeReducedPerRow);

				if (!canResize)
					return;

				foreach (var row in rows)
				{
					row.Height = row.Height.IncreaseBy(valueToBeReducedPerRow).ConvertTo(newUnit);
				}
			}

			// The unit is converted before base.ModifyHeight receives the pixel value.
			if (this.Height.Unit != newUnit)
				this.Height = this.Height.ConvertTo(newUnit);

			base.ModifyHeight(newHeightInPixels);
		}

		public override void ModifyWidth(double newWidth)
		{
			ModifyWidth(newWidth, this.Width.Unit);
		}

		public void ModifyWidth(Measure newWidth)
		{
			this.ModifyWidth(newWidth.InPixels, newWidth.Unit);
		}

		public void ModifyWidth(double newWidthInPixels, Unit newUnit)
		{
			double oldBorder = this.BorderThickness.Left.InPixels + this.BorderThickness.Right.InPixels;

			// Same rules as for height, except that the collapsed case needs a new width strictly
			// above the border.
			if (this.Width.InPixels <= oldBorder && newWidthInPixels > oldBorder)
			{
				double addedWith = newWidthInPixels - oldBorder;
				double widthIncrease = addedWith / this.Columns.Count;

				bool canResize = CanResizeColumns(widthIncrease);

				if (!canResize)
					return;

				foreach (var column in this.Columns)
				{
					column.Width = column.Width.IncreaseBy(widthIncrease).ConvertTo(newUnit);
				}
			}
			else if (this.Width.InPixels > oldBorder)
			{
				var amountOfColumns = this.Columns.Count;

				double increaseInWidth = newWidthInPixels - this.Width.InPixels;
				double valueToBeReducedPerColumn = increaseInWidth / amountOfColumns;

				bool canResize = CanResizeColumns(valueToBeReducedPerColumn);

				if (!canResize)
					return;

				foreach (var column in this.Columns)
				{
					column.Width = column.Width.IncreaseBy(valueToBeReducedPerColumn).ConvertTo(newUnit);
				}
			}

			base.ModifyWidth(newWidthInPixels);
		}
	}
}
