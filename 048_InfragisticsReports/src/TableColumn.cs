using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableColumn : DataObject
    {
        private Measure _width;
        private int _mergeLevel;

        private readonly IEnumerable<string> possibleProperties = new[] { "Left", "Top", "Width", "Height" };

        public TableColumn()
        {
        }

        #region Derived Members

        public Table Table { get; private set; }

        public int ColumnNumber
        {
            get
            {
                if (!Table.Columns.Contains(this)) return 0;

                return Table.Columns.IndexOf(this);
            }
        }

        public int RowSpan
        {
            get
            {
                return Table.GetRows().Count();
            }
        }

        public void ModifyWidth(double delta)
        {
            Measure w = Width;
            Measure newWidth = w.IncreaseBy(delta);
            Width = newWidth.ConvertTo(Width.Unit);

            if (Table != null)
            {
                var tableWidth = Table.Width.IncreaseBy(delta);
                Table.Width = tableWidth.ConvertTo(Table.Width.Unit);
            }
        }

		#endregion //Derived Members

		#region Parent

		protected override void SetParent(DataObject parent, DataProperty property)
        {
            base.SetParent(parent, property);

            Table = parent as Table;

            if (Table != null)
            {
                Table.PropertyChanged += OnTablePropertyChanged;
                Table.Columns.CollectionChanged += ColumnsDefinitionCollectionChanged;
            }
        }

        protected override void UnsetParent(DataObject parent)
        {
            base.UnsetParent(parent);

            Table = parent as Table;

            if (Table != null)
            {
                Table.PropertyChanged -= OnTablePropertyChanged;
                Table.Columns.CollectionChanged -= ColumnsDefinitionCollectionChanged;
            }
        }

        private void OnTablePropertyChanged(object sender, DataPropertyChangedEventArgs e)
        {
            if (possibleProperties.Contains(e.Property.Name))
            {
                Raise(DataObject.PropertyChangedEvent,
                    new DataPropertyChangedEventArgs(e.Property, e.OldValue, e.NewValue));
            }
        }

        private void ColumnsDefinitionCollectionChanged(object sender, DataCollectionChangedEventArgs e)
        {
            this.UpdateDependencies("ColumnNumber");
        }

        #endregion //Parent

        #region Data Members

        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 2;
            collection.Add(WidthProperty);
            collection.Add(MergeLevelProperty);
        }

        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }

        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteObject(WidthProperty, _width);
            writer.WriteInt(MergeLevelProperty, _mergeLevel);
            base.WriteValues(writer);
        }

        protected override object GetValue(DataProperty prop, bool createDefaultInstance)
        {
            if (prop == WidthProperty) return Width;
            if (prop == MergeLevelProperty) return MergeLevel;

            return base.GetValue(prop, createDefaultInstance);
        }

        protected override void SetValue(DataProperty prop, object value)
        {
            if (prop == WidthProperty)
            {
                Width = (Measure)value;
                return;
            }

            if (prop == MergeLevelProperty)
            {
                MergeLevel = (int)value;
                return;
            }

            base.SetValue(prop, value);
        }

        public Measure Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    DataObjectImpl.SetValue<Measure>(this, WidthProperty, value, null, ref _width);
                }
            }
        }

        public int MergeLevel
        {
            get { return _mergeLevel; }
            set
            {
                if (_mergeLevel != value)
                {
                    DataObjectImpl.SetValue<int>(this, MergeLevelProperty, value, null, ref _mergeLevel);
                }
            }
        }

        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Reports", "TableColumn", DataTypeKind.Class,
            typeof(TableColumn), typeof(DataObject), null,
            t => new TableColumn(),
            LoadTypeMembers, null);

        public static readonly DataProperty WidthProperty = DataProperty.Create(
            DataTypeInstance, "Width", (DataType)MeasureDataType.Instance, default(Measure), DataPropertyFlags.None);

        public static readonly DataProperty MergeLevelProperty = DataProperty.Create(
            DataTypeInstance, "MergeLevel", typeof(int), 0, DataPropertyFlags.None);

        #endregion //Data Members
    }
}
