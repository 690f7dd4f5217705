// Stands in for the base-class lists of the DataPresenter's grid-engine types (views, presenters, records, fields,
// settings, collections): which WPF or library class each one derives from. Their members are in the files next to this one.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class ViewBase : DependencyObjectNotifier { }
	public abstract partial class GridViewBase : ViewBase { }
	public partial class GridView : GridViewBase { 		public Infragistics.Windows.DataPresenter.CardViewSettings ViewSettings { get; set; }
	}
	public partial class CardView : ViewBase { }
	public partial class TabularReportView : ReportViewBase { }
	public abstract partial class ReportViewBase : ViewBase { }
	public abstract partial class GridViewSettingsBase : DependencyObjectNotifier { }
	public partial class CardViewSettings : DependencyObjectNotifier { }
	public partial class FieldSettings : DependencyObjectNotifier { }
	public partial class FieldLayoutSettings : DependencyObjectNotifier { }
	public partial class GridViewPanelFlat : Panel { }
	public partial class CardViewPanel : Panel { }
	public partial class VirtualizingDataRecordCellPanel : Panel { }
	public partial class RecordListControl : ListBox { }

	public abstract partial class RecordPresenter : Control { }
	public partial class DataRecordPresenter : RecordPresenter { }
	public partial class HeaderPresenter : Control { }
	public abstract partial class RecordCellAreaBase : Control { }
	public partial class DataRecordCellArea : RecordCellAreaBase { }
	public partial class HeaderLabelArea : Control { }
	public partial class RecordSelector : Control { }
	public partial class CellValuePresenter : ContentControl { }
	public partial class FilterCellValuePresenter : CellValuePresenter { }
	public partial class TreeCellValuePresenter : CellValuePresenter { }
	public partial class LabelPresenter : ContentControl { }
	public partial class CellPresenter : Control { }
	public abstract partial class CellPresenterLayoutElementBase : FrameworkElement { }
	public partial class CellPlaceholder : FrameworkElement { }
	public partial class CardViewCard : HeaderedContentControl { }
	public partial class DataItemPresenter : Control { }
	public abstract partial class GroupByAreaBase : Control { }
	public partial class GroupByArea : GroupByAreaBase { }
	public partial class CustomFilterSelectionControl : Control { }

	public abstract partial class Record : PropertyChangeNotifier, ISelectableItem
	{
		bool ISelectableItem.IsDraggable { get { return false; } }
		bool ISelectableItem.IsSelectable { get { return true; } }
		bool ISelectableItem.IsTabStop { get { return true; } }
	}
	public partial class DataRecord : Record { }
	public partial class GroupByRecord : Record { }
	public partial class ExpandableFieldRecord : Record { }
	public partial class FilterRecord : DataRecord { }
	public partial class SummaryRecord : Record { }
	public partial class HeaderRecord : Record { }
	public partial class Cell : PropertyChangeNotifier, ISelectableItem
	{
		bool ISelectableItem.IsDraggable { get { return false; } }
		bool ISelectableItem.IsSelectable { get { return true; } }
		bool ISelectableItem.IsTabStop { get { return true; } }
	}
	public partial class UnboundCell : Cell { }
	public partial class FilterCell : Cell { }

	public abstract partial class TextFieldBase : Field { }
	public partial class TemplateField : Field { }
	public partial class UnboundField : Field { }
	public partial class CheckBoxField : Field { }
	public partial class ComboBoxField : Field { }
	public partial class DateTimeField : Field { }
	public partial class MaskedTextField : TextFieldBase { }

	public partial class FieldCollection : ObservableCollection<Field> { }
	public partial class RecordCollection : RecordCollectionBase { }
	public partial class FieldLayoutItem : FieldLayoutItemBase { }
	public abstract partial class FieldLayoutItemBase : Infragistics.Controls.Layouts.Primitives.IGridBagConstraint, Infragistics.Controls.Layouts.Primitives.ILayoutItem { }
	public partial class FilterCellCollection : CellCollection { }
	public partial class HeaderedGridViewFieldLayoutTemplateGenerator : FieldLayoutTemplateGenerator { }
	public partial class DataViewPropertyDescriptorProvider : PropertyDescriptorProvider { }
	public partial class FieldLayoutCollection : ObservableCollection<FieldLayout>
	{
		public void OnDataSourceChanged() { }
		public void BumpSortVersions() { }
	}
	public partial class SummaryDefinitionCollection : ObservableCollection<SummaryDefinition> { }
	public partial class FieldSortDescriptionCollection : ObservableCollection<FieldSortDescription> { }
	public partial class SummaryDefinition : DependencyObjectNotifier { }

	public partial class XamDataGrid : DataPresenterBase { }
	public partial class XamDataPresenter : DataPresenterBase { }
	public abstract partial class DataPresenterExportControlBase : DataPresenterBase { }
	public partial class DataPresenterReportControl : DataPresenterExportControlBase { }

	/// <summary>
	/// Base for the record, cell and manager objects: raises PropertyChanged by name.
	/// </summary>
	public abstract partial class PropertyChangeNotifier : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void RaisePropertyChangedEvent(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
