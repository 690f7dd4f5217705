// Stands in for small internal helpers of the DataPresenter assembly: its string resources (SR), the boxed-value cache as the
// DataPresenter's files name it without importing the core's Helpers namespace, and the DataColumn property descriptor type.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The DataPresenter's resource strings: the resource name itself serves as text, formatted with the arguments.
	/// </summary>
	internal static class SR
	{
		public static string GetString(string name, params object[] args)
		{
			if (args == null || args.Length == 0)
				return name;

			return string.Format(CultureInfo.CurrentCulture, name + " {0}", string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.CurrentCulture))));
		}
	}

	/// <summary>
	/// Boxed values handed out again and again; the core's values where it has them.
	/// </summary>
	internal static class KnownBoxes
	{
		public static readonly object TrueBox = Infragistics.Windows.Helpers.KnownBoxes.TrueBox;
		public static readonly object FalseBox = Infragistics.Windows.Helpers.KnownBoxes.FalseBox;
		public static readonly object VisibilityVisibleBox = Infragistics.Windows.Helpers.KnownBoxes.VisibilityVisibleBox;
		public static readonly object VisibilityCollapsedBox = Infragistics.Windows.Helpers.KnownBoxes.VisibilityCollapsedBox;

		public static object FromValue(bool value)
		{
			return value ? TrueBox : FalseBox;
		}

		public static object FromValue(System.Windows.Controls.ScrollBarVisibility value)
		{
			return Infragistics.Windows.Helpers.KnownBoxes.FromValue(value);
		}
	}

	/// <summary>
	/// The property descriptor of a DataTable column (a DataRowView property).
	/// </summary>
	internal class DataColumnPropertyDescriptor : PropertyDescriptor
	{
		private readonly System.Data.DataColumn _column;

		public DataColumnPropertyDescriptor(System.Data.DataColumn column) : base(column.ColumnName, null)
		{
			_column = column;
		}

		public System.Data.DataColumn Column { get { return _column; } }
		public override Type ComponentType { get { return typeof(System.Data.DataRowView); } }
		public override bool IsReadOnly { get { return _column.ReadOnly; } }
		public override Type PropertyType { get { return _column.DataType; } }
		public override bool CanResetValue(object component) { return false; }
		public override object GetValue(object component) { return ((System.Data.DataRowView)component)[_column.ColumnName]; }
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { ((System.Data.DataRowView)component)[_column.ColumnName] = value; }
		public override bool ShouldSerializeValue(object component) { return false; }
	}
}
