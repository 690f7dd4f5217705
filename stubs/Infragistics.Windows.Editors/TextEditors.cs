// Stands in for the control library's text-based editors (editors assembly): TextEditorBase, XamTextEditor, XamMaskedEditor, XamNumericEditor, XamCurrencyEditor and XamDateTimeEditor, with the properties the DataPresenter's fields copy onto them and the ExecutingCommand event that 055 handles. Plain stand-ins: no mask engine; the default template is a TextBox bound to Text, and a masked editor asks ExecutingCommand before the TextBox runs Undo/Redo.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.Editors
{
	/// <summary>
	/// Base of the editors that show their value as text.
	/// </summary>
	public abstract class TextEditorBase : ValueEditor
	{
		static TextEditorBase()
		{
			TemplateProperty.OverrideMetadata(typeof(TextEditorBase), new FrameworkPropertyMetadata(CreateDefaultTemplate()));
		}

		/// <summary>
		/// A TextBox bound both ways to the editor's Text (and to its IsReadOnly).
		/// </summary>
		private static ControlTemplate CreateDefaultTemplate()
		{
			FrameworkElementFactory textBox = new FrameworkElementFactory(typeof(TextBox));

			Binding text = new Binding("Text");
			text.RelativeSource = RelativeSource.TemplatedParent;
			text.Mode = BindingMode.TwoWay;
			text.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			textBox.SetBinding(TextBox.TextProperty, text);

			Binding readOnly = new Binding("IsReadOnly");
			readOnly.RelativeSource = RelativeSource.TemplatedParent;
			textBox.SetBinding(TextBox.IsReadOnlyProperty, readOnly);

			ControlTemplate template = new ControlTemplate(typeof(TextEditorBase));
			template.VisualTree = textBox;
			template.Seal();
			return template;
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			this.StartEditMode();
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);

			if (!this.IsKeyboardFocusWithin)
				this.EndEditMode(true, false);
		}

		public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register("NullText",
			typeof(string), typeof(TextEditorBase), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ValueToDisplayTextConverterProperty = DependencyProperty.Register("ValueToDisplayTextConverter",
			typeof(IValueConverter), typeof(TextEditorBase), new FrameworkPropertyMetadata(null));

		protected override Type DefaultValueType
		{
			get { return typeof(string); }
		}
	}

	/// <summary>
	/// Plain text editor.
	/// </summary>
	public class XamTextEditor : TextEditorBase
	{
		public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn",
			typeof(bool), typeof(XamTextEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty AcceptsTabProperty = DependencyProperty.Register("AcceptsTab",
			typeof(bool), typeof(XamTextEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment",
			typeof(TextAlignment), typeof(XamTextEditor), new FrameworkPropertyMetadata(TextAlignment.Left));

		public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping",
			typeof(TextWrapping), typeof(XamTextEditor), new FrameworkPropertyMetadata(TextWrapping.NoWrap));

		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility",
			typeof(ScrollBarVisibility), typeof(XamTextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Hidden));

		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility",
			typeof(ScrollBarVisibility), typeof(XamTextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Hidden));

		public bool AcceptsReturn
		{
			get { return (bool)this.GetValue(AcceptsReturnProperty); }
			set { this.SetValue(AcceptsReturnProperty, value); }
		}

		public bool AcceptsTab
		{
			get { return (bool)this.GetValue(AcceptsTabProperty); }
			set { this.SetValue(AcceptsTabProperty, value); }
		}

		public TextAlignment TextAlignment
		{
			get { return (TextAlignment)this.GetValue(TextAlignmentProperty); }
			set { this.SetValue(TextAlignmentProperty, value); }
		}

		public TextWrapping TextWrapping
		{
			get { return (TextWrapping)this.GetValue(TextWrappingProperty); }
			set { this.SetValue(TextWrappingProperty, value); }
		}

		public ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty); }
			set { this.SetValue(HorizontalScrollBarVisibilityProperty, value); }
		}

		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty); }
			set { this.SetValue(VerticalScrollBarVisibilityProperty, value); }
		}
	}

	/// <summary>
	/// Editor whose text follows a mask.
	/// </summary>
	public class XamMaskedEditor : TextEditorBase
	{
		public XamMaskedEditor()
		{
			// Preview handlers run before the inner TextBox's own Undo/Redo bindings, so a handler of
			// ExecutingCommand can cancel the command before the text changes.
			CommandManager.AddPreviewExecutedHandler(this, new ExecutedRoutedEventHandler(OnPreviewCommandExecuted));
		}

		private void OnPreviewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			RoutedCommand command = e.Command as RoutedCommand;

			if (command != ApplicationCommands.Undo && command != ApplicationCommands.Redo)
				return;

			ExecutingCommandEventArgs executing = new ExecutingCommandEventArgs(command, e.Parameter);
			executing.RoutedEvent = ExecutingCommandEvent;
			this.RaiseEvent(executing);

			if (executing.Cancel)
				e.Handled = true;
		}

		public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask",
			typeof(string), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register("PromptChar",
			typeof(char), typeof(XamMaskedEditor), new FrameworkPropertyMetadata('_'));

		public static readonly DependencyProperty PadCharProperty = DependencyProperty.Register("PadChar",
			typeof(char), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(' '));

		public static readonly DependencyProperty DataModeProperty = DependencyProperty.Register("DataMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(MaskMode.Raw));

		public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(MaskMode.IncludeLiterals));

		public static readonly DependencyProperty ClipModeProperty = DependencyProperty.Register("ClipMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(MaskMode.Raw));

		public static readonly DependencyProperty AutoFillDateProperty = DependencyProperty.Register("AutoFillDate",
			typeof(AutoFillDate), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(AutoFillDate.None));

		public static readonly DependencyProperty AllowShiftingAcrossSectionsProperty = DependencyProperty.Register("AllowShiftingAcrossSections",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty SelectAllBehaviorProperty = DependencyProperty.Register("SelectAllBehavior",
			typeof(MaskSelectAllBehavior), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(MaskSelectAllBehavior.SelectAllCharacters));

		public static readonly DependencyProperty SpinButtonDisplayModeProperty = DependencyProperty.Register("SpinButtonDisplayMode",
			typeof(SpinButtonDisplayMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(SpinButtonDisplayMode.Never));

		public static readonly DependencyProperty SpinButtonStyleProperty = DependencyProperty.Register("SpinButtonStyle",
			typeof(Style), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SpinIncrementProperty = DependencyProperty.Register("SpinIncrement",
			typeof(object), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SpinWrapProperty = DependencyProperty.Register("SpinWrap",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty TabNavigationProperty = DependencyProperty.Register("TabNavigation",
			typeof(MaskedEditTabNavigation), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(MaskedEditTabNavigation.NextControl));

		public static readonly DependencyProperty TrimFractionalZerosProperty = DependencyProperty.Register("TrimFractionalZeros",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Raised before the editor runs Undo or Redo; Cancel stops it.</summary>
		public static readonly RoutedEvent ExecutingCommandEvent = EventManager.RegisterRoutedEvent("ExecutingCommand",
			RoutingStrategy.Bubble, typeof(EventHandler<ExecutingCommandEventArgs>), typeof(XamMaskedEditor));

		public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand
		{
			add { this.AddHandler(ExecutingCommandEvent, value); }
			remove { this.RemoveHandler(ExecutingCommandEvent, value); }
		}

		public string Mask
		{
			get { return (string)this.GetValue(MaskProperty); }
			set { this.SetValue(MaskProperty, value); }
		}

		public char PromptChar
		{
			get { return (char)this.GetValue(PromptCharProperty); }
			set { this.SetValue(PromptCharProperty, value); }
		}

		public char PadChar
		{
			get { return (char)this.GetValue(PadCharProperty); }
			set { this.SetValue(PadCharProperty, value); }
		}

		public MaskMode DataMode
		{
			get { return (MaskMode)this.GetValue(DataModeProperty); }
			set { this.SetValue(DataModeProperty, value); }
		}

		public MaskMode DisplayMode
		{
			get { return (MaskMode)this.GetValue(DisplayModeProperty); }
			set { this.SetValue(DisplayModeProperty, value); }
		}

		public MaskMode ClipMode
		{
			get { return (MaskMode)this.GetValue(ClipModeProperty); }
			set { this.SetValue(ClipModeProperty, value); }
		}
	}

	/// <summary>
	/// Masked editor for numbers.
	/// </summary>
	public class XamNumericEditor : XamMaskedEditor
	{
		protected override Type DefaultValueType
		{
			get { return typeof(double); }
		}

		public override bool IsExtentBasedOnValue(Orientation orientation)
		{
			return false;
		}
	}

	/// <summary>
	/// Masked editor for currency amounts.
	/// </summary>
	public class XamCurrencyEditor : XamNumericEditor
	{
		protected override Type DefaultValueType
		{
			get { return typeof(decimal); }
		}
	}

	/// <summary>
	/// Masked editor for dates and times, with an optional calendar drop-down.
	/// </summary>
	public class XamDateTimeEditor : XamMaskedEditor
	{
		public static readonly DependencyProperty AllowDropDownProperty = DependencyProperty.Register("AllowDropDown",
			typeof(bool), typeof(XamDateTimeEditor), new FrameworkPropertyMetadata(true));

		public bool AllowDropDown
		{
			get { return (bool)this.GetValue(AllowDropDownProperty); }
			set { this.SetValue(AllowDropDownProperty, value); }
		}

		protected override Type DefaultValueType
		{
			get { return typeof(DateTime); }
		}

		public override bool IsExtentBasedOnValue(Orientation orientation)
		{
			return false;
		}
	}

	/// <summary>Which characters a masked editor's value or text includes.</summary>
	public enum MaskMode
	{
		Raw,
		IncludeLiterals,
		IncludePromptChars,
		IncludeBoth,
		IncludeLiteralsWithPadding
	}

	/// <summary>Which parts of a date a masked editor fills in when the user leaves them out.</summary>
	public enum AutoFillDate
	{
		None,
		Year,
		MonthAndYear
	}

	/// <summary>What select-all selects in a masked editor.</summary>
	public enum MaskSelectAllBehavior
	{
		SelectAllCharacters,
		SelectEnteredCharacters
	}

	/// <summary>When a masked editor shows its spin buttons.</summary>
	public enum SpinButtonDisplayMode
	{
		Never,
		Always,
		MouseOver,
		Focused,
		OnlyInEditMode
	}

	/// <summary>Where Tab moves from a masked editor.</summary>
	public enum MaskedEditTabNavigation
	{
		NextControl,
		NextSection
	}
}
