// Stand-in for the XamComboEditor control (combo-editor assembly, Infragistics.Controls.Editors): a
// plain ItemsControl whose template is the inner SpecializedTextBox, a toggle and a drop-down
// (open while IsDropDownOpen) listing the items in ComboEditorItemControls. A click on an item
// selects it, shows its text (DisplayMemberPath) in the text box and closes the drop-down;
// SelectionChanged is raised when SelectedItem changes. Nothing is filtered or auto-completed.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Infragistics.Controls.Editors.Primitives;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Editors")]

namespace Infragistics.Controls.Editors
{
	public class XamComboEditor : ItemsControl
	{
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
			typeof(object), typeof(XamComboEditor), new FrameworkPropertyMetadata(null,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

		public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen",
			typeof(bool), typeof(XamComboEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		private const string TextBoxName = "TextBox";

		public XamComboEditor()
		{
			this.Template = new ControlTemplate(typeof(XamComboEditor)) { VisualTree = CreateVisualTree() };
		}

		/// <summary>
		/// The text box with a toggle beside it and, below, the drop-down holding the items.
		/// </summary>
		private static FrameworkElementFactory CreateVisualTree()
		{
			Binding isOpen = new Binding("IsDropDownOpen") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay };

			FrameworkElementFactory toggle = new FrameworkElementFactory(typeof(ToggleButton));
			toggle.SetValue(DockPanel.DockProperty, Dock.Right);
			toggle.SetValue(ContentControl.ContentProperty, "\u25BE");
			toggle.SetBinding(ToggleButton.IsCheckedProperty, isOpen);

			FrameworkElementFactory list = new FrameworkElementFactory(typeof(ScrollViewer));
			list.SetValue(ScrollViewer.MaxHeightProperty, 200.0);
			list.SetValue(ScrollViewer.BackgroundProperty, SystemColors.WindowBrush);
			list.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));

			FrameworkElementFactory popup = new FrameworkElementFactory(typeof(Popup));
			popup.SetValue(Popup.PlacementProperty, PlacementMode.Bottom);
			popup.SetBinding(Popup.IsOpenProperty, isOpen);
			popup.AppendChild(list);

			FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
			root.AppendChild(toggle);
			root.AppendChild(popup);
			root.AppendChild(new FrameworkElementFactory(typeof(SpecializedTextBox), TextBoxName));
			return root;
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			return new ComboEditorItemControl();
		}

		public object SelectedItem
		{
			get { return this.GetValue(SelectedItemProperty); }
			set { this.SetValue(SelectedItemProperty, value); }
		}

		public bool IsDropDownOpen
		{
			get { return (bool)this.GetValue(IsDropDownOpenProperty); }
			set { this.SetValue(IsDropDownOpenProperty, value); }
		}

		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamComboEditor editor = (XamComboEditor)d;
			SelectionChangedEventArgs args = new SelectionChangedEventArgs();

			if (e.OldValue != null)
				args.RemovedItems.Add(e.OldValue);

			if (e.NewValue != null)
				args.AddedItems.Add(e.NewValue);

			editor.ShowSelectedItemText();
			EventHandler<SelectionChangedEventArgs> handler = editor.SelectionChanged;
			if (handler != null)
				handler(editor, args);
		}

		/// <summary>
		/// Puts the selected item's text (at DisplayMemberPath) into the text box.
		/// </summary>
		private void ShowSelectedItemText()
		{
			SpecializedTextBox textBox = this.GetTemplateChild(TextBoxName) as SpecializedTextBox;
			if (textBox == null || this.SelectedItem == null)
				return;

			TextBlock text = new TextBlock();
			text.SetBinding(TextBlock.TextProperty, new Binding(this.DisplayMemberPath) { Source = this.SelectedItem });
			textBox.SetCurrentValue(TextBox.TextProperty, text.Text);
		}

		/// <summary>
		/// Selects the item a drop-down entry shows and closes the drop-down.
		/// </summary>
		internal void SelectItem(ComboEditorItemControl itemControl)
		{
			this.SelectedItem = this.ItemContainerGenerator.ItemFromContainer(itemControl);
			this.IsDropDownOpen = false;
		}
	}

	/// <summary>
	/// Arguments of XamComboEditor.SelectionChanged: the items that left and joined the selection.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		public SelectionChangedEventArgs()
		{
			this.AddedItems = new Collection<object>();
			this.RemovedItems = new Collection<object>();
		}

		public Collection<object> AddedItems { get; private set; }

		public Collection<object> RemovedItems { get; private set; }
	}

	/// <summary>
	/// Stand-in for the element that shows one item in the drop-down (no selection visuals); a
	/// click selects its item.
	/// </summary>
	public class ComboEditorItemControl : ContentControl
	{
		public ComboEditorItemControl()
		{
			this.Focusable = false;
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			XamComboEditor editor = ItemsControl.ItemsControlFromItemContainer(this) as XamComboEditor;
			if (editor != null && !e.Handled)
			{
				editor.SelectItem(this);
				e.Handled = true;
			}
		}
	}
}

namespace Infragistics.Controls.Editors.Primitives
{
	/// <summary>
	/// Stand-in for the combo editor's inner text box: a plain TextBox.
	/// </summary>
	public class SpecializedTextBox : TextBox
	{
	}
}
