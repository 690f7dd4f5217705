// Stands in for the DataPresenter's record engine at its plainest: a record manager builds its records from its data source
// (one DataRecord per item through the DataRecordsSynchronizer, or one GroupByRecord per group of a grouped collection view)
// and rebuilds them when the source reports a change; each data record gets the field layout that matches its item (the
// presenter's FieldLayouts generate one when none does) and reads its cell values through that layout's property
// descriptors; a data record's list-valued fields give it expandable field records whose child records come from the list.
// Also here: field collections owning their fields, the property descriptor provider of an item (its properties, the
// attributes and child elements of an XML element), and the customization kinds of Save/Load/ClearCustomizations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using System.Xml;

namespace Infragistics.Windows.DataPresenter
{
	public partial class RecordManager
	{
		private readonly List<DataRecord> _unsorted = new List<DataRecord>();
		private readonly RecordCollection _records;
		private readonly Dictionary<object, FieldLayout.LayoutPropertyDescriptorProvider> _layoutProviders = new Dictionary<object, FieldLayout.LayoutPropertyDescriptorProvider>();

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
		/// Takes a data source and builds the records from it; a source that reports changes rebuilds them on each change.
		/// </summary>
		internal void SetDataSource(IEnumerable dataSource)
		{
			if (dataSource != this.DataSource)
			{
				INotifyCollectionChanged oldSource = this.DataSource as INotifyCollectionChanged;
				INotifyCollectionChanged newSource = dataSource as INotifyCollectionChanged;

				if (oldSource != null)
					CollectionChangedEventManager.RemoveHandler(oldSource, this.OnDataSourceCollectionChanged);

				if (newSource != null)
					CollectionChangedEventManager.AddHandler(newSource, this.OnDataSourceCollectionChanged);

				_layoutProviders.Clear();
			}

			this.DataSource = dataSource;
			this.FieldLayout = null;
			this.SynchronizeRecords();
		}

		private void OnDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.SynchronizeRecords();
		}

		/// <summary>
		/// Rebuilds the records from the data source; records whose items left it are marked deleted.
		/// </summary>
		internal void SynchronizeRecords()
		{
			IEnumerable dataSource = this.DataSource;
			HashSet<DataRecord> previous = new HashSet<DataRecord>(_unsorted);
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
					groupByRecord.FieldLayout = this.FieldLayout;
					groupInfo.GroupByRecord = groupByRecord;

					RecordCollection children = new RecordCollection();
					children.ParentRecordManager = this;
					groupByRecord.ChildRecords = children;
					VUtils.CreateDataRecordsSynchronizerHelper(children, ToList(cvg.Items));

					foreach (DataRecord child in children)
					{
						this.InitializeFieldLayout(child);
						_unsorted.Add(child);
					}

					_records.SparseArray.Add(groupByRecord);
				}

				_records.RaiseChangeEvents(true);
			}
			else
			{
				// records of groups do not carry over to a flat list
				if (_records.Count > 0 && !(_records[0] is DataRecord))
					_records.SparseArray.Clear();

				VUtils.CreateDataRecordsSynchronizerHelper(_records, ToList(dataSource));

				foreach (DataRecord record in _records)
				{
					this.InitializeFieldLayout(record);
					_unsorted.Add(record);
				}
			}

			if (this.FieldLayout == null && _unsorted.Count > 0)
				this.FieldLayout = _unsorted[0].FieldLayout;

			foreach (DataRecord record in _unsorted)
				previous.Remove(record);

			foreach (DataRecord record in previous)
				record.IsDeleted = true;

			if (previous.Count > 0 && this.DataPresenter != null)
				this.DataPresenter.OnRecordsDeleted();
		}

		/// <summary>
		/// Gives a new record the field layout of its item's kind, found or generated by the presenter's FieldLayouts, and the
		/// property descriptors it reads its values through.
		/// </summary>
		private void InitializeFieldLayout(DataRecord record)
		{
			if (record.PropertyDescriptorProvider != null || record.DataItem == null || this.DataPresenter == null)
				return;

			object key = PropertyDescriptorProvider.GetKey(record.DataItem, this.DataSource);
			FieldLayout.LayoutPropertyDescriptorProvider layoutProvider;

			if (!_layoutProviders.TryGetValue(key, out layoutProvider))
			{
				PropertyDescriptorProvider provider = PropertyDescriptorProvider.Create(record.DataItem, this.DataSource);
				_layoutProviders[key] = layoutProvider = this.DataPresenter.FieldLayouts.GetLayoutProvider(provider);
			}

			record.PropertyDescriptorProvider = layoutProvider;
			record.FieldLayout = layoutProvider.FieldLayout;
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
			ExpandAll(this, recursive);
		}

		private static void ExpandAll(IEnumerable records, bool recursive)
		{
			foreach (Record record in records)
			{
				record.IsExpanded = true;

				IEnumerable children = recursive ? record.NestedRecords : null;
				if (children != null)
					ExpandAll(children, true);
			}
		}
	}

	public partial class Record
	{
		private bool _isExpanded;
		private bool _isSelected;

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					this.RaisePropertyChangedEvent("IsExpanded");
				}
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					this.RaisePropertyChangedEvent("IsSelected");
				}
			}
		}

		/// <summary>
		/// Expands or collapses the record; false when it already was.
		/// </summary>
		public bool ExpandCollapse(bool expand, bool p2, bool p3)
		{
			if (this.IsExpanded == expand)
				return false;

			this.IsExpanded = expand;
			return true;
		}

		/// <summary>
		/// The records shown under this one when it is expanded; null when it has none.
		/// </summary>
		internal virtual IEnumerable NestedRecords
		{
			get { return null; }
		}
	}

	public partial class GroupByRecord
	{
		private readonly GroupInfo _groupInfo;

		internal GroupByRecord(Field groupByField, RecordCollectionBase groupByRecordsColl, GroupInfo groupInfo)
		{
			this.GroupByField = groupByField;
			_groupInfo = groupInfo;
		}

		/// <summary>
		/// The group's text: its value and the number of its records.
		/// </summary>
		public string DescriptionWithSummaries
		{
			get { return _groupInfo != null ? string.Format("{0} ({1})", _groupInfo.Value, _groupInfo.ChildDataRecordCount) : null; }
		}

		internal override IEnumerable NestedRecords
		{
			get { return this.ChildRecords; }
		}
	}

	public partial class DataRecord
	{
		private CellCollection _cells;
		private RecordCollection _childRecords;

		/// <summary>
		/// The cells of the record, one per field, made when first asked for.
		/// </summary>
		public CellCollection Cells
		{
			get
			{
				if (_cells == null)
				{
					_cells = new CellCollection(this);

					INotifyPropertyChanged item = this.DataItem as INotifyPropertyChanged;
					if (item != null)
						PropertyChangedEventManager.AddHandler(item, this.OnDataItemPropertyChanged, string.Empty);
				}

				return _cells;
			}
		}

		/// <summary>
		/// The expandable field records of the record: one per field of its layout that holds a list.
		/// </summary>
		public RecordCollection ChildRecords
		{
			get
			{
				if (_childRecords == null)
				{
					_childRecords = new RecordCollection();
					_childRecords.ParentRecordManager = this.RecordManager;

					if (this.FieldLayout != null)
					{
						foreach (Field expandableField in this.FieldLayout.Fields)
						{
							if (expandableField.IsExpandableResolved)
								_childRecords.SparseArray.Add(new ExpandableFieldRecord(this, expandableField));
						}
					}
				}

				return _childRecords;
			}
		}

		internal override IEnumerable NestedRecords
		{
			get { return this.ChildRecords.Count > 0 ? this.ChildRecords : null; }
		}

		/// <summary>
		/// The data property the field shows, through the record's field layout.
		/// </summary>
		public PropertyDescriptor GetPropertyDescriptor(Field field)
		{
			FieldLayout.LayoutPropertyDescriptorProvider provider = this.PropertyDescriptorProvider;
			FieldLayout.FieldDescriptor descriptor = provider != null && field != null ? provider.GetFieldDescriptor(field) : null;

			return descriptor != null ? descriptor.PropertyDescriptor : null;
		}

		/// <summary>
		/// The value the field shows for this record: its data property, or for an unbound field the value at its binding path.
		/// </summary>
		public object GetCellValue(Field field)
		{
			object dataItem = this.DataItem;

			if (dataItem == null || field == null)
				return null;

			PropertyDescriptor propertyDescriptor = this.GetPropertyDescriptor(field);
			if (propertyDescriptor != null)
				return propertyDescriptor.GetValue(dataItem);

			UnboundField unboundField = field as UnboundField;
			if (unboundField == null || unboundField.BindingPath == null)
				return null;

			object value = dataItem;
			foreach (string name in unboundField.BindingPath.Path.Split('.'))
			{
				PropertyDescriptor step = value != null ? Infragistics.Windows.DataPresenter.PropertyDescriptorProvider.GetItemProperties(value).Find(name, false) : null;
				value = step != null ? step.GetValue(value) : null;
			}

			return value;
		}

		public Cell GetCellIfAllocated(Field field)
		{
			return _cells != null ? _cells.GetCellIfAllocated(field) : null;
		}

		private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			foreach (Cell cell in _cells.AllocatedCells)
			{
				if (string.IsNullOrEmpty(e.PropertyName) || cell.Field.Name == e.PropertyName)
					cell.OnValueChanged();
			}

			if (_childRecords != null)
			{
				foreach (ExpandableFieldRecord record in _childRecords)
				{
					if (string.IsNullOrEmpty(e.PropertyName) || record.Field.Name == e.PropertyName)
						record.RefreshChildRecords();
				}
			}
		}
	}

	public partial class ExpandableFieldRecord
	{
		private RecordManager _childRecordManager;

		internal ExpandableFieldRecord(DataRecord parentRecord, Field field)
		{
			this.ParentDataRecord = parentRecord;
			this.Field = field;
			this.FieldLayout = parentRecord.FieldLayout;
			this.DataPresenter = parentRecord.DataPresenter;
			this.RecordManager = parentRecord.RecordManager;
			this.IsHeaderVisible = true;
		}

		/// <summary>
		/// The field whose list the child records show.
		/// </summary>
		public Field Field { get; private set; }

		/// <summary>
		/// The records of the items of the field's list in the parent record.
		/// </summary>
		public RecordCollection ChildRecords
		{
			get
			{
				if (_childRecordManager == null)
				{
					_childRecordManager = new RecordManager(this.DataPresenter);
					this.RefreshChildRecords();
				}

				return _childRecordManager.Records;
			}
		}

		internal override IEnumerable NestedRecords
		{
			get { return this.ChildRecords; }
		}

		/// <summary>
		/// Takes the field's current list in the parent record as the child records' source.
		/// </summary>
		internal void RefreshChildRecords()
		{
			if (_childRecordManager != null)
				_childRecordManager.SetDataSource(((DataRecord)this.ParentDataRecord).GetCellValue(this.Field) as IEnumerable);
		}
	}

	public partial class CellCollection
	{
		private readonly DataRecord _record;
		private readonly Dictionary<Field, Cell> _cells = new Dictionary<Field, Cell>();

		internal CellCollection()
		{
		}

		internal CellCollection(DataRecord record)
		{
			_record = record;
		}

		/// <summary>
		/// The record's cell of the field.
		/// </summary>
		public Cell this[Field field]
		{
			get
			{
				Cell cell;
				if (!_cells.TryGetValue(field, out cell))
				{
					cell = new Cell();
					cell.Field = field;
					cell.Record = _record;
					cell.DataPresenter = _record.DataPresenter;
					_cells[field] = cell;
				}

				return cell;
			}
		}

		internal IEnumerable<Cell> AllocatedCells
		{
			get { return _cells.Values; }
		}

		internal Cell GetCellIfAllocated(Field field)
		{
			Cell cell;
			return field != null && _cells.TryGetValue(field, out cell) ? cell : null;
		}
	}

	public partial class Cell
	{
		/// <summary>
		/// The value the cell's field shows for its record.
		/// </summary>
		public object Value
		{
			get { return this.Record != null ? this.Record.GetCellValue(this.Field) : null; }
		}

		internal void OnValueChanged()
		{
			this.RaisePropertyChangedEvent("Value");
		}
	}

	public partial class FieldCollection
	{
		private readonly FieldLayout _owner;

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
				int index = this.IndexOf(name);
				return index >= 0 ? this[index] : null;
			}
		}

		/// <summary>
		/// The position of the field with the given name, or -1.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Name == name)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// The field bound by name to the property, or null.
		/// </summary>
		public Field GetFieldFromPropertyDescriptor(PropertyDescriptor propertyDescriptor)
		{
			foreach (Field field in this)
			{
				if (field.DoesPropertyMatch(propertyDescriptor))
					return field;
			}

			return null;
		}

		protected override void InsertItem(int index, Field item)
		{
			base.InsertItem(index, item);

			if (_owner != null && item != null)
				item.Initialize(_owner);
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			this.Version++;
			base.OnCollectionChanged(e);

			if (_owner != null)
				_owner.OnLayoutChanged();
		}
	}

	public partial class FieldLayoutCollection
	{
		private readonly DataPresenterBase _presenter;

		internal FieldLayoutCollection(DataPresenterBase presenter)
		{
			_presenter = presenter;
		}

		protected override void InsertItem(int index, FieldLayout item)
		{
			base.InsertItem(index, item);

			if (_presenter != null && item != null)
				item.DataPresenter = _presenter;
		}

		/// <summary>
		/// The layout for the data the provider describes: the first layout that matches it, else a new one generated from it;
		/// its fields are initialized from the provider the first time data reaches it.
		/// </summary>
		internal FieldLayout.LayoutPropertyDescriptorProvider GetLayoutProvider(PropertyDescriptorProvider provider)
		{
			FieldLayout fieldLayout = null;

			foreach (FieldLayout candidate in this)
			{
				if (candidate.Matches(provider))
				{
					fieldLayout = candidate;
					break;
				}
			}

			if (fieldLayout == null)
			{
				fieldLayout = new FieldLayout();
				fieldLayout._generatedForKey = provider.Key;
				this.Add(fieldLayout);
			}

			fieldLayout.InitializeFields(provider);

			FieldLayout.LayoutPropertyDescriptorProvider layoutProvider = new FieldLayout.LayoutPropertyDescriptorProvider(fieldLayout, provider);

			if (fieldLayout._propertyDescriptorProviders == null)
				fieldLayout._propertyDescriptorProviders = new List<WeakReference>();

			fieldLayout._propertyDescriptorProviders.Add(new WeakReference(layoutProvider));

			return layoutProvider;
		}
	}

	/// <summary>
	/// The properties of the items of a data source: those of its typed list, of an XML element's attributes and child
	/// elements, or of the item itself.
	/// </summary>
	public partial class PropertyDescriptorProvider
	{
		private PropertyDescriptorCollection _properties;

		public object Source { get; set; }

		/// <summary>
		/// What the properties belong to: the typed list, the XML element name or the item type.
		/// </summary>
		internal object Key { get; private set; }

		public PropertyDescriptorCollection GetProperties()
		{
			return _properties;
		}

		internal static object GetKey(object item, IEnumerable list)
		{
			XmlElement element = item as XmlElement;

			if (element != null)
				return element.Name;

			if (list is ITypedList)
				return list;

			return item.GetType();
		}

		internal static PropertyDescriptorProvider Create(object item, IEnumerable list)
		{
			PropertyDescriptorProvider provider = new PropertyDescriptorProvider();
			ITypedList typedList = list as ITypedList;

			provider.Source = list;
			provider.Key = GetKey(item, list);
			provider._properties = typedList != null && !(item is XmlElement)
				? typedList.GetItemProperties(null)
				: GetItemProperties(item);

			return provider;
		}

		internal static PropertyDescriptorCollection GetItemProperties(object item)
		{
			XmlElement element = item as XmlElement;

			if (element != null)
				return XmlNodePropertyDescriptor.GetProperties(element);

			return TypeDescriptor.GetProperties(item);
		}
	}

	/// <summary>
	/// A property of an XML element: the value of one of its attributes or the text of its first child element of a name.
	/// </summary>
	internal class XmlNodePropertyDescriptor : PropertyDescriptor
	{
		private readonly bool _isAttribute;

		private XmlNodePropertyDescriptor(string name, bool isAttribute)
			: base(name, null)
		{
			_isAttribute = isAttribute;
		}

		internal static PropertyDescriptorCollection GetProperties(XmlElement element)
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

			foreach (XmlAttribute attribute in element.Attributes)
				properties.Add(new XmlNodePropertyDescriptor(attribute.Name, true));

			foreach (XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement && properties.Find(child.Name, false) == null)
					properties.Add(new XmlNodePropertyDescriptor(child.Name, false));
			}

			return properties;
		}

		public override object GetValue(object component)
		{
			XmlElement element = component as XmlElement;

			if (element == null)
				return null;

			if (_isAttribute)
				return element.HasAttribute(this.Name) ? element.GetAttribute(this.Name) : null;

			XmlElement child = element[this.Name];
			return child != null ? child.InnerText : null;
		}

		public override Type ComponentType { get { return typeof(XmlElement); } }
		public override bool IsReadOnly { get { return true; } }
		public override Type PropertyType { get { return typeof(string); } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { }
		public override bool ShouldSerializeValue(object component) { return false; }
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
