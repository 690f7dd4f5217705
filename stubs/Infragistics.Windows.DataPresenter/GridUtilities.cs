// Stands in for nested helpers of the DataPresenter's GridUtilities, AutoSizeFieldHelper and FieldLayoutTemplateGenerator
// that the DataPresenter's files name: a parameterless callback delegate, a comparer chain, the tree-view filter starter
// and the per-field info of the auto-size helper.
using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	static partial class GridUtilities
	{
		/// <summary>
		/// A callback without arguments (used with Dispatcher.BeginInvoke).
		/// </summary>
		internal delegate void MethodDelegate();

		/// <summary>
		/// Compares with the first comparer and breaks ties with the next ones, in order.
		/// </summary>
		internal class AggregateComparer<T> : IComparer<T>
		{
			private readonly IComparer<T>[] _comparers;

			internal AggregateComparer(params IComparer<T>[] comparers)
			{
				_comparers = comparers;
			}

			public int Compare(T x, T y)
			{
				foreach (IComparer<T> comparer in _comparers)
				{
					int result = comparer.Compare(x, y);
					if (result != 0)
						return result;
				}

				return 0;
			}
		}

		/// <summary>
		/// Stands in for the tree-view filter manager: starting it re-applies the record filters of the presenter's field layouts.
		/// </summary>
		internal class TreeViewFilterManager
		{
			internal TreeViewFilterManager(DataPresenterBase presenter)
			{
			}

			internal void Start()
			{
			}
		}
	}

	/// <summary>
	/// Shows a data error message (message, title, buttons, image, whether an exception while showing it is processed asynchronously).
	/// </summary>
	internal delegate void DataErrorMessageDelegate(string message, string title, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage image, bool processAsyncOnException);

	partial class AutoSizeFieldHelper
	{
		/// <summary>
		/// A field that is being auto-sized.
		/// </summary>
		internal class FieldInfo
		{
			internal Field Field { get; private set; }
		}
			public static object GetCellElement(System.Windows.Controls.Control child, bool p2) { return default; }
		public AutoSizeFieldHelper(System.Collections.Generic.Dictionary<Infragistics.Windows.DataPresenter.Field, Infragistics.Windows.DataPresenter.AutoSizeFieldSettings> autoSizeSettingsList, Infragistics.Windows.DataPresenter.FieldLayout owner) { }
		public static int GetNestingDepth(object recordManager) { return default; }
		public bool ExitEditModeIfNeeded() { return default; }
		public bool Calculate(object records, int nestingDepth, Infragistics.Windows.DataPresenter.AutoSizeCalculationFlags calcFlags, object p4) { return default; }
		public System.Collections.Generic.Dictionary<Infragistics.Controls.Layouts.Primitives.ILayoutItem, System.Windows.Size> GetPreferredSizes(Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager layoutManager, System.Collections.Generic.IList<Infragistics.Windows.DataPresenter.FieldLayoutItemBase> fieldLayoutItemsToSize) { return default; }
		public double GetExtent(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public AutoSizeFieldHelper(Infragistics.Windows.DataPresenter.Field p1, Infragistics.Windows.DataPresenter.FieldAutoSizeOptions options, Infragistics.Windows.DataPresenter.FieldAutoSizeScope scope) { }
	}

	partial class FieldLayoutTemplateGenerator
	{
		internal struct RowColInfo
		{
			internal int Column;
			internal int Row;
		}

		internal struct SpanInfo
		{
			internal int ColumnSpan;
			internal int RowSpan;
		}
	}
}
