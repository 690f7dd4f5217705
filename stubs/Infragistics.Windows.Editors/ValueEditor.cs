// Stands in for the control library's ValueEditor (editors assembly): the base of the editors that the DataPresenter hosts in its cells and that the programs place in XAML. Plain stand-in: it keeps Value and Text in step and raises the edit-mode events; it draws no template of its own.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Windows.Editors.Events;

namespace Infragistics.Windows.Editors
{
	/// <summary>
	/// Base class of the value editors.
	/// </summary>
	public abstract class ValueEditor : Control
	{
		private bool _syncingValueAndText;

		static ValueEditor()
		{
			// The element of the template (TextBox, ComboBox, CheckBox) takes the tab stop, not the editor around it.
			IsTabStopProperty.OverrideMetadata(typeof(ValueEditor), new FrameworkPropertyMetadata(false));
		}

		#region Dependency properties

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(object), typeof(ValueEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnValueChanged)));

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
			typeof(string), typeof(ValueEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnTextChanged)));

		public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register("ValueType",
			typeof(Type), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty AcceptsArrowKeysInEditModeProperty = DependencyProperty.Register("AcceptsArrowKeysInEditMode",
			typeof(bool), typeof(ValueEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty AlwaysValidateProperty = DependencyProperty.Register("AlwaysValidate",
			typeof(bool?), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format",
			typeof(string), typeof(ValueEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValueChanged)));

		public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register("FormatProvider",
			typeof(IFormatProvider), typeof(ValueEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValueChanged)));

		public static readonly DependencyProperty InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior",
			typeof(InvalidValueBehavior), typeof(ValueEditor), new FrameworkPropertyMetadata(InvalidValueBehavior.Default));

		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
			typeof(bool), typeof(ValueEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty ValueConstraintProperty = DependencyProperty.Register("ValueConstraint",
			typeof(ValueConstraint), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty ValueToTextConverterProperty = DependencyProperty.Register("ValueToTextConverter",
			typeof(IValueConverter), typeof(ValueEditor), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValueChanged)));

		private static readonly DependencyPropertyKey IsInEditModePropertyKey = DependencyProperty.RegisterReadOnly("IsInEditMode",
			typeof(bool), typeof(ValueEditor), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsInEditModeProperty = IsInEditModePropertyKey.DependencyProperty;

		public object Value
		{
			get { return this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		public string Text
		{
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}

		/// <summary>The type of <see cref="Value"/>; <see cref="DefaultValueType"/> when not set.</summary>
		public Type ValueType
		{
			get { return (Type)this.GetValue(ValueTypeProperty) ?? this.DefaultValueType; }
			set { this.SetValue(ValueTypeProperty, value); }
		}

		public bool AcceptsArrowKeysInEditMode
		{
			get { return (bool)this.GetValue(AcceptsArrowKeysInEditModeProperty); }
			set { this.SetValue(AcceptsArrowKeysInEditModeProperty, value); }
		}

		public bool? AlwaysValidate
		{
			get { return (bool?)this.GetValue(AlwaysValidateProperty); }
			set { this.SetValue(AlwaysValidateProperty, value); }
		}

		public string Format
		{
			get { return (string)this.GetValue(FormatProperty); }
			set { this.SetValue(FormatProperty, value); }
		}

		public IFormatProvider FormatProvider
		{
			get { return (IFormatProvider)this.GetValue(FormatProviderProperty); }
			set { this.SetValue(FormatProviderProperty, value); }
		}

		public InvalidValueBehavior InvalidValueBehavior
		{
			get { return (InvalidValueBehavior)this.GetValue(InvalidValueBehaviorProperty); }
			set { this.SetValue(InvalidValueBehaviorProperty, value); }
		}

		public bool IsReadOnly
		{
			get { return (bool)this.GetValue(IsReadOnlyProperty); }
			set { this.SetValue(IsReadOnlyProperty, value); }
		}

		public ValueConstraint ValueConstraint
		{
			get { return (ValueConstraint)this.GetValue(ValueConstraintProperty); }
			set { this.SetValue(ValueConstraintProperty, value); }
		}

		public IValueConverter ValueToTextConverter
		{
			get { return (IValueConverter)this.GetValue(ValueToTextConverterProperty); }
			set { this.SetValue(ValueToTextConverterProperty, value); }
		}

		public bool IsInEditMode
		{
			get { return (bool)this.GetValue(IsInEditModeProperty); }
		}

		/// <summary>The value type used when <see cref="ValueType"/> is not set.</summary>
		protected virtual Type DefaultValueType
		{
			get { return typeof(object); }
		}

		#endregion // Dependency properties

		#region Events

		public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged",
			RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ValueEditor));

		public static readonly RoutedEvent EditModeStartingEvent = EventManager.RegisterRoutedEvent("EditModeStarting",
			RoutingStrategy.Bubble, typeof(EventHandler<EditModeStartingEventArgs>), typeof(ValueEditor));

		public static readonly RoutedEvent EditModeStartedEvent = EventManager.RegisterRoutedEvent("EditModeStarted",
			RoutingStrategy.Bubble, typeof(EventHandler<EditModeStartedEventArgs>), typeof(ValueEditor));

		public static readonly RoutedEvent EditModeEndingEvent = EventManager.RegisterRoutedEvent("EditModeEnding",
			RoutingStrategy.Bubble, typeof(EventHandler<EditModeEndingEventArgs>), typeof(ValueEditor));

		public static readonly RoutedEvent EditModeEndedEvent = EventManager.RegisterRoutedEvent("EditModeEnded",
			RoutingStrategy.Bubble, typeof(EventHandler<EditModeEndedEventArgs>), typeof(ValueEditor));

		public event RoutedPropertyChangedEventHandler<object> ValueChanged
		{
			add { this.AddHandler(ValueChangedEvent, value); }
			remove { this.RemoveHandler(ValueChangedEvent, value); }
		}

		public event EventHandler<EditModeStartingEventArgs> EditModeStarting
		{
			add { this.AddHandler(EditModeStartingEvent, value); }
			remove { this.RemoveHandler(EditModeStartingEvent, value); }
		}

		public event EventHandler<EditModeStartedEventArgs> EditModeStarted
		{
			add { this.AddHandler(EditModeStartedEvent, value); }
			remove { this.RemoveHandler(EditModeStartedEvent, value); }
		}

		public event EventHandler<EditModeEndingEventArgs> EditModeEnding
		{
			add { this.AddHandler(EditModeEndingEvent, value); }
			remove { this.RemoveHandler(EditModeEndingEvent, value); }
		}

		public event EventHandler<EditModeEndedEventArgs> EditModeEnded
		{
			add { this.AddHandler(EditModeEndedEvent, value); }
			remove { this.RemoveHandler(EditModeEndedEvent, value); }
		}

		#endregion // Events

		#region Edit mode

		/// <summary>
		/// Enters edit mode unless a handler of EditModeStarting cancels; returns whether the editor is in edit mode.
		/// </summary>
		public bool StartEditMode()
		{
			if (this.IsInEditMode)
				return true;

			if (this.IsReadOnly)
				return false;

			EditModeStartingEventArgs starting = new EditModeStartingEventArgs(this);
			starting.RoutedEvent = EditModeStartingEvent;
			this.RaiseEvent(starting);

			if (starting.Cancel)
				return false;

			this.SetValue(IsInEditModePropertyKey, true);

			EditModeStartedEventArgs started = new EditModeStartedEventArgs(this);
			started.RoutedEvent = EditModeStartedEvent;
			this.RaiseEvent(started);
			return true;
		}

		/// <summary>
		/// Leaves edit mode unless a handler of EditModeEnding cancels (force ignores the cancel).
		/// </summary>
		public void EndEditMode(bool acceptChanges, bool force)
		{
			if (!this.IsInEditMode)
				return;

			EditModeEndingEventArgs ending = new EditModeEndingEventArgs(this, acceptChanges, force);
			ending.RoutedEvent = EditModeEndingEvent;
			this.RaiseEvent(ending);

			if (ending.Cancel && !force)
				return;

			this.SetValue(IsInEditModePropertyKey, false);

			EditModeEndedEventArgs ended = new EditModeEndedEventArgs(this, ending.AcceptChanges);
			ended.RoutedEvent = EditModeEndedEvent;
			this.RaiseEvent(ended);
		}

		#endregion // Edit mode

		#region Value and text

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ValueEditor editor = (ValueEditor)d;

			if (!editor._syncingValueAndText)
			{
				editor._syncingValueAndText = true;
				try
				{
					editor.Text = editor.ConvertValueToText(editor.Value);
				}
				finally
				{
					editor._syncingValueAndText = false;
				}
			}

			if (e.Property == ValueProperty)
			{
				editor.OnValueChanged(e.OldValue, e.NewValue);

				RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent);
				editor.RaiseEvent(args);
			}
		}

		/// <summary>
		/// Called when Value changes, before ValueChanged is raised.
		/// </summary>
		protected virtual void OnValueChanged(object oldValue, object newValue)
		{
		}

		private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ValueEditor editor = (ValueEditor)d;

			if (editor._syncingValueAndText)
				return;

			object value;
			if (editor.TryConvertTextToValue((string)e.NewValue, out value))
			{
				editor._syncingValueAndText = true;
				try
				{
					editor.Value = value;
				}
				finally
				{
					editor._syncingValueAndText = false;
				}
			}
		}

		/// <summary>
		/// Text shown for a value: through ValueToTextConverter when set, else formatted with Format and FormatProvider.
		/// </summary>
		protected virtual string ConvertValueToText(object value)
		{
			IValueConverter converter = this.ValueToTextConverter;
			if (converter != null)
				return converter.Convert(value, typeof(string), this, this.Culture) as string;

			if (value == null || value is DBNull)
				return string.Empty;

			IFormattable formattable = value as IFormattable;
			if (formattable != null)
				return formattable.ToString(this.Format, this.FormatProvider ?? this.Culture);

			return value.ToString();
		}

		/// <summary>
		/// Converts text to a value of <see cref="ValueType"/>; false when the text does not convert.
		/// </summary>
		protected virtual bool TryConvertTextToValue(string text, out object value)
		{
			IValueConverter converter = this.ValueToTextConverter;
			if (converter != null)
			{
				value = converter.ConvertBack(text, this.ValueType, this, this.Culture);
				return value != DependencyProperty.UnsetValue;
			}

			Type type = this.ValueType;
			if (type == typeof(object) || type == typeof(string))
			{
				value = text;
				return true;
			}

			if (string.IsNullOrEmpty(text))
			{
				value = null;
				return true;
			}

			try
			{
				Type underlying = Nullable.GetUnderlyingType(type) ?? type;
				value = System.Convert.ChangeType(text, underlying, this.FormatProvider ?? this.Culture);
				return true;
			}
			catch (Exception)
			{
				value = null;
				return false;
			}
		}

		private CultureInfo Culture
		{
			get
			{
				CultureInfo culture = this.FormatProvider as CultureInfo;
				return culture ?? CultureInfo.CurrentCulture;
			}
		}

		#endregion // Value and text

		#region Extent

		/// <summary>
		/// True when the editor's size in the given orientation follows its value (text editors grow with their text).
		/// </summary>
		public virtual bool IsExtentBasedOnValue(Orientation orientation)
		{
			return true;
		}

		#endregion // Extent

		#region GetDefaultEditorForType

		/// <summary>
		/// Returns the type of the editor that edits values of the given type.
		/// </summary>
		public static Type GetDefaultEditorForType(Type dataType)
		{
			if (dataType == null)
				return typeof(XamTextEditor);

			Type type = Nullable.GetUnderlyingType(dataType) ?? dataType;

			if (type == typeof(bool))
				return typeof(XamCheckEditor);

			if (type == typeof(DateTime))
				return typeof(XamDateTimeEditor);

			if (type == typeof(decimal))
				return typeof(XamCurrencyEditor);

			// Decimal is taken above; an enum is not numeric here, so it gets the combo editor.
			if (Infragistics.Windows.Utilities.IsNumericType(type))
				return typeof(XamNumericEditor);

			if (type.IsEnum || (typeof(IEnumerable).IsAssignableFrom(type) && type != typeof(string)))
				return typeof(XamComboEditor);

			return typeof(XamTextEditor);
		}

		#endregion // GetDefaultEditorForType
	}

	/// <summary>
	/// What an editor does with a value that fails validation when it leaves edit mode.
	/// </summary>
	public enum InvalidValueBehavior
	{
		Default,
		DisplayErrorMessage,
		RetainValue,
		RevertValue
	}
}
