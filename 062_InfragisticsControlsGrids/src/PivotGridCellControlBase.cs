using System.Windows;
using System.Windows.Controls;
using Infragistics;
using Infragistics.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    /// <displayName>PivotGrid Cell Control</displayName>
    /// <summary>
    /// Represents a single cell on the pivot grid.
    /// </summary>
    public abstract class PivotGridCellControlBase : ContentControl, IRecyclableElement
    {
        #region Private Fields
        /// <summary>
        /// Null while the control sits in the recycle pool; OnAttached sets it and
        /// ReleaseObjectForRecycling clears it.
        /// </summary>
        private PivotGridCellBase _cell;
        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets or sets owner panel.
        /// </summary>
        /// <value>Owner panel.</value>
        protected virtual Panel OwnerPanel { get; set; }

        #endregion //Internal Properties

        #region Protected Properties

        /// <summary>
        /// Gets or sets the cell.
        /// </summary>
        public PivotGridCellBase Cell
        {
            get { return _cell; }
            private set { _cell = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content should be released.
        /// </summary>
        protected virtual bool DelayRecycling { get; set; }

        #endregion //Protected Properties

        #region Methods

        /// <summary>
        /// Gets a named template part from the visual tree.
        /// </summary>
        /// <param name="name">Name of the template part to retrieve.</param>
        /// <returns>The template part or <b>null</b> if there is no template part with specified name found in current visual tree.</returns>
        public DependencyObject GetTemplateChildByName(string name)
        {
            return this.GetTemplateChild(name);
        }

        /// <summary>
        /// Executes the transitions needed to transition to the appropriate state.
        /// </summary>
        /// <param name="state">The name of the new state in which the control will be called.</param>
        /// <param name="transition">Whether to use transitions when entering the state.</param>
        /// <returns>
        /// true if the control successfully transitions to the new state. false if the control state does not change. Transitioning to the current state returns true.
        /// </returns>
        internal bool GoToState(string state, bool transition)
        {
            return VisualStateManager.GoToState(this, state, transition);
        }

        #endregion //Methods

        #region Event Handling

        /// <summary>
        /// Ensure the cell content and style is retrieved from cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected internal virtual void OnAttached(PivotGridCellBase cell)
        {
            // Cell must be set before AttachContent, which reads data from it.
            Cell = cell;
            this.AttachContent();
        }

        /// <summary>
        /// Called when content control status should be released.
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected internal virtual void OnReleased(PivotGridCellBase cell)
        {
            // Subclasses can override this to put the recycle off, as the resizing base control
            // does during a drag.
            this.ReleaseObjectForRecycling(cell);
        }

        /// <summary>
        /// Attaches the content and style.
        /// </summary>
        protected virtual void AttachContent()
        {
            // A header cell resolves to its Member.
            this.Content = this.Cell.ResolveData();
        }

        /// <summary>
        /// Releases the object so that it can be used by another initiator.
        /// </summary>
        protected virtual void ReleaseObjectForRecycling(PivotGridCellBase cell)
        {
            if (cell != null)
            {
                // The cell's visual states are applied again while it still points to this
                // control, before the link is dropped.
                cell.EnsureCurrentState();
            }
            this.ReleaseContent();
            Cell = null;
        }

        /// <summary>
        /// Releases the content and style.
        /// </summary>
        protected virtual void ReleaseContent()
        {
            // Clears the tooltip so a recycled control does not show the previous cell's text.
            ToolTipService.SetToolTip(this, null);
        }

        /// <summary>
        /// Ensure the content and style is match the cell, which may not happened when the style control of underlying control are changed.
        /// </summary>
        protected internal virtual void EnsureContent()
        {
            
        }
        #endregion

        #region IRecyclableElement Members

        /// <summary>
        /// Explicit members pass the recycling interface through to the protected virtual
        /// properties, so subclasses can override them.
        /// </summary>
        bool IRecyclableElement.DelayRecycling
        {
            get { return this.DelayRecycling; }
            set { this.DelayRecycling = value; }
        }
        Panel IRecyclableElement.OwnerPanel
        {
            get { return this.OwnerPanel; }
            set { this.OwnerPanel = value; }
        } 
        #endregion
    }
}
