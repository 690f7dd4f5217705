/*
 * Gives cell panels their scrolling context. Setting Grid also makes the grid the panel's
 * scroll-info source, so Grid must be assigned before ScrollInfo is read. The reverse-measure
 * flags and start indexes are not stored on the panel. They read and write the grid's GridPanel,
 * so every panel on the same grid shares one set of values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A base abstract panel class suitable of rendering scrollable cells.
    /// </summary>
    public abstract class PivotScrollPanel : PivotPanelBase
    {
        #region Properties

        #region Internal

        internal override XamPivotGrid Grid
        {
            get
            {
                return base.Grid;
            }
            set
            {
                base.Grid = value;
                // The grid itself serves as the IPivotScrollInfo, so assigning null also clears
                // ScrollInfo. Derived panels that read ScrollInfo.HorizontalScrollBar need a grid
                // assigned first.
                this.ScrollInfo = value;
            }
        }

        /// <summary>
        /// Passes straight through to the grid's panel, so Grid must be non-null before any of
        /// these properties is used.
        /// </summary>
        internal Boolean IsReverseRowsMeasure
        {
            get
            {
                return this.Grid.GridPanel.IsReverseRowsMeasure;
            }
            set
            {
                this.Grid.GridPanel.IsReverseRowsMeasure = value;
            }
        }

        internal Int32 ReverseRowStartIndex
        {
            get
            {
                return this.Grid.GridPanel.ReverseRowStartIndex;
            }
            set
            {
                this.Grid.GridPanel.ReverseRowStartIndex = value;
            }
        }

        internal Boolean IsReverseCellsMeasure
        {
            get
            {
                return Grid.GridPanel.IsReverseCellMeasure;
            }
            set
            {
                this.Grid.GridPanel.IsReverseCellMeasure = value;
            }
        }

        internal Int32 ReverseCellStartIndex
        {
            get
            {
                return this.Grid.GridPanel.ReverseCellStartIndex;
            }
            set
            {
                this.Grid.GridPanel.ReverseCellStartIndex = value;
            }
        }

        internal PivotGridLayout GridLayout
        {
            get
            {
                return this.Grid.GridLayout;
            }
        }

        #endregion // Internal

        #region Protected

        /// <summary>
        /// Scroll information object.
        /// </summary>
        /// <seealso cref="IPivotScrollInfo"/>
        protected IPivotScrollInfo ScrollInfo { get; private set; }
        #endregion //Protected

        #endregion //Properties
    }
}
