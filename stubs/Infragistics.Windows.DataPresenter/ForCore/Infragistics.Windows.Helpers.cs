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

namespace Infragistics.Windows.Helpers
{
	public static partial class Utilities
	{
		public static object GetPropertyValueFromStyle(System.Windows.Style style, System.Windows.DependencyProperty templateProperty, bool p3) { return default; }
		public static object CreateBindingObject(object titleDescriptionProperty, System.Windows.Data.BindingMode oneWay, CustomFilterSelectionControl customDialog) { return default; }
		public static object GetAncestorFromType(System.Windows.FrameworkElement expander, System.Type p2, bool p3, RecordPresenter rp) { return default; }
		public static bool ShouldSerialize(object fixedLocationProperty, Infragistics.Windows.DataPresenter.Field p2) { return default; }
		public static System.Windows.Media.Matrix GetDeviceMatrix(bool p1, Infragistics.Windows.DataPresenter.TreeLineRenderer p2) { return default; }
		public static int GetLineCount(string p1) { return default; }
		public static object GetDescendantFromType(RecordListControl recordList, System.Type p2, bool p3) { return default; }
		public static void SetIsHiddenElementForMeasuring(DataRecordPresenter recordPresenter, bool p2) { }
		public static object GetDescendantFromName(HeaderLabelArea headerArea, string p2) { return default; }
		public static void ShowMessageBox(Infragistics.Windows.DataPresenter.DataPresenterBase p1, string message, string title, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage image) { }
		public static bool IsNumericType(object p1) { return default; }
		public static object GetAncestorFromType(System.Windows.Controls.Panel panel, System.Type p2, bool p3) { return default; }
	}

	public partial class MethodDelegate
	{
		public MethodDelegate(object onLayoutUpdated) { }
	}

}

