using System;
using System.Windows;
using Infragistics.Windows.Helpers;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{	
	#region TextField Class

	/// <summary>
	/// Class defining characteristics of a field that displays a text value.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class is used to configure the appearance and editing behaviors of a field that is used to display a
	/// string value.</para>
	/// </remarks>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldLayout.Fields"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="ComboBoxFieldBase"/>
	/// <seealso cref="ComboBoxField"/>
	/// <seealso cref="FieldSet"/>
	/// <seealso cref="NumericField"/>
	/// <seealso cref="NumericFieldBase"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="UnboundNumericField"/>
	public partial class TextField : TextFieldBase
	{
		/// <summary>
		/// Returns the default editor type used by the <see cref="EditAsType"/> property if it is explicitly set to null.
		/// </summary>
		protected override System.Type DefaultEditAsType
		{
			get
			{
				// Used only when EditAsType is explicitly set to null, so the editor then treats
				// the cell value as a string.
				return typeof(string);

			}
		}

		/// <summary>
		/// Returns the default editor type used by this field if the <see cref="Field.Editor"/> property is explicitly set to null.
		/// </summary>
		protected override System.Type DefaultEditorType
		{
			get
			{
				// Used only when Editor is explicitly set to null; the field then falls back to a
				// XamTextEditor.
				return typeof(Infragistics.Windows.Editors.XamTextEditor);
			}
		}	

		#region AcceptsReturn Property

		/// <summary>
		/// Identifies the <see cref="AcceptsReturn"/> dependency property
		/// </summary>
		/// <seealso cref="AcceptsReturn"/>
		public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn",
			typeof(bool?), typeof(TextField),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAcceptsReturnChanged)));

		/// <summary>
		/// Runs for every change of AcceptsReturn, including a reset to null. The target is cast
		/// with "as", so a non-Field target reaches the shared callback as null.
		/// </summary>
		private static void OnAcceptsReturnChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// The field passes the new value, null included, through
			// Field.OnEditorPropChangedCallback under its own EditorPropId so the editor picks up
			// each change; null means the editor keeps its own default for Enter.
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AcceptsReturn, e.NewValue);
		}


		/// <summary>
		/// Indicates whether pressing the ENTER key will result in a newline being entered or the edit mode being exited.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to configure a field's internal editor so that pressing the ENTER key will add a new line
		/// to the editor's text rather than exiting edit mode. Using a value of null (Nothing in Visual Basic) tells the editor to use
		/// its default accept return.</p>
		/// </remarks>
		/// <seealso cref="AcceptsReturnProperty"/>
		/// <seealso cref="AcceptsTab"/>
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? AcceptsReturn
		{
			get
			{
				// The property is registered as bool? with a null default, so this cast never
				// fails, and an unset field reads null rather than false.
				return (bool?)this.GetValue(TextField.AcceptsReturnProperty);
			}
			set
			{
				// SetValue raises OnAcceptsReturnChanged only when the value actually changes, so
				// setting the same value twice forwards nothing.
				this.SetValue(TextField.AcceptsReturnProperty, value);
			}
		}
		#endregion //AcceptsReturn	
	
		#region AcceptsTab Property

		/// <summary>
		/// Identifies the <see cref="AcceptsTab"/> dependency property
		/// </summary>
		/// <seealso cref="AcceptsTab"/>
		public static readonly DependencyProperty AcceptsTabProperty = DependencyProperty.Register("AcceptsTab",
			typeof(bool?), typeof(TextField),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAcceptsTabChanged)));

		private static void OnAcceptsTabChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// Uses the AcceptsTab id, so the editor sees Tab handling apart from Enter handling;
			// null leaves the editor's own default for Tab in place.
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AcceptsTab, e.NewValue);
		}

		/// <summary>
		/// Indicates whether pressing the TAB key will result in a tab character being entered or the editor losing focus.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to configure a field's editor so that pressing the TAB key will add a tab character
		/// to the editor's text rather than for the editor to lose focus. Using a value of null (Nothing in Visual Basic) tells the editor to use
		/// its default accept tab.</p>
		/// </remarks>
		/// <seealso cref="AcceptsTabProperty"/>
		/// <seealso cref="AcceptsReturn"/>
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? AcceptsTab
		{
			get
			{
				// The property is registered as bool? with a null default; null tells the editor
				// to use its own Tab handling.
				return (bool?)this.GetValue(TextField.AcceptsTabProperty);
			}
			set
			{
				this.SetValue(TextField.AcceptsTabProperty, value);
			}
		}
		#endregion //AcceptsTab	

		#region HorizontalScrollBarVisibility Property

		/// <summary>
		/// Identifies the <see cref="HorizontalScrollBarVisibility"/> dependency property
		/// </summary>
		/// <seealso cref="HorizontalScrollBarVisibility"/>
		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility",
			typeof(ScrollBarVisibility?), typeof(TextField), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnHorizontalScrollBarVisibilityChanged)));

		private static void OnHorizontalScrollBarVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// The id is spelled HorizontalScrollbarVisibility, with a lower-case "b", while the
			// property is HorizontalScrollBarVisibility. Keep the two names as they are, since the
			// enum member is matched by name.
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.HorizontalScrollbarVisibility, e.NewValue);
		}

		/// <summary>
		/// Returns or sets a value indicating whether a horizontal scrollbar should be displayed if any content is cut off on the horizontal axis.
		/// </summary>
		/// <seealso cref="HorizontalScrollBarVisibilityProperty"/>
		/// <seealso cref="VerticalScrollBarVisibility"/>
		/// <seealso cref="Field.EditorType"/>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<ScrollBarVisibility>))]
		public ScrollBarVisibility? HorizontalScrollBarVisibility
		{
			get
			{
				// The property is registered as a nullable ScrollBarVisibility with a null
				// default; null means the field does not override the editor's scrollbar.
				return (ScrollBarVisibility?)this.GetValue(TextField.HorizontalScrollBarVisibilityProperty);
			}
			set
			{
				this.SetValue(TextField.HorizontalScrollBarVisibilityProperty, value);
			}
		}
		#endregion //HorizontalScrollBarVisibility	

		#region TextAlignment Property

		/// <summary>
		/// Identifies the <see cref="TextAlignment"/> dependency property
		/// </summary>
		/// <seealso cref="TextAlignment"/>
		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment",
			typeof(TextAlignment?), typeof(TextField), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTextAlignmentyChanged)));

		/// <summary>
		/// The extra "y" in this handler's name is only part of the name; the handler is still tied
		/// to TextAlignmentProperty in the registration above.
		/// </summary>
		private static void OnTextAlignmentyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TextAlignment, e.NewValue);
		}

		/// <summary>
		/// Identifies the way in which text being displayed in controls is horizontally aligned.
		/// </summary>
		/// <seealso cref="TextAlignmentProperty"/>
		/// <seealso cref="Field.EditorType"/>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<TextAlignment>))]
		public TextAlignment? TextAlignment
		{
			get
			{
				// The property is registered as a nullable TextAlignment with a null default; null
				// leaves the editor's own alignment in place.
				return (TextAlignment?)this.GetValue(TextField.TextAlignmentProperty);
			}
			set
			{
				this.SetValue(TextField.TextAlignmentProperty, value);
			}
		}
		#endregion //TextAlignment
		
		#region TextWrapping Property

		/// <summary>
		/// Identifies the <see cref="TextWrapping"/> dependency property
		/// </summary>
		/// <seealso cref="TextWrapping"/>
		public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping",
			typeof(TextWrapping?), typeof(TextField), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTextWrappingyChanged)));

		/// <summary>
		/// The extra "y" in this handler's name is only part of the name; the handler is still tied
		/// to TextWrappingProperty in the registration above.
		/// </summary>
		private static void OnTextWrappingyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// Wrapping is forwarded whatever AcceptsReturn holds; nothing here makes it depend on
			// AcceptsReturn being true.
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TextWrapping, e.NewValue);
		}

		/// <summary>
		/// Identifies how text wrapping should be handled if the text goes beyond the right side of the text area if <see cref="AcceptsReturn"/> is true. 
		/// </summary>
		/// <seealso cref="TextWrappingProperty"/>
		/// <seealso cref="Field.EditorType"/>
		[TypeConverter(typeof(NullableConverter<TextWrapping>))]
		[Bindable(true)]
		public TextWrapping? TextWrapping
		{
			get
			{
				// The property is registered as a nullable TextWrapping with a null default; null
				// leaves the editor's own wrapping in place.
				return (TextWrapping?)this.GetValue(TextField.TextWrappingProperty);
			}
			set
			{
				this.SetValue(TextField.TextWrappingProperty, value);
			}
		}
		#endregion //TextWrapping	
	
		#region VerticalScrollBarVisibility Property

		/// <summary>
		/// Identifies the <see cref="VerticalScrollBarVisibility"/> dependency property
		/// </summary>
		/// <seealso cref="VerticalScrollBarVisibility"/>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility",
			typeof(ScrollBarVisibility?), typeof(TextField), 
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnVerticalScrollBarVisibilityChanged)));

		private static void OnVerticalScrollBarVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// The id is spelled VerticalScrollbarVisibility, with a lower-case "b", while the
			// property keeps a capital "B"; the vertical and horizontal settings reach the editor
			// under separate ids.
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.VerticalScrollbarVisibility, e.NewValue);
		}

		/// <summary>
		/// Returns or sets a value indicating whether a vertical scrollbar should be displayed if any content is cut off on the vertical axis.
		/// </summary>
		/// <seealso cref="VerticalScrollBarVisibilityProperty"/>
		/// <seealso cref="HorizontalScrollBarVisibility"/>
		/// <seealso cref="Field.EditorType"/>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<ScrollBarVisibility>))]
		public ScrollBarVisibility? VerticalScrollBarVisibility
		{
			get
			{
				// The property is registered as a nullable ScrollBarVisibility with a null
				// default; null means the field does not override the editor's scrollbar.
				return (ScrollBarVisibility?)this.GetValue(TextField.VerticalScrollBarVisibilityProperty);
			}
			set
			{
				this.SetValue(TextField.VerticalScrollBarVisibilityProperty, value);
			}
		}
		#endregion //VerticalScrollBarVisibility	
	}

	#endregion //TextField Class
}
