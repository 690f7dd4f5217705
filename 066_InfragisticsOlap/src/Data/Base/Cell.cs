using System;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// Cell class is basic implementation of interface <see cref="ICell"/>
    /// </summary>
    public class Cell : ICell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Cell"/> class.
        /// </summary>
        /// <param name="value">Value of the cell</param>
        /// <param name="formattedValue"> the value of the cell after it has been formatted
        /// Formatted value of the cell</param>
        public Cell(Object value, String formattedValue)
        {
            // Both values are stored as given, with no null check. FormattedValue is not derived
            // from Value, so the two can disagree.
            this.Value = value;
            this.FormattedValue = formattedValue;
        }
       
        /// <summary>
        /// Gets the value of the <see cref="Cell"/>
        /// </summary>
        public Object Value
        {
            // Private setters: a cell's values are fixed once it is constructed.
            get;
            private set;
        }

        /// <summary>
        /// Gets the value of the <see cref="Cell"/> after it has been formatted
        /// </summary>
        public String FormattedValue
        {
            get;
            private set;
        }
    }
}
