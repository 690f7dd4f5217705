
namespace Infragistics.Models.Data.Adapters
{
    [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class AdaptersInternals
    {
        public static object GetAdapter(DataObject obj)
        {
            return AdapterExtensionProperty.GetValue(obj);
        }
        public static void SetAdapter(DataObject obj, object value)
        {
            AdapterExtensionProperty.SetValue(obj, value);
        }

        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 1;
            collection.Add(AdapterExtensionProperty);
        }

        // Fields
        // ------
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Models.Data.Adapters", "AdaptersInternals", DataTypeKind.CompositeType, typeof(AdaptersInternals), typeof(DataObject), null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);
        public static readonly DataProperty AdapterExtensionProperty = DataProperty.Create(DataTypeInstance, "Adapter", typeof(object), null, DataPropertyFlags.Extension | DataPropertyFlags.Hidden);
    }
}
