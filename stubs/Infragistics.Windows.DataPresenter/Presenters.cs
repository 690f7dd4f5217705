// Stands in for the DataPresenter's presentation at its plainest: the grid's record list shows the field labels of its
// records' layout above one row per record; a row shows each field's value at the field's position in the layout (a cell
// uses the field's CellValuePresenterStyle and, where set, its editor) and, when expanded, its child records below it.
// Clicking a row selects and activates its record; dropping a field label onto another moves the field there. The looks
// come from themes/generic.xaml.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public partial class XamDataGrid
	{
		static XamDataGrid()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataGrid), new FrameworkPropertyMetadata(typeof(XamDataGrid)));
		}
	}

	public partial class XamDataPresenter
	{
		static XamDataPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataPresenter), new FrameworkPropertyMetadata(typeof(XamDataPresenter)));
		}
	}

	/// <summary>
	/// A list of records (the root records, the children of a record): the labels of its data records' layout, then the records.
	/// </summary>
	public partial class RecordListControl
	{
		static RecordListControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordListControl), new FrameworkPropertyMetadata(typeof(RecordListControl)));
		}

		public RecordListControl()
		{
			this.ItemTemplateSelector = RecordTemplateSelector.Instance;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this.UpdateHeader();
		}

		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			this.UpdateHeader();
		}

		private void UpdateHeader()
		{
			Decorator headerSite = this.GetTemplateChild("PART_HeaderSite") as Decorator;

			if (headerSite == null)
				return;

			DataRecord firstRecord = null;

			foreach (object item in this.Items)
			{
				firstRecord = item as DataRecord;
				if (firstRecord != null)
					break;
			}

			FieldLayout fieldLayout = firstRecord != null ? firstRecord.FieldLayout : null;
			FieldCellArea header = headerSite.Child as FieldCellArea;

			if (header == null || header.FieldLayout != fieldLayout)
				headerSite.Child = fieldLayout != null ? new FieldCellArea(fieldLayout, null) : null;

			// the labels line up with the cells, which follow the rows' expansion indicators
			headerSite.Margin = new Thickness(firstRecord != null && firstRecord.ChildRecords.Count > 0 ? 16 : 0, 0, 0, 0);
		}

		/// <summary>
		/// Shows each record in the presenter of its kind.
		/// </summary>
		private sealed class RecordTemplateSelector : DataTemplateSelector
		{
			internal static readonly RecordTemplateSelector Instance = new RecordTemplateSelector();

			private readonly DataTemplate _dataRecordTemplate = CreateTemplate(typeof(DataRecordPresenter));
			private readonly DataTemplate _groupByRecordTemplate = CreateTemplate(typeof(GroupByRecordPresenter));
			private readonly DataTemplate _expandableFieldRecordTemplate = CreateTemplate(typeof(ExpandableFieldRecordPresenter));

			public override DataTemplate SelectTemplate(object item, DependencyObject container)
			{
				if (item is GroupByRecord)
					return _groupByRecordTemplate;

				if (item is ExpandableFieldRecord)
					return _expandableFieldRecordTemplate;

				return item is DataRecord ? _dataRecordTemplate : null;
			}

			private static DataTemplate CreateTemplate(Type presenterType)
			{
				FrameworkElementFactory presenter = new FrameworkElementFactory(presenterType);
				presenter.SetBinding(RecordPresenter.RecordProperty, new Binding());

				DataTemplate template = new DataTemplate();
				template.VisualTree = presenter;
				template.Seal();
				return template;
			}
		}
	}

	public partial class RecordPresenter
	{
		public static readonly DependencyProperty RecordProperty = DependencyProperty.Register("Record", typeof(Record), typeof(RecordPresenter),
			new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnRecordChanged)));

		/// <summary>
		/// The record shown.
		/// </summary>
		public Record Record
		{
			get { return (Record)this.GetValue(RecordProperty); }
			set { this.SetValue(RecordProperty, value); }
		}

		public Visibility ExpansionIndicatorVisibility
		{
			get { return (Visibility)this.GetValue(ExpansionIndicatorVisibilityProperty); }
		}

		private static void OnRecordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RecordPresenter presenter = (RecordPresenter)d;
			Record oldRecord = (Record)e.OldValue;
			Record newRecord = (Record)e.NewValue;

			if (oldRecord != null)
			{
				PropertyChangedEventManager.RemoveHandler(oldRecord, presenter.OnRecordPropertyChanged, string.Empty);

				if (oldRecord.AssociatedRecordPresenter == presenter)
					oldRecord.AssociatedRecordPresenter = null;
			}

			if (newRecord != null)
			{
				PropertyChangedEventManager.AddHandler(newRecord, presenter.OnRecordPropertyChanged, string.Empty);
				newRecord.AssociatedRecordPresenter = presenter;
			}

			presenter.FieldLayout = newRecord != null ? newRecord.FieldLayout : null;
			presenter.NestedContent = null;
			presenter.OnRecordChanged(oldRecord, newRecord);
			presenter.PrepareContainerForItem(newRecord);
		}

		private void OnRecordPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnRecordPropertyChanged(e);
		}

		protected virtual void OnRecordChanged(Record oldRecord, Record newRecord)
		{
			this.UpdateRecordContent();
			this.UpdateNestedContent();
		}

		protected virtual void OnRecordPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsExpanded")
				this.UpdateNestedContent();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this.UpdateRecordContent();
			this.UpdateNestedContent();
		}

		/// <summary>
		/// The template part showing the record itself.
		/// </summary>
		public FrameworkElement GetRecordContentSite()
		{
			return this.GetTemplateChild("PART_RecordContentSite") as FrameworkElement;
		}

		/// <summary>
		/// The template part showing the records under this one.
		/// </summary>
		public FrameworkElement GetNestedContentSite()
		{
			return this.GetTemplateChild("PART_NestedContentSite") as FrameworkElement;
		}

		internal virtual void UpdateRecordContent()
		{
		}

		/// <summary>
		/// Shows the records under the record while it is expanded.
		/// </summary>
		private void UpdateNestedContent()
		{
			Decorator site = this.GetNestedContentSite() as Decorator;

			if (site == null)
				return;

			Record record = this.Record;
			IEnumerable children = record != null && record.IsExpanded ? record.NestedRecords : null;

			if (children == null)
			{
				site.Child = null;
				return;
			}

			RecordListControl recordList = this.NestedContent as RecordListControl;

			if (recordList == null || recordList.ItemsSource != children)
			{
				recordList = new RecordListControl();
				recordList.ItemsSource = children;
				this.NestedContent = recordList;
			}

			site.Child = recordList;
		}

		/// <summary>
		/// Clicking the record selects and activates it.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			Record record = this.Record;
			DataPresenterBase dataPresenter = record != null ? record.DataPresenter : null;

			if (e.Handled || dataPresenter == null)
				return;

			dataPresenter.InternalSelectItem(record, true, true);
			((ISelectionHost)dataPresenter).ActivateItem(record, false);
			e.Handled = true;
		}
	}

	public partial class DataRecordPresenter
	{
		static DataRecordPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DataRecordPresenter), new FrameworkPropertyMetadata(typeof(DataRecordPresenter)));
		}

		public DataRecord DataRecord
		{
			get { return this.Record as DataRecord; }
		}

		/// <summary>
		/// Shows the record's cells; the expansion indicator when the record has expandable fields.
		/// </summary>
		internal override void UpdateRecordContent()
		{
			Decorator site = this.GetRecordContentSite() as Decorator;
			DataRecord record = this.DataRecord;

			if (site != null)
				site.Child = record != null && record.FieldLayout != null ? new FieldCellArea(record.FieldLayout, record) : null;

			this.SetValue(ExpansionIndicatorVisibilityProperty,
				record != null && record.ChildRecords.Count > 0 ? KnownBoxes.VisibilityVisibleBox : KnownBoxes.VisibilityCollapsedBox);
		}
	}

	public partial class CellValuePresenter
	{
		static CellValuePresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CellValuePresenter), new FrameworkPropertyMetadata(typeof(CellValuePresenter)));
		}
	}

	public partial class LabelPresenter
	{
		private bool _isDragging;

		static LabelPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelPresenter), new FrameworkPropertyMetadata(typeof(LabelPresenter)));
		}

		/// <summary>
		/// The field whose label is shown.
		/// </summary>
		public Field Field { get; internal set; }

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			if (!e.Handled && this.Field != null && this.CaptureMouse())
			{
				_isDragging = true;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Releasing the label over another label of the same layout moves the field there.
		/// </summary>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			if (!_isDragging)
				return;

			_isDragging = false;
			this.ReleaseMouseCapture();
			e.Handled = true;

			DataPresenterBase dataPresenter = this.DataPresenter;

			if (dataPresenter == null)
				return;

			DependencyObject element = dataPresenter.InputHitTest(e.GetPosition(dataPresenter)) as DependencyObject;

			while (element != null && !(element is LabelPresenter))
				element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);

			LabelPresenter target = element as LabelPresenter;

			if (target != null && target != this && target.Field != null && target.Field.Owner == this.Field.Owner)
				dataPresenter.MoveField(this.Field, target.Field);
		}

		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);
			_isDragging = false;
		}
	}

	/// <summary>
	/// The labels (no record) or the cells of a record, each at its field's position in the layout; rebuilt when the layout's
	/// fields, positions or visibility change. Columns share their widths within a record list.
	/// </summary>
	internal sealed class FieldCellArea : Decorator
	{
		private readonly FieldLayout _fieldLayout;
		private readonly DataRecord _record;
		private bool _isDirty = true;

		internal FieldCellArea(FieldLayout fieldLayout, DataRecord record)
		{
			_fieldLayout = fieldLayout;
			_record = record;
			PropertyChangedEventManager.AddHandler(fieldLayout, this.OnFieldLayoutChanged, "TemplateVersion");
		}

		internal FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		private void OnFieldLayoutChanged(object sender, PropertyChangedEventArgs e)
		{
			_isDirty = true;
			this.InvalidateMeasure();
		}

		protected override Size MeasureOverride(Size constraint)
		{
			if (_isDirty)
			{
				_isDirty = false;
				this.Child = this.CreateGrid();
			}

			return base.MeasureOverride(constraint);
		}

		private Grid CreateGrid()
		{
			Grid grid = new Grid();
			int columnCount = 0;
			int rowCount = 0;

			_fieldLayout.EnsureFieldPositions();

			foreach (Field field in _fieldLayout.Fields)
			{
				if (!field.IsVisibleInCellArea)
					continue;

				FieldPosition position = field.ActualPosition;
				int columnSpan = Math.Max(1, position.ColumnSpan);
				int rowSpan = Math.Max(1, position.RowSpan);
				FrameworkElement element = _record != null ? this.CreateCell(field) : this.CreateLabel(field);

				Grid.SetColumn(element, position.Column);
				Grid.SetRow(element, position.Row);
				Grid.SetColumnSpan(element, columnSpan);
				Grid.SetRowSpan(element, rowSpan);
				grid.Children.Add(element);

				columnCount = Math.Max(columnCount, position.Column + columnSpan);
				rowCount = Math.Max(rowCount, position.Row + rowSpan);
			}

			for (int i = 0; i < columnCount; i++)
			{
				ColumnDefinition column = new ColumnDefinition();
				column.Width = GridLength.Auto;
				column.SharedSizeGroup = "Column" + i;
				grid.ColumnDefinitions.Add(column);
			}

			for (int i = 0; i < rowCount; i++)
			{
				RowDefinition row = new RowDefinition();
				row.Height = GridLength.Auto;
				grid.RowDefinitions.Add(row);
			}

			return grid;
		}

		private FrameworkElement CreateLabel(Field field)
		{
			LabelPresenter label = field.GetLabelPresenter();
			label.Field = field;
			label.DataPresenter = _fieldLayout.DataPresenter;
			label.SetBinding(ContentControl.ContentProperty, new Binding("Label") { Source = field, Mode = BindingMode.OneWay });
			return label;
		}

		private FrameworkElement CreateCell(Field field)
		{
			Cell cell = _record.Cells[field];
			CellValuePresenter presenter = field.GetCellValuePresenter();
			presenter.Cell = cell;
			presenter.Record = _record;
			cell.AssociatedCellValuePresenter = presenter;

			Style style = field.CellValuePresenterStyleResolved;
			if (style != null)
				presenter.Style = style;

			Binding value = new Binding("Value") { Source = cell, Mode = BindingMode.OneWay };
			ValueEditor editor = CreateEditor(field);

			if (editor != null)
			{
				editor.SetBinding(ValueEditor.ValueProperty, value);
				presenter.Editor = editor;
				presenter.Content = editor;
			}
			else
			{
				presenter.SetBinding(ContentControl.ContentProperty, value);
			}

			return presenter;
		}

		/// <summary>
		/// The editor a field's settings ask for (an editor type or style); null when they name none.
		/// </summary>
		private static ValueEditor CreateEditor(Field field)
		{
			Style editorStyle = field.EditorStyleResolved;
			FieldSettings settings = field.SettingsIfAllocated;

			if (editorStyle == null && field.EditorType == null && (settings == null || settings.EditorType == null))
				return null;

			Type editorType = field.EditorTypeResolved;
			ValueEditor editor = editorType != null ? Activator.CreateInstance(editorType) as ValueEditor : null;

			if (editor == null)
				return null;

			if (editorStyle != null)
				editor.Style = editorStyle;

			field.InitializeEditorProperties(editor, false);
			return editor;
		}
	}
}
