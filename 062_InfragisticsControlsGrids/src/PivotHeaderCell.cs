using System;
using System.Windows;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Olap;
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a cell that provides a header for a row.
    /// </summary>
    public abstract class PivotHeaderCell : PivotCellBase
    {
        #region Fields

        private bool _isExpanded;
        private PivotHeaderCell _parentCell;
        

        #endregion //Fields

        #region Public Properties

        /// <summary>
        /// Gets the AxisProvider.
        /// </summary>
        /// <value>The AxisProvider.</value>
        protected abstract AxisProvider AxisProvider { get; }

        /// <summary>
        /// Gets the axis span.
        /// </summary>
        /// <value>The axis span.</value>
        protected abstract int AxisSpan { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Setting the same value does nothing, and no events are raised.
                if (_isExpanded != value)
                {
                    // A true result from the Changing event cancels the change; the control's
                    // IsExpanded is then set back, so the two-way binding and the toggle show the
                    // old state again.
                    if (!Grid.OnAxisExpansionChanging(this))
                    {
                        _isExpanded = value;
                        IOlapViewModel olapModel = Grid.DataSource;
                        if (olapModel != null && Member != null)
                        {
                            // The data source switches the member's expansion before
                            // PropertyChanged and the Changed event, so listeners see the updated
                            // model.
                            olapModel.SwitchAxisMember(this.Member);
                        }
                        OnPropertyChanged("IsExpanded");

                        Grid.OnAxisExpansionChanged(this);
                    }
                    else
                    {
                        if (this.Control != null)
                        {
                            if (this.Control is PivotHeaderCellControl)
                            {
                                (this.Control as PivotHeaderCellControl).IsExpanded = !value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cell should show expansion toggle.
        /// </summary>
        /// <value><c>true</c> if the cell should show toggle, otherwise <c>false</c>.</value>
        public bool IsToggleVisible { get; set; }
       
		/// <summary>
		/// Gets the parent cell.
		/// </summary>
		/// <value>The parent cell.</value>
        public PivotHeaderCell ParentCell
        {
            get
            {
                // Cached after the first lookup that finds a parent; a null parent is looked up
                // again on every read.
                if (_parentCell != null)
                {
                    return _parentCell;
                }
                _parentCell = this.AxisProvider.GetParentCell(this);
                return _parentCell;
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public Collection<PivotHeaderCell> Children
        {
            // Not cached; the axis provider is asked on every read.
            get { return this.AxisProvider.GetChildren(this); }
        }

        /// <summary>
        /// Gets or sets the attached hierarchy.
        /// </summary>
        public IMember Member { get; set; }

        /// <summary>
        /// Gets the member index.
        /// </summary>
        /// <value>The member index.</value>
        internal int MemberIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell is fake.
        /// </summary>
        /// <value><c>true</c> if this cell is fake; otherwise, <c>false</c>.</value>
        internal bool IsFake { get; set; }

        #endregion //Public Properties

        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (this.Member != null)
            {
                return this.Member.Caption;
            }
            return String.Empty;
        }

        internal override object ResolveData()
        {
            return this.Member;
        }

        /// <summary>
        /// Sets the flag without the Changing and Changed events or a data source update, for
        /// syncing state that has already been applied.
        /// </summary>
        internal void SetIsExpandedSilence(bool value)
        {
            _isExpanded = value;
        }
        #endregion //Methods

        #region Private Members

        #endregion //Private Members

        #region Base Class Overrides

        /// <summary>
        /// Ensure states after style of underlyged control is changed.
        /// </summary>
        protected internal override void EnsureCurrentState()
        {
            base.EnsureCurrentState();
            if (Control != null)
            {
                VisualStateManager.GoToState(Control, "NormalOutline", false);
                VisualStateManager.GoToState(Control, IsToggleVisible ? PivotHeaderCellControl.IndicatorVisibleState : PivotHeaderCellControl.IndicatorCollapsedState, false);
                // A cell spanning more than one axis position with no toggle is drawn as a total;
                // every other cell is drawn as a value.
                if (this.AxisSpan > 1 && this.IsToggleVisible == false)
                {
                    VisualStateManager.GoToState(Control, "SummaryTotal", false);
                }
                else
                {
                    VisualStateManager.GoToState(Control, "SummaryValue", false);
                }
            }
        }

        /// <summary>
        /// Determines whether [is object from heade cell] [the specified root].
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="originalSource">The original source.</param>
        /// <returns><c>true</c> if the source lies within the root element; otherwise <c>false</c>.</returns>
        internal static bool IsObjectFromHeadeCell(DependencyObject root, object originalSource)
        {
            DependencyObject parentElement = originalSource as DependencyObject;
            // Walks up the visual tree, and falls back to the logical parent where the visual
            // parent is null, to test whether the source lies inside root. A null root or source
            // gives false.
            while (parentElement != null)
            {
                if (object.ReferenceEquals(parentElement, root))
                {
                    return true;
                }
                DependencyObject nextElement = VisualTreeHelper.GetParent(parentElement);
                if (nextElement == null)
                {
                    FrameworkElement element = parentElement as FrameworkElement;
                    if (element != null)
                    {
                        nextElement = element.Parent;
                    }
                }
                parentElement = nextElement;
            }
            return false;
        }
        #endregion //Base Class Overrides
    }
}
