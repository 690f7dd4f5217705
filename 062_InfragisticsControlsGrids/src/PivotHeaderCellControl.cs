using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Grids.Primitives;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents a templeted control that provide a Header content for a given header cell.
	/// </summary>
    [TemplatePart(Name = "ExpansionIndicator", Type = typeof(FrameworkElement))]
    public abstract class PivotHeaderCellControl : PivotCellBaseControl, ICommandTarget
    {
        #region Static Members

        /// <summary>
        /// Identifies <see cref="IsExpanded"/> property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PivotHeaderCellControl), new PropertyMetadata(IsExpandedChanged));

        /// <summary>
        /// Visual state names used by PivotHeaderCell.EnsureCurrentState to show or hide the
        /// expansion indicator.
        /// </summary>
        internal const string IndicatorCollapsedState = "IndicatorCollapsed";
        internal const string IndicatorVisibleState = "IndicatorVisible";
        #endregion //Static Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotHeaderCellControl"/> class.
        /// </summary>
        protected PivotHeaderCellControl()
        {
            this.DefaultStyleKey = typeof(PivotHeaderCellControl);
        }
        #endregion //Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }
        #endregion //Public Properties

        #region Internal Properties

        internal FrameworkElement ExpansionIndicator { get; private set; }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Called when the property IsExpanded has been changed.
        /// </summary>
        /// <param name="obj">The control whose property changed.</param>
        /// <param name="e">The event data.</param>
        private static void IsExpandedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion //Event Handlers

        #region Methods
        /// <summary>
        /// Ensure the content and style is match the cell, which may not happened when the style control of underlying control are changed.
        /// </summary>
        protected internal override void EnsureContent()
        {
            base.EnsureContent();
            if (Cell != null)
            {
                this.Content = this.Cell.ResolveData();
                System.Windows.Data.Binding binding = new System.Windows.Data.Binding("IsExpanded");
                // The two-way binding lets a toggle in the template expand or collapse the cell,
                // and lets a cancelled expansion push the old value back to the control.
                binding.Mode = System.Windows.Data.BindingMode.TwoWay;
                binding.Source = this.Cell as PivotHeaderCell;
                this.SetBinding(PivotHeaderCellControl.IsExpandedProperty, binding);
            }
        }
        #endregion //Methods

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Null when the template has no ExpansionIndicator part.
            this.ExpansionIndicator = this.GetTemplateChild("ExpansionIndicator") as FrameworkElement;
        }

        /// <summary>
        /// Determines whether this instance supports the specified command.
        /// </summary>
        /// <param name="command">The command to evaluate.</param>
        /// <returns>
        /// 	<c>true</c> if supports command, otherwise; <c>false</c>.
        /// </returns>
        protected virtual bool SupportsCommand(ICommand command)
        {
            return (command is PivotSelectHeaderCommand);
        }
        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The cell for header selection commands; otherwise <b>null</b>.</returns>
        protected virtual object GetParameter(CommandSource source)
        {
            // A header-select command gets the cell itself as parameter; any other command gets
            // null.
            if (source != null && source.Command is PivotSelectHeaderCommand)
            {
                return Cell;
            }

            return null;
        }
        #endregion // Overrides        

        #region ICommandTarget Members

        /// <summary>
        /// Passes the explicit interface through to the virtual members, so the column header
        /// control can supply its own command support.
        /// </summary>
        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return this.SupportsCommand(command);
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            return this.GetParameter(source);
        }
        #endregion
    }
}
