// Stand-in for the XamComboEditor control (combo-editor assembly, Infragistics.Controls.Editors): a
// plain ItemsControl whose template is only the inner SpecializedTextBox. SelectedItem and
// IsDropDownOpen are kept (no drop-down is drawn, nothing is filtered or auto-completed);
// SelectionChanged is raised when SelectedItem changes.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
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

		public XamComboEditor()
		{
			this.Template = new ControlTemplate(typeof(XamComboEditor)) { VisualTree = new FrameworkElementFactory(typeof(SpecializedTextBox)) };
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

			EventHandler<SelectionChangedEventArgs> handler = editor.SelectionChanged;
			if (handler != null)
				handler(editor, args);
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
	/// Stand-in for the element that shows one item in the drop-down (no selection visuals).
	/// </summary>
	public class ComboEditorItemControl : ContentControl
	{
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
