using System;
using System.CodeDom.Compiler;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Presentation
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class RenderInternals
    {
        // BEGIN: ElementBindingsExtension (Rendering)
		// Private property providing information about attaching objects to elements.
        public static readonly DataType DataTypeInstance = 
					new DataType(
                    "Infragistics.Models.Presentation",
                    "RenderInternals", 
                    DataTypeKind.Object,
					typeof(RenderInternals),
                    typeof(DataObject),
					null, 
					DataObjectImpl.ThrowCreateInstanceNotSupported,
					LoadTypeMembers,
                    serializer: null);
					
		public static readonly DataProperty ElementBindingsExtensionProperty = 
					DataProperty.Create(
					DataTypeInstance,
					"ElementBindings",
					typeof(object),
					null,
					DataPropertyFlags.Private | DataPropertyFlags.Extension);

        public static object GetElementBindings( DataObject obj )
        {
            return ElementBindingsExtensionProperty.GetValue( obj );
        }
        
        public static void SetElementBindings( DataObject obj, object value )
        {
            ElementBindingsExtensionProperty.SetValue( obj, value );
        }
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 1;
            
			// BEGIN: [static] ElementBindingsExtensionProperty 
			collection.Add(ElementBindingsExtensionProperty);
			// END: [static] ElementBindingsExtensionProperty
        }
		// END: ElementBindingsExtension (Rendering)
    }
}
