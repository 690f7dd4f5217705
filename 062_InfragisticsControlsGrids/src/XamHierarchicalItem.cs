/*
 * Displays an OLAP hierarchical item by moving the control to the ItemTypeStates visual state
 * whose name matches the item's ItemType. The state is set both when HierarchicalItem changes and
 * when the template is applied, so an item assigned before the template exists still gets its
 * state once the template loads. A null item leaves the current state unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents the custom control for displaying hierarchical items.
	/// </summary>
	[TemplateVisualState(Name = "Cube", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Measure", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Dimension", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Group", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "UserDefinedHierarchy", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "SystemEnabledHierarchy", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "ParentChildHierarchy", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Level1", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Level2", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Level3", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Level4", GroupName = "ItemTypeStates")]
	[TemplateVisualState(Name = "Level5", GroupName = "ItemTypeStates")]
	public class XamHierarchicalItem : Control
	{
		#region HierarchicalItemProperty
		/// <summary>
		/// Identifies the <see cref="HierarchicalItem"/> dependency property.
		/// </summary>
		/// <seealso cref="HierarchicalItem"/>
		public static readonly DependencyProperty HierarchicalItemProperty = DependencyProperty.Register("HierarchicalItem",
			typeof(HierarchicalItem), typeof(XamHierarchicalItem), new PropertyMetadata(HierarchicalItemChanged));

		/// <summary>
		/// Gets or sets the associated Infragistics.Olap.HierarchicalItem object.
		/// </summary>
		public HierarchicalItem HierarchicalItem
		{
			get
			{
				return (HierarchicalItem)this.GetValue(HierarchicalItemProperty);
			}
			set
			{
				this.SetValue(HierarchicalItemProperty, value);
			}
		}

		/// <summary>
		/// Runs on every change of HierarchicalItem, including a change to null, in which case
		/// SwitchState does nothing.
		/// </summary>
		private static void HierarchicalItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			XamHierarchicalItem item = obj as XamHierarchicalItem;
			if (item != null)
				item.SwitchState();
		}
		#endregion HierarchicalItemProperty

		static XamHierarchicalItem()
		{
			// Makes WPF look up the theme style keyed by this type, which must define the template
			// with the listed visual states.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(XamHierarchicalItem), new FrameworkPropertyMetadata(typeof(XamHierarchicalItem)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XamHierarchicalItem"/> class.
		/// </summary>
		public XamHierarchicalItem()
		{
		}

		/// <summary>
		/// Overrides <see cref="M:System.Windows.Controls.Control.OnApplyTemplate"/>.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Applies the state again now that the template's state groups exist; a state set
			// earlier had no template to act on.
			this.SwitchState();
		}

		/// <summary>
		/// Maps each listed ItemTypes value to the visual state with the same name. A value not
		/// listed in the switch leaves the current state as it is.
		/// </summary>
		private void SwitchState()
		{
			if (this.HierarchicalItem == null)
				return;

			switch (this.HierarchicalItem.ItemType)
			{
				case ItemTypes.Cube:
					// Passing true plays any transitions the template defines between states.
					VisualStateManager.GoToState(this, "Cube", true);
					break;
				case ItemTypes.Measure:
					VisualStateManager.GoToState(this, "Measure", true);
					break;
				case ItemTypes.Dimension:
					VisualStateManager.GoToState(this, "Dimension", true);
					break;
				case ItemTypes.Group:
					VisualStateManager.GoToState(this, "Group", true);
					break;
				case ItemTypes.UserDefinedHierarchy:
					VisualStateManager.GoToState(this, "UserDefinedHierarchy", true);
					break;
				case ItemTypes.SystemEnabledHierarchy:
					VisualStateManager.GoToState(this, "SystemEnabledHierarchy", true);
					break;
				case ItemTypes.ParentChildHierarchy:
					VisualStateManager.GoToState(this, "ParentChildHierarchy", true);
					break;
				case ItemTypes.Level1:
					VisualStateManager.GoToState(this, "Level1", true);
					break;
				case ItemTypes.Level2:
					VisualStateManager.GoToState(this, "Level2", true);
					break;
				case ItemTypes.Level3:
					VisualStateManager.GoToState(this, "Level3", true);
					break;
				case ItemTypes.Level4:
					VisualStateManager.GoToState(this, "Level4", true);
					break;
				case ItemTypes.Level5:
					VisualStateManager.GoToState(this, "Level5", true);
					break;
			}
		}
	}
}
