// GENHEADER
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;

namespace Infragistics.Windows.Editors
{
	public enum InvalidValueBehavior
	{
			Default,
	}

	public partial class TextEditorBase
	{
		public static readonly System.Windows.DependencyProperty NullTextProperty;
		public static readonly System.Windows.DependencyProperty ValueToDisplayTextConverterProperty;
	}

	public partial class ValueConstraint
	{
		public bool Validate(object value, System.Type valueType, object all, System.Globalization.CultureInfo culture, string format, ref string errorMessage) { return default; }
	}

	public enum ValueConstraintFlags
	{
		All,
	}

	public partial class ValueEditor
	{
		public static System.Type GetDefaultEditorForType(System.Type editAsType) { return default; }
		public static readonly System.Windows.DependencyProperty AcceptsArrowKeysInEditModeProperty;
		public static readonly System.Windows.DependencyProperty AlwaysValidateProperty;
		public static readonly System.Windows.DependencyProperty FormatProperty;
		public static readonly System.Windows.DependencyProperty FormatProviderProperty;
		public static readonly System.Windows.DependencyProperty ValueConstraintProperty;
		public static readonly System.Windows.DependencyProperty ValueToTextConverterProperty;
		public static readonly System.Windows.DependencyProperty InvalidValueBehaviorProperty;
		public static readonly System.Windows.DependencyProperty IsReadOnlyProperty;
		public void SetValue(System.Windows.DependencyProperty styleProperty, System.Windows.Style style) { }
	}

	public partial class XamCheckEditor
	{
		public static readonly System.Windows.DependencyProperty IsThreeStateProperty;
	}

	public partial class XamComboEditor
	{
		public static readonly System.Windows.DependencyProperty ComboBoxStyleProperty;
		public static readonly System.Windows.DependencyProperty DisplayMemberPathProperty;
		public static readonly System.Windows.DependencyProperty DisplayValueSourceProperty;
		public static readonly System.Windows.DependencyProperty DropDownButtonDisplayModeProperty;
		public static readonly System.Windows.DependencyProperty DropDownButtonStyleProperty;
		public static readonly System.Windows.DependencyProperty DropDownResizeModeProperty;
		public static readonly System.Windows.DependencyProperty IsEditableProperty;
		public static readonly System.Windows.DependencyProperty ItemsSourceProperty;
		public static readonly System.Windows.DependencyProperty LimitToListProperty;
		public static readonly System.Windows.DependencyProperty MaxDropDownHeightProperty;
		public static readonly System.Windows.DependencyProperty MaxDropDownWidthProperty;
		public static readonly System.Windows.DependencyProperty MinDropDownWidthProperty;
		public static readonly System.Windows.DependencyProperty PreDropDownAreaTemplateProperty;
		public static readonly System.Windows.DependencyProperty PostDropDownAreaTemplateProperty;
		public static readonly System.Windows.DependencyProperty ValuePathProperty;
		public bool IsEditable { get; set; }
	}

	public partial class XamDateTimeEditor
	{
		public static readonly System.Windows.DependencyProperty AllowDropDownProperty;
	}

	public partial class XamMaskedEditor
	{
		public static readonly System.Windows.DependencyProperty AllowShiftingAcrossSectionsProperty;
		public static readonly System.Windows.DependencyProperty AutoFillDateProperty;
		public static readonly System.Windows.DependencyProperty ClipModeProperty;
		public static readonly System.Windows.DependencyProperty DataModeProperty;
		public static readonly System.Windows.DependencyProperty DisplayModeProperty;
		public static readonly System.Windows.DependencyProperty MaskProperty;
		public static readonly System.Windows.DependencyProperty PadCharProperty;
		public static readonly System.Windows.DependencyProperty PromptCharProperty;
		public static readonly System.Windows.DependencyProperty SelectAllBehaviorProperty;
		public static readonly System.Windows.DependencyProperty SpinButtonDisplayModeProperty;
		public static readonly System.Windows.DependencyProperty SpinButtonStyleProperty;
		public static readonly System.Windows.DependencyProperty SpinIncrementProperty;
		public static readonly System.Windows.DependencyProperty SpinWrapProperty;
		public static readonly System.Windows.DependencyProperty TabNavigationProperty;
		public static readonly System.Windows.DependencyProperty TrimFractionalZerosProperty;
	}

	public partial class XamTextEditor
	{
		public static readonly System.Windows.DependencyProperty AcceptsReturnProperty;
		public static readonly System.Windows.DependencyProperty AcceptsTabProperty;
		public static readonly System.Windows.DependencyProperty HorizontalScrollBarVisibilityProperty;
		public static readonly System.Windows.DependencyProperty TextAlignmentProperty;
		public static readonly System.Windows.DependencyProperty TextWrappingProperty;
		public static readonly System.Windows.DependencyProperty VerticalScrollBarVisibilityProperty;
	}

}

