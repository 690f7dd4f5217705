using System;
using System.ComponentModel;
using System.Linq;
using Infragistics.Collections;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents strongly typed collection of <see cref="PivotDataRow"/> objects.
	/// </summary>
	public class PivotDataRowCollection : CollectionBase<PivotDataRow>
	{
		#region Members

		private readonly PivotGridLayout _owner;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the PivotDataRowCollection class.
		/// </summary>
		/// <param name="owner">The PivotGridLayout which owns the current instance.</param>
		public PivotDataRowCollection(PivotGridLayout owner)
		{
			this._owner = owner;
		}

		#endregion //Constructor

		#region CollectionBase<PivotDataRow> Overrides


		/// <summary>
		/// Removes all elements from the collection. 
		/// This method is restricted for use.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Clear()
		{
			// Hidden from the editor but still public; it only forwards to the base collection.
			base.Clear();
		}

		/// <summary>
		/// Returns item for specified index.
		/// </summary>
		/// <param name="index">The index for the item to be retrieved.</param>
		protected override PivotDataRow GetItem(int index)
		{
			PivotDataRow row = base.GetItem(index);
			if (row == null)
			{
				PivotDataRow newRow = new PivotDataRow(this._owner);
				newRow.Index = index;
				// Stored silently so that lazy creation does not raise collection change
				// notifications during measure.
				this.AddItemSilently(index, newRow);

				return newRow;
			}

			return row;
		}

		/// <summary>
		/// Gets the actual count of the elements in the current collection.
		/// </summary>
		protected override int GetCount()
		{
			// Count follows the result row axis, not stored rows; with no result or row axis the
			// collection is empty.
			if (this._owner.Result == null || this._owner.Result.RowAxis == null)
				return 0;

			return this._owner.Result.RowAxis.Tuples.Count;
		}

		#endregion //CollectionBase<PivotDataRow> Overrides
	}
}
