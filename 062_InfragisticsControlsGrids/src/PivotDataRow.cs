using System;
using System.Linq;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// This object is responsible to represent one row in DataPanel.
    /// </summary>
    public class PivotDataRow : PivotRowBase, IPivotSelectableItem, IDisposable
    {
		#region Members

		private PivotCellCollection _cells = null;
		private bool _isSelected = false;
		private bool _isTotalSet = false;
		private bool _isTotal = false;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the PivotDataRow class.
		/// </summary>
		/// <param name="gridLayout">The gridLayout which owns the <see cref="PivotDataRow"/>.</param>
		protected internal PivotDataRow(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
        }

		#endregion //Constructor 

		#region Base class overrides

		/// <summary>
		/// Gets a value indicating whether the selection is allowed for the specific row.
		/// </summary>
		public override bool AllowSelection
		{
			get
			{
				return true;
			}
		}

		#endregion //Base class overrides	
    
		#region Public properties

		/// <summary>
		/// Gets the cells of the current <see cref="PivotDataRow"/> instance.
		/// </summary>
		public virtual PivotCellCollection Cells
		{
			get
			{
				// Created lazily on first access and kept until Dispose; it is bound to the
				// layout's column collection at that moment.
				return this._cells ?? (this._cells = new PivotCellCollection(this, this.GridLayout.Columns));
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="ICell"/> objects stored in the current instance.
		/// </summary>
		public Collection<ICell> Data
		{
			// Builds a new collection on every read, one cell per column tuple, so cache the
			// result rather than reading it inside loops.
			get
			{
				Collection<ICell> data = new Collection<ICell>();

				// With no column axis the result is an empty collection, not null.
				if (this.GridLayout.Result.ColumnAxis != null)
				{
					ICell[,] cells = this.GridLayout.Result.Cells;
					for (int i = 0; i < this.GridLayout.Result.ColumnAxis.Tuples.Count; i++)
					{
						ICell cell = cells[this.Index, i];
						data.Add(cell);
					}
				}

				return data;
			}
		}

		/// <summary>
		/// Gets whether specified <see cref="PivotDataRow"/> represents total row in <see cref="XamPivotGrid"/>.
		/// </summary>
		public bool IsTotal
		{
			get
			{
				// Computed once and cached; the value is not recomputed if the row later moves
				// within DataRows.
				if (this._isTotalSet) return this._isTotal;

				this._isTotalSet = true;
				// Looks up this row's position with IndexOf on every first read, so the cost grows
				// with the number of rows.
				this._isTotal = this.GridLayout.RowHeaderCellsProvider.IsTotal(this.GridLayout.Grid.DataRows.IndexOf(this));

				return this._isTotal;
			}
		}

		/// <summary>
		/// Gets or sets whether specified <see cref="PivotDataRow"/> is selected.
		/// </summary>
		public virtual bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
			// The setter does not store the flag itself; the grid's select and unselect calls are
			// expected to report back through SetSelected.
			set
			{
				if (value)
				{
					this.GridLayout.Grid.SelectRow(this, PivotInvokeAction.Code, 1);
				}
				else
				{
					this.GridLayout.Grid.UnselectRow(this);
				}
			}
		}

		#endregion //Public properties

		#region Base class overrides

		/// <summary>
        /// Gets in <see cref="PivotCellCollection"/> which is currently visible.
        /// </summary>
        protected internal override PivotCellCollection VisibleCells
        {
            get
            {
                return this.Cells;
            }
        }

        /// <summary>
        /// Gets a value indicating if the row is being hovered over.
        /// </summary>
        protected internal override PivotRowHoverType ResolveRowHover
        {
            get
            {
                return this.GridLayout.Grid.RowHover;
            }
        }

		/// <summary>
		/// Callback from <see cref="IRecyclable"/> when the element is attached.
		/// </summary>
		/// <param name="element">The attached element.</param>
		protected override void OnElementAttached(PivotCellsPanel element)
		{
			// Control is assigned before OnAttached so the panel can read it from this row during
			// attachment.
			this.Control = element;
			this.Control.OnAttached(this);
		}

		/// <summary>
		/// Callback from <see cref="IRecyclable"/> when the element should be released.
		/// </summary>
		/// <param name="element">The released element.</param>
		protected override void OnElementReleased(PivotCellsPanel element)
		{
			// Control is cleared before the panel is told it was released, so the row no longer
			// points at a panel that may be reused elsewhere.
			if (element != null)
			{
				this.Control = null;
				element.OnReleased();
			}
		}

		#endregion //Base class overrides

		#region Methods

		/// <summary>
		/// Index is the column tuple position; an out-of-range value throws from the array access.
		/// </summary>
		internal ICell GetDataCell(int index)
		{
			return this.GridLayout.Result.Cells[this.Index, index];
		}

		#endregion //Methods

		#region IPivotSelectableItem Members

		/// <summary>
		/// Changes the value of IsSelected property.
		/// </summary>
		/// <param name="isSelected">The selection value to be set.</param>
		protected internal virtual void SetSelected(bool isSelected)
		{
			// Stores the state and repaints the scroll panel; this is the path the grid uses, and
			// it does not go back through SelectRow.
			this._isSelected = isSelected;
			this.GridLayout.Grid.InvalidateScrollPanel();
		}

		bool IPivotSelectableItem.IsSelected
		{
			get
			{
				return this.IsSelected;
			}
			set
			{
				this.IsSelected = value;
			}
		}

		void IPivotSelectableItem.SetSelected(bool isSelected)
		{
			this.SetSelected(isSelected);
		}

		#endregion //IPivotSelectableItem Members

		#region IDisposable Members

		/// <summary>
		/// Releases all dependencies between current <see cref="PivotDataRow"/> instance and resources used 
		/// by this instance.
		/// </summary>
		/// <param name="disposing">Indication of source of the calling this method.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the lazily created cell collection is released; a row whose Cells were never
			// read has nothing to dispose.
			if (this._cells != null)
			{
				this._cells.Dispose();
			}
		}

		/// <summary>
		/// Releases all dependencies between current <see cref="PivotDataRow"/> instance and resources used 
		/// by this instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion //IDisposable Members
    }
}
