// Stands in for the control library's XamComboEditor, XamCheckEditor and TemplateEditor (editors assembly): the combo editor that 080 and the DataPresenter's combo fields use, the check editor of boolean fields and the template editor of template fields. Plain stand-ins: their default templates are a ComboBox and a CheckBox bound to the editor's properties.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Windows.Editors
{
	/// <summary>
	/// Editor that picks its value from a list.
	/// </summary>
	public class XamComboEditor : TextEditorBase
	{
		static XamComboEditor()
		{
			FrameworkElementFactory comboBox = new FrameworkElementFactory(typeof(ComboBox));
			BindToTemplatedParent(comboBox, ItemsControl.ItemsSourceProperty, "ItemsSource", BindingMode.OneWay);
			BindToTemplatedParent(comboBox, ItemsControl.DisplayMemberPathProperty, "DisplayMemberPath", BindingMode.OneWay);
			BindToTemplatedParent(comboBox, System.Windows.Controls.Primitives.Selector.SelectedValuePathProperty, "ValuePath", BindingMode.OneWay);
			BindToTemplatedParent(comboBox, System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "SelectedItem", BindingMode.TwoWay);
			BindToTemplatedParent(comboBox, ComboBox.TextProperty, "Text", BindingMode.TwoWay);
			BindToTemplatedParent(comboBox, ComboBox.IsEditableProperty, "IsEditable", BindingMode.OneWay);
			BindToTemplatedParent(comboBox, ComboBox.IsReadOnlyProperty, "IsReadOnly", BindingMode.OneWay);

			ControlTemplate template = new ControlTemplate(typeof(XamComboEditor));
			template.VisualTree = comboBox;
			template.Seal();
			TemplateProperty.OverrideMetadata(typeof(XamComboEditor), new FrameworkPropertyMetadata(template));
		}

		internal static void BindToTemplatedParent(FrameworkElementFactory factory, DependencyProperty property, string path, BindingMode mode)
		{
			Binding binding = new Binding(path);
			binding.RelativeSource = RelativeSource.TemplatedParent;
			binding.Mode = mode;
			factory.SetBinding(property, binding);
		}

		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
			typeof(IEnumerable), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
			typeof(object), typeof(XamComboEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSelectedItemChanged)));

		public static readonly DependencyProperty ComboBoxStyleProperty = DependencyProperty.Register("ComboBoxStyle",
			typeof(Style), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath",
			typeof(string), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register("ValuePath",
			typeof(string), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DisplayValueSourceProperty = DependencyProperty.Register("DisplayValueSource",
			typeof(DisplayValueSource), typeof(XamComboEditor), new FrameworkPropertyMetadata(DisplayValueSource.DisplayText));

		public static readonly DependencyProperty DropDownButtonDisplayModeProperty = DependencyProperty.Register("DropDownButtonDisplayMode",
			typeof(DropDownButtonDisplayMode), typeof(XamComboEditor), new FrameworkPropertyMetadata(DropDownButtonDisplayMode.MouseOver));

		public static readonly DependencyProperty DropDownButtonStyleProperty = DependencyProperty.Register("DropDownButtonStyle",
			typeof(Style), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DropDownResizeModeProperty = DependencyProperty.Register("DropDownResizeMode",
			typeof(PopupResizeMode), typeof(XamComboEditor), new FrameworkPropertyMetadata(PopupResizeMode.Both));

		public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable",
			typeof(bool), typeof(XamComboEditor), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty LimitToListProperty = DependencyProperty.Register("LimitToList",
			typeof(bool), typeof(XamComboEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(double.PositiveInfinity));

		public static readonly DependencyProperty MaxDropDownWidthProperty = DependencyProperty.Register("MaxDropDownWidth",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(double.PositiveInfinity));

		public static readonly DependencyProperty MinDropDownWidthProperty = DependencyProperty.Register("MinDropDownWidth",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(0d));

		public static readonly DependencyProperty PreDropDownAreaTemplateProperty = DependencyProperty.Register("PreDropDownAreaTemplate",
			typeof(DataTemplate), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty PostDropDownAreaTemplateProperty = DependencyProperty.Register("PostDropDownAreaTemplate",
			typeof(DataTemplate), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent("SelectedItemChanged",
			RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(XamComboEditor));

		public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged
		{
			add { this.AddHandler(SelectedItemChangedEvent, value); }
			remove { this.RemoveHandler(SelectedItemChangedEvent, value); }
		}

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

		public object SelectedItem
		{
			get { return this.GetValue(SelectedItemProperty); }
			set { this.SetValue(SelectedItemProperty, value); }
		}

		public string DisplayMemberPath
		{
			get { return (string)this.GetValue(DisplayMemberPathProperty); }
			set { this.SetValue(DisplayMemberPathProperty, value); }
		}

		public string ValuePath
		{
			get { return (string)this.GetValue(ValuePathProperty); }
			set { this.SetValue(ValuePathProperty, value); }
		}

		public bool IsEditable
		{
			get { return (bool)this.GetValue(IsEditableProperty); }
			set { this.SetValue(IsEditableProperty, value); }
		}

		public bool LimitToList
		{
			get { return (bool)this.GetValue(LimitToListProperty); }
			set { this.SetValue(LimitToListProperty, value); }
		}

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamComboEditor editor = (XamComboEditor)d;

			editor.Value = e.NewValue;

			RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, SelectedItemChangedEvent);
			editor.RaiseEvent(args);
		}

		protected override Type DefaultValueType
		{
			get { return typeof(object); }
		}

		/// <summary>
		/// The text of an item: its DisplayMemberPath property when set, else the item itself as text.
		/// </summary>
		protected override string ConvertValueToText(object value)
		{
			string path = this.DisplayMemberPath;

			if (value != null && !string.IsNullOrEmpty(path))
			{
				System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(value).Find(path, false);
				if (property != null)
					value = property.GetValue(value);
			}

			return base.ConvertValueToText(value);
		}

		/// <summary>
		/// Typed text selects the item whose text it is; other text becomes the value unless LimitToList is set.
		/// </summary>
		protected override bool TryConvertTextToValue(string text, out object value)
		{
			IEnumerable items = this.ItemsSource;
			if (items != null)
			{
				foreach (object item in items)
				{
					if (string.Equals(this.ConvertValueToText(item), text, StringComparison.CurrentCulture))
					{
						value = item;
						return true;
					}
				}
			}

			value = text;
			return !this.LimitToList;
		}
	}

	/// <summary>Whether a combo editor shows the item's display text or its value.</summary>
	public enum DisplayValueSource
	{
		DisplayText,
		Value
	}

	/// <summary>When a combo editor shows its drop-down button.</summary>
	public enum DropDownButtonDisplayMode
	{
		MouseOver,
		Always,
		Focused,
		OnlyInEditMode,
		Never
	}

	/// <summary>In which directions the user can resize a drop-down.</summary>
	public enum PopupResizeMode
	{
		None,
		Both,
		VerticalOnly,
		HorizontalOnly
	}

	/// <summary>
	/// Editor of a true/false (or indeterminate) value.
	/// </summary>
	public class XamCheckEditor : ValueEditor
	{
		static XamCheckEditor()
		{
			FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
			XamComboEditor.BindToTemplatedParent(checkBox, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, "IsChecked", BindingMode.TwoWay);
			XamComboEditor.BindToTemplatedParent(checkBox, System.Windows.Controls.Primitives.ToggleButton.IsThreeStateProperty, "IsThreeState", BindingMode.OneWay);

			ControlTemplate template = new ControlTemplate(typeof(XamCheckEditor));
			template.VisualTree = checkBox;
			template.Seal();
			TemplateProperty.OverrideMetadata(typeof(XamCheckEditor), new FrameworkPropertyMetadata(template));
		}

		public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.Register("IsThreeState",
			typeof(bool), typeof(XamCheckEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked",
			typeof(bool?), typeof(XamCheckEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsCheckedChanged)));

		public bool IsThreeState
		{
			get { return (bool)this.GetValue(IsThreeStateProperty); }
			set { this.SetValue(IsThreeStateProperty, value); }
		}

		public bool? IsChecked
		{
			get { return (bool?)this.GetValue(IsCheckedProperty); }
			set { this.SetValue(IsCheckedProperty, value); }
		}

		private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamCheckEditor)d).Value = e.NewValue;
		}

		protected override void OnValueChanged(object oldValue, object newValue)
		{
			this.IsChecked = newValue is bool ? (bool?)(bool)newValue : null;
		}

		protected override Type DefaultValueType
		{
			get { return typeof(bool); }
		}

		public override bool IsExtentBasedOnValue(Orientation orientation)
		{
			return false;
		}
	}

	/// <summary>
	/// Editor that shows its value through data templates (one for display, one for edit mode).
	/// </summary>
	public class TemplateEditor : ValueEditor
	{
		public static readonly DependencyProperty DisplayDataTemplateProperty = DependencyProperty.Register("DisplayDataTemplate",
			typeof(DataTemplate), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DisplayDataTemplateSelectorProperty = DependencyProperty.Register("DisplayDataTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty EditDataTemplateProperty = DependencyProperty.Register("EditDataTemplate",
			typeof(DataTemplate), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty EditDataTemplateSelectorProperty = DependencyProperty.Register("EditDataTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		public DataTemplate DisplayDataTemplate
		{
			get { return (DataTemplate)this.GetValue(DisplayDataTemplateProperty); }
			set { this.SetValue(DisplayDataTemplateProperty, value); }
		}

		public DataTemplateSelector DisplayDataTemplateSelector
		{
			get { return (DataTemplateSelector)this.GetValue(DisplayDataTemplateSelectorProperty); }
			set { this.SetValue(DisplayDataTemplateSelectorProperty, value); }
		}

		public DataTemplate EditDataTemplate
		{
			get { return (DataTemplate)this.GetValue(EditDataTemplateProperty); }
			set { this.SetValue(EditDataTemplateProperty, value); }
		}

		public DataTemplateSelector EditDataTemplateSelector
		{
			get { return (DataTemplateSelector)this.GetValue(EditDataTemplateSelectorProperty); }
			set { this.SetValue(EditDataTemplateSelectorProperty, value); }
		}
	}
}
