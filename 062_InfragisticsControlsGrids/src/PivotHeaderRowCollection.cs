using Infragistics.Collections;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="PivotHeaderRow"/> objects. 
	/// </summary>
	public class PivotHeaderRowCollection : CollectionBase<PivotHeaderRow>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PivotHeaderRowCollection type.
		/// </summary>
        public PivotHeaderRowCollection()
		{
		}

		#endregion //Constructors
	}
}
