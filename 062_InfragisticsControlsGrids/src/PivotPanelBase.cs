using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics;

namespace Infragistics.Controls.Grids
{
    ///<summary>
    /// Represents a base class for various panels responsible for managing <see cref="XamPivotGrid"/> cells.
    /// <seealso cref="Infragistics.Controls.Grids.PivotCellsPanel"/>
    /// </summary>
    public abstract class PivotPanelBase : Panel
    {
        #region Members

        /// <summary>
        /// Stores cells that could not be released and are moved out of view on the next arrange.
        /// </summary>
        protected readonly Collection<PivotGridCellBase> NonReleasedCells;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Represents a base panel responsible for managing <see cref="XamPivotGrid"/> cells.
        /// </summary>
        protected PivotPanelBase()
        {
            this.NonReleasedCells = new Collection<PivotGridCellBase>();
        } 
        #endregion //Constructor

        #region Properties

        #region Internals

        internal virtual XamPivotGrid Grid { get; set; }
        #endregion //Internals

        #endregion //Properties

        #region Methods

        #region Public

        ///<summary>
        /// Ensures that the visible cells are released even if the Panel is not in the visual tree.
        /// </summary>
        public virtual void ReleaseCells()
        {

        } 

        #endregion //Public

        #region Internal

        internal void InternalCellMouseEnter(PivotGridCellBase cell)
        {
            this.OnCellMouseOver(cell);
        }

        internal void InternalCellMouseLeave(PivotGridCellBase mouseOverCell)
        {
            this.OnCellMouseLeave(mouseOverCell);
        }

        #endregion // Internal

        #region Protected

        /// <summary>
        /// Arranges children.
        /// </summary>
        /// <param name="finalSize">The available size.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Elements the recycling manager has just freed for this panel stay as children, so
            // they are parked off-screen with zero size instead of being left where they last
            // rendered.
            List<FrameworkElement> elements = RecyclingManager.Manager.GetRecentlyAvailableElements(this, true);
            foreach (FrameworkElement fe in elements)
            {
                // A zero-size rect at a negative origin hides the element without removing it from
                // the visual tree, keeping it cheap to reuse.
                fe.Arrange(new Rect(-1000, -1000, 0, 0));
            }

            // Cells whose release failed are hidden the same way; the list is emptied afterwards,
            // so each such cell is parked only on the arrange pass that follows its failed
            // release.
            foreach (PivotGridCellBase nonReleasedCell in this.NonReleasedCells)
            {
                if (nonReleasedCell.Control != null)
                {
                    nonReleasedCell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
                } 
            }
            this.NonReleasedCells.Clear();

            // Runs before derived panels position their own visible cells, so those placements are
            // applied after the parking above.
            return base.ArrangeOverride(finalSize);
        }

        ///<summary>
        /// Calls the measure on the actual element associated with the passed cell.
        ///</summary>
        ///<param name="cell">The cell whose element is measured.</param>
        ///<param name="availableWidth"></param>
        protected virtual Size RenderCell(PivotGridCellBase cell, Double availableWidth)
        {
            // On first render the cell gets an element from the recycling manager, is measured,
            // then put into its visual state; a cell that already has a control is restyled and
            // re-measured instead.
            if (cell == null)
                throw new ArgumentNullException("cell");

            if (cell.Control == null)
            {
                // Attaching sets cell.Control through OnElementAttached, which also applies the
                // style before measuring.
                RecyclingManager.Manager.AttachElement(cell, this);

                if (cell.Control != null)
                {
                    cell.Control.EnsureContent();
                    cell.Control.Measure(new Size(availableWidth, Double.PositiveInfinity));
                }
                else
                {
                    // Thrown when the recycling manager could not supply an element, since the
                    // measure and state calls below need a control.
                    throw new InvalidOperationException("Cannot create control for the cell.");
                }

                cell.EnsureCurrentState();
            }
            else
            {
                // Measure is invalidated first because the control may be measured again with the
                // same constraint, which WPF would otherwise skip.
                cell.Control.InvalidateMeasure();
                cell.ApplyStyle();
                cell.Control.EnsureContent();
                // Height is unconstrained so the desired height tells the row how tall it must
                // grow.
                cell.Control.Measure(new Size(availableWidth, Double.PositiveInfinity));
                cell.EnsureCurrentState();
            }

            return cell.Control.DesiredSize;
        }

        /// <summary>
        /// Releases the element of the cell, or keeps the cell for moving it out of view when it cannot be released.
        /// </summary>
        protected virtual void ReleaseCell(PivotGridCellBase cell)
        {
            // When the manager refuses the release the cell keeps its control, so it is queued to
            // be moved out of view on the next arrange.
            if (!RecyclingManager.Manager.ReleaseElement(cell, this))
            {
                this.NonReleasedCells.Add(cell);
            }
        }

        #endregion //Protected 

        #region Virtual
        /// <summary>
        /// Called when the mouse leaves a cell.
        /// </summary>
        protected virtual void OnCellMouseLeave(PivotGridCellBase cell)
        {

        }

        /// <summary>
        /// Called when user hovers the cell.
        /// </summary>
        protected virtual void OnCellMouseOver(PivotGridCellBase cell)
        {

        }
        #endregion //Virtual

        #endregion //Methods
    }
}
