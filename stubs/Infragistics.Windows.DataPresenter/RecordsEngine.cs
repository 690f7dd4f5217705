// Stands in for the DataPresenter's record engine at its plainest: the root record manager builds its records from the data
// source (one DataRecord per item through the DataRecordsSynchronizer, or one GroupByRecord per group of a grouped collection
// view); field collections own their fields; the customization kinds of Save/Load/ClearCustomizations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
	public partial class RecordManager
	{
		private readonly List<DataRecord> _unsorted = new List<DataRecord>();
		private readonly RecordCollection _records;

		internal RecordManager(DataPresenterBase dataPresenter)
		{
			this.DataPresenter = dataPresenter;
			_records = new RecordCollection();
			_records.ParentRecordManager = this;
		}

		public DataPresenterBase DataPresenter { get; private set; }

		public IEnumerable DataSource { get; private set; }

		/// <summary>
		/// The layout the root records use.
		/// </summary>
		public FieldLayout FieldLayout { get; private set; }

		/// <summary>
		/// The data records in data-source order.
		/// </summary>
		public IList<DataRecord> Unsorted { get { return _unsorted; } }

		/// <summary>
		/// The root records.
		/// </summary>
		public RecordCollection Records { get { return _records; } }

		/// <summary>
		/// Rebuilds the root records from the data source.
		/// </summary>
		internal void SetDataSource(IEnumerable dataSource, FieldLayout fieldLayout)
		{
			this.DataSource = dataSource;
			this.FieldLayout = fieldLayout;
			_unsorted.Clear();

			ICollectionView view = dataSource as ICollectionView;

			if (view != null && view.Groups != null && view.Groups.Count > 0)
			{
				_records.SparseArray.Clear();

				foreach (object group in view.Groups)
				{
					CollectionViewGroup cvg = group as CollectionViewGroup;
					if (cvg == null)
						continue;

					CollectionViewGroupInfo groupInfo = new CollectionViewGroupInfo(cvg);
					GroupByRecord groupByRecord = new GroupByRecord(null, _records, groupInfo);
					groupByRecord.CommonValueInternal = groupInfo;
					groupByRecord.ParentCollection = _records;
					groupByRecord.DataPresenter = this.DataPresenter;
					groupByRecord.FieldLayout = fieldLayout;
					groupInfo.GroupByRecord = groupByRecord;

					RecordCollection children = new RecordCollection();
					children.ParentRecordManager = this;
					groupByRecord.ChildRecords = children;
					VUtils.CreateDataRecordsSynchronizerHelper(children, ToList(cvg.Items));

					foreach (DataRecord child in children)
						_unsorted.Add(child);

					_records.SparseArray.Add(groupByRecord);
				}

				_records.RaiseChangeEvents(true);
			}
			else
			{
				VUtils.CreateDataRecordsSynchronizerHelper(_records, ToList(dataSource));

				foreach (DataRecord record in _records)
					_unsorted.Add(record);
			}
		}

		private static IList<object> ToList(IEnumerable items)
		{
			List<object> list = new List<object>();

			if (items != null)
			{
				foreach (object item in items)
					list.Add(item);
			}

			return list;
		}
	}

	public partial class RecordCollection
	{
		/// <summary>
		/// Expands every record of the collection, and when <paramref name="recursive"/> is true their descendants too.
		/// </summary>
		public void ExpandAll(bool recursive)
		{
			foreach (Record record in this)
			{
				record.IsExpanded = true;

				GroupByRecord groupByRecord = record as GroupByRecord;
				if (recursive && groupByRecord != null && groupByRecord.ChildRecords != null)
					groupByRecord.ChildRecords.ExpandAll(true);
			}
		}
	}

	public partial class FieldCollection
	{
		private readonly FieldLayout _owner;

		public FieldCollection()
		{
		}

		internal FieldCollection(FieldLayout owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// The field with the given name, or null.
		/// </summary>
		public Field this[string name]
		{
			get
			{
				foreach (Field field in this)
				{
					if (field.Name == name)
						return field;
				}

				return null;
			}
		}

		protected override void InsertItem(int index, Field item)
		{
			base.InsertItem(index, item);

			if (_owner != null && item != null)
				item.Initialize(_owner);
		}
	}

	/// <summary>
	/// The kinds of customization that Save/Load/ClearCustomizations handle.
	/// </summary>
	[Flags]
	public enum CustomizationType
	{
		None = 0,
		FieldPosition = 0x1,
		FieldExtent = 0x2,
		GroupingAndSorting = 0x4,
		RecordFilters = 0x8,
		SummaryDefinitions = 0x10,
		All = 0x1f,
	}
}
