namespace Infragistics.Reports
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using DataObject = Infragistics.Models.Data.DataObject;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal abstract class Cell : DataObject
    {
        public Cell()
        {
        }
        
        public static readonly DataType DataTypeInstance = new DataType(
            Namespace.Name,
            "Cell",
            DataTypeKind.Class,
            typeof(Cell),
            typeof(DataObject),
            null,
            DataObjectImpl.ThrowCreateInstanceNotSupported,
            LoadTypeMembers);
        
        public static readonly DataProperty RowExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "Row",
            typeof(int),
            0,
            DataPropertyFlags.AttachedExtension);
        
        public static int GetRow(DataObject obj)
        {
            return (int)RowExtensionProperty.GetValue(obj);
        }

        public static void SetRow(DataObject obj, int value)
        {
            RowExtensionProperty.SetValue(obj, value);
        }
        
        public static readonly DataProperty ColumnExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "Column",
            typeof(int),
            0,
            DataPropertyFlags.AttachedExtension);
        
        public static int GetColumn(DataObject obj)
        {
            return (int)ColumnExtensionProperty.GetValue(obj);
        }

        public static void SetColumn(DataObject obj, int value)
        {
            ColumnExtensionProperty.SetValue(obj, value);
        }
        
        public static readonly DataProperty RowSpanExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "RowSpan",
            typeof(int),
            1,
            DataPropertyFlags.AttachedExtension);
        
        public static int GetRowSpan(DataObject obj)
        {
            return (int)RowSpanExtensionProperty.GetValue(obj);
        }

        public static void SetRowSpan(DataObject obj, int value)
        {
            RowSpanExtensionProperty.SetValue(obj, value);
        }
        
        public static readonly DataProperty ColumnSpanExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "ColumnSpan",
            typeof(int),
            1,
            DataPropertyFlags.AttachedExtension);
        
        public static int GetColumnSpan(DataObject obj)
        {
            return (int)ColumnSpanExtensionProperty.GetValue(obj);
        }

        public static void SetColumnSpan(DataObject obj, int value)
        {
            ColumnSpanExtensionProperty.SetValue(obj, value);
        }
        
        public static readonly System.Windows.Thickness DefaultBorderThickness = new System.Windows.Thickness(Table.DefaultCellBorderThickness.InPixels);
        
        public static readonly DataProperty BorderThicknessExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "BorderThickness",
            ThicknessDataType.Instance,
            DefaultBorderThickness,
            DataPropertyFlags.AttachedExtension);
        
        public static System.Windows.Thickness GetBorderThickness(DataObject obj)
        {
            return (System.Windows.Thickness)BorderThicknessExtensionProperty.GetValue(obj);
        }

        public static void SetBorderThickness(DataObject obj, System.Windows.Thickness value)
        {
            BorderThicknessExtensionProperty.SetValue(obj, value);
        }
        
        public static readonly Color DefaultBorderColor = new Color("Black");
        
        public static readonly DataProperty BorderColorExtensionProperty = DataProperty.Create(
            DataTypeInstance,
            "BorderColor",
            ColorDataType.Instance,
            DefaultBorderColor,
            DataPropertyFlags.AttachedExtension);
        
        public static Color GetBorderColor(DataObject obj)
        {
            return (Color)BorderColorExtensionProperty.GetValue(obj);
        }

        public static void SetBorderColor(DataObject obj, Color value)
        {
            BorderColorExtensionProperty.SetValue(obj, value);
        }
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            // Infragistics.Reports.Cell
            collection.Capacity = 6;
            collection.Add(RowExtensionProperty);
            collection.Add(ColumnExtensionProperty);
            collection.Add(RowSpanExtensionProperty);
            collection.Add(ColumnSpanExtensionProperty);
            collection.Add(BorderThicknessExtensionProperty);
            collection.Add(BorderColorExtensionProperty);
        }
        
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
    }
}
