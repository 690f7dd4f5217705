namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Control which is used to represent header rows.
	/// </summary>
    public class PivotHeaderRowControl : PivotPanelBase
    {
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PivotHeaderRowControl class.
		/// </summary>
        public PivotHeaderRowControl()
		{
		}

		#endregion //Constructors
    }
}
