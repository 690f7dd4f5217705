using System.Windows;
using Infragistics.Collections;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// This object is responsible to represent one header row in the panel with unlimited height.
    /// </summary>
    public class PivotHeaderRow : PivotRowBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PivotHeaderRow class.
        /// </summary>
        /// <param name="gridLayout">The gridLayout which owns the <see cref="PivotHeaderRow"/>.</param>
        public PivotHeaderRow(PivotGridLayout gridLayout)
			: base(gridLayout)
        {
        }

        #endregion //Constructors
    }
}
