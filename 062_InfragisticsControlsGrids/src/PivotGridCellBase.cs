using System;
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A base class that describes the cell object's behavior.
    /// </summary>
    public abstract class PivotGridCellBase : RecyclingContainer<PivotGridCellControlBase>, IPivotSelectableItem
    {
        private PivotGridCellControlBase _control;
        private Style _style;

        protected PivotGridCellBase()
        {
        }

        /// <summary>
        /// Gets/sets the unresolved display data for the cell.
        /// </summary>
        public object Data { get; set; }


        /// <summary>
        /// Gets the control instance that is rendering this cell instance.
        /// </summary>
        public PivotGridCellControlBase Control 
        {
            get
            {
                return _control;
            }

            protected internal set
            {
                _control = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the cell is determined to be selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// A style used on the container.
        /// </summary>
        public Style Style
        {
            get
            {
                return _style; 
            }

            set
            {
                // Reapplying happens only on an actual change, and only reaches the control if one
                // is attached.
                if (_style != value)
                {
                    this._style= value; 
                    ApplyStyle();
                }
            }
        }

        #region Internal

        protected internal XamPivotGrid Grid { get; set; }

        protected internal PivotGridLayout GridLayout
        {
            get { return this.Grid.GridLayout; }
        }
        #endregion //Internal

        #region Protected methods
        /// <summary>
        /// The control reference is stored before the style is applied, because ApplyStyle does
        /// nothing without a control.
        /// </summary>
        protected override void OnElementAttached(PivotGridCellControlBase element)
        {
            if (element != null)
            {
                _control = element;
                ApplyStyle();
                element.OnAttached(this); 
            }
        }

        protected override void OnElementReleased(PivotGridCellControlBase element)
        {
            if (element != null)
            {
                // The reference is cleared before the element is told, so the cell stops
                // addressing a control that may be reused by another cell.
                _control = null;
                element.OnReleased(this); 
            }
        }
        #endregion //end Protected methods

        #region Internal Methods
        protected internal virtual void SetSelected(Boolean isSelected)
        {

        }

        #region Cell Events

        protected internal virtual PivotDragSelectType OnCellMouseDown(MouseEventArgs e)
        {
            return PivotDragSelectType.None;
        }

        /// <summary>
        /// Event to notify that the cell has been clicked
        /// </summary>
        protected internal virtual void OnCellClick()
        {

        }

        /// <summary>
        /// Event to notify that the cell has been double clicked
        /// </summary>
        protected internal virtual void OnCellDoubleClick()
        {
        }

        /// <summary>
        /// Event to notify of mouse move
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnCellMouseMove(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Event to notify cell is dragging
        /// </summary>
        /// <param name="type"></param>
        protected internal virtual void OnCellDragging(PivotDragSelectType type)
        {
        }
        #endregion

        #endregion //end Internal Methods

        #region Public Interface Implementations

        #region ISelectableItem

        Boolean IPivotSelectableItem.IsSelected
        {
            get
            {
                return IsSelected;
            }
            set
            {
                IsSelected = value;
            }
        }

        void IPivotSelectableItem.SetSelected(Boolean isSelected)
        {
            SetSelected(isSelected);
        }

        #endregion

        #endregion


        protected internal virtual void EnsureCurrentState()
        {
            if (Control == null)
                return;

            // The active cell wins over everything else; EnsureCurrentState in subclasses runs
            // this after setting their hover state.
            if (this == Grid.ActiveCell)
            {
                Control.GoToState("Active", false);
                return;
            }

            Control.GoToState("InActive", false);
        }

        protected internal virtual bool HandleKeyDown(Key key, int platformKey)
        {
            return false;
        }

        internal virtual object ResolveData()
        {
            return Data;
        }

        protected virtual Style ResolveStyle
        {
            get
            {
                return Style;
            }
        }

        protected internal void ApplyStyle()
        {
            if (Control != null)
            {
                Style style = ResolveStyle;

                // The visual state is refreshed after the new style and its template are applied,
                // and both are skipped when the style is unchanged.
                if (Control.Style != style)
                {
                    Control.Style = style;
                    Control.ApplyTemplate();
                    EnsureCurrentState();
                }
            }
        }

        protected internal virtual String NormalState
        {
            get
            {
                return "Normal";
            }
        }

        protected internal virtual String MouseOverState
        {
            get
            {
                return "MouseOver";
            }
        }
    }
}
