using System;
using System.Windows.Controls;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// This object is responsible to represent one row in <see cref="XamPivotGrid"/> control.
	/// </summary>
	public abstract class PivotRowBase : RecyclingContainer<PivotCellsPanel>
	{
		/// <summary>
		/// Initializes a new instance of the PivotRowBase class.
		/// </summary>
		/// <param name="gridLayout">The gridLayout which owns the <see cref="PivotRowBase"/>.</param>
		protected internal PivotRowBase(PivotGridLayout gridLayout)
		{
			this.GridLayout = gridLayout;
		}

		/// <summary>
		/// Gets a value indicating whether the selection is allowed for the specific row.
		/// </summary>
		public virtual bool AllowSelection
		{
			get
			{
				// Base rows never take part in selection; PivotDataRow overrides this to return
				// true.
				return false;
			}
		}

		/// <summary>
		/// Gets a <see cref="PivotGridLayout"/> which owns this <see cref="PivotRowBase"/>.
		/// </summary>
		public PivotGridLayout GridLayout { get; private set; }

		/// <summary>
		/// Gets the actual control which is used to represent the actual visual.
		/// </summary>
		public PivotCellsPanel Control { get; protected set; }

		private double _height;

		/// <summary>
		/// Gets or sets the specific <see cref="PivotRowBase"/> height.
		/// </summary>
		public double Height
		{
			get
			{
				return this._height;
			}
			set
			{
				// Raises "Height" only on a real change, so assigning the same height causes no
				// notification or relayout.
				if (this._height != value)
				{
					this._height = value;
					this.OnPropertyChanged("Height");
				}
			}
		}

		/// <summary>
		/// Gets the cell collection of the specific <see cref="PivotRowBase"/>.
		/// </summary>
		protected internal virtual PivotCellCollection VisibleCells
		{
			get
			{
				// Base rows expose no cells; callers must handle null here.
				return null;
			}
		}

		/// <summary>
		/// Gets a value indicating if the row is being hovered over.
		/// </summary>
		protected internal virtual PivotRowHoverType ResolveRowHover
		{
			get
			{
				return PivotRowHoverType.None;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the mouse is over the current <see cref="PivotRowBase"/> instance.
		/// </summary>
		public bool IsMouseOver { get; protected internal set; }

		/// <summary>
		/// Gets a value indicating whether the current <see cref="PivotRowBase"/> instance 
		/// is located in the active cell.
		/// </summary>
		public bool IsActive { get; protected internal set; }

		/// <summary>
		/// Position of the row on the result row axis; used as the first index into the result cell
		/// matrix.
		/// </summary>
		internal int Index { get; set; }

		/// <summary>
		/// Returns crated instance of the <see cref="PivotCellsPanel"/> instance. 
		/// This method is called <see cref="RecyclingManager"/>, if there are no 
		/// released or recycled elements available.
		/// </summary>
		protected override PivotCellsPanel CreateInstanceOfRecyclingElement()
		{
			return new PivotCellsPanel();
		}
	}
}
