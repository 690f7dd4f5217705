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

namespace Infragistics.Windows.Controls
{
	public partial class GridBagConstraint
	{
		public object Column { get; set; }
		public object ColumnSpan { get; set; }
		public object Row { get; set; }
		public object RowSpan { get; set; }
	}

	public enum SortStatus
	{
		NotSorted,
	}

	public partial class ComparisonCondition
	{
		public static bool IsCompareValueValid(ComparisonOperator currentOperator, object value, System.Globalization.CultureInfo culture, string format, ref System.Exception error) { return default; }
		public static bool IsQuantitativeComparison(ComparisonOperator currentOperator) { return default; }
		public static object GetCompatibleComparisonOperators(System.Type type, ref object cachedDefaultFilterOperatorDefaultValue) { return default; }
		public static ComparisonOperatorFlags GetComparisonOperatorFlag(ComparisonOperator filterOperatorDefaultValueResolved) { return default; }
		public static object GetComparisonOperators(ComparisonOperatorFlags dropDownItems) { return default; }
		public static Infragistics.Windows.Controls.ComparisonOperator GetCompatibleComparisonOperator(System.Type type, ComparisonOperatorFlags dropDownItems) { return default; }
	}

	public enum ComparisonOperator
	{
	}

	public enum ComparisonOperatorFlags
	{
	}

	public partial interface ICondition
	{
	}

	public partial class IGControlBase
	{
		public void AddHandler(object assigningFieldLayoutToItemEvent, System.EventHandler<AssigningFieldLayoutToItemEventArgs> value) { }
		public void RemoveHandler(object assigningFieldLayoutToItemEvent, System.EventHandler<AssigningFieldLayoutToItemEventArgs> value) { }
		protected internal virtual CommandsBase Commands { get { return default; } }
	}

	public partial class SpecialFilterOperandBase
	{
	}

	public partial class ToolWindow
	{
		public static readonly System.Windows.DependencyProperty TitleProperty;
		public System.Windows.ResizeMode ResizeMode { get; set; }
		public void SetBinding(object titleProperty, object p2) { }
		public object WindowStartupLocation { get; set; }
		public object Closing { get; set; }
		public object DialogResult { get; set; }
		public void ShowDialog(System.Windows.FrameworkElement c, object onCustomFilterDialogClosed) { }
	}

	public enum ToolWindowStartupLocation
	{
		CenterOwnerWindow,
	}

	public partial class ExpansionIndicator
	{
	}

}

