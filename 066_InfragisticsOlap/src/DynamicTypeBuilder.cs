/*
 * Emits a new runtime type with a private backing field and a matching property for each
 * DynamicTypePropertyInfo it is given. The first call to GenerateType creates an in-memory
 * assembly, module and type builder from DynamicAssemblyName, DynamicTypeName and Attributes, so
 * those must be set beforehand. For each property it writes getter and optional setter IL and
 * attaches the custom attributes described by DynamicCustomAttributeBuilder objects. It then bakes
 * the type with CreateType.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Olap
{
    public class DynamicTypeBuilder
    {
        private bool _initialized;
        /// <summary>
        /// Defaults to a public type; changes matter only before the first GenerateType call,
        /// because Initialize reads the value once.
        /// </summary>
        private TypeAttributes _attributes = TypeAttributes.Public;
        public string DynamicAssemblyName { get; set; }
        public string DynamicTypeName { get; set; }
        public TypeAttributes Attributes
        {
            get
            {
                return this._attributes;
            }
            set
            {
                this._attributes = value;
            }
        }

        public AssemblyName AssemblyName { get; private set; }
        public AssemblyBuilder AssemblyBuilder { get; private set; }
        public ModuleBuilder ModuleBuilder { get; private set; }
        public TypeBuilder TypeBuilder { get; private set; }

        private void Initialize()
        {
            // The flag ensures the assembly, module and type builders are created once per
            // instance and reused afterwards.
            if(!this._initialized)
            {
                this.AssemblyName = new AssemblyName(this.DynamicAssemblyName);
                // Run access means the assembly can be executed in this process but not saved to
                // disk.
                this.AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(this.AssemblyName, AssemblyBuilderAccess.Run);
                this.ModuleBuilder = this.AssemblyBuilder.DefineDynamicModule(this.AssemblyName.Name);
                this.TypeBuilder = this.ModuleBuilder.DefineType(this.DynamicTypeName, this.Attributes);
                this._initialized = true;
            }
        }
        public Type GenerateType(IList<DynamicTypePropertyInfo> properties)
        {
            this.Initialize();

            // FamANDAssem (2) combined with Family (4) gives the access value 6, which is Public;
            // SpecialName marks the methods as property accessors.
            MethodAttributes methodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            
            ILGenerator ilGenerator;
            FieldBuilder fieldBuilder;
            PropertyBuilder propertyBuilder;
            MethodBuilder getMethodBuilder;
            MethodBuilder setMethodBuilder;
            CustomAttributeBuilder customAttributeBuilder;

            foreach (DynamicTypePropertyInfo property in properties)
            {
                fieldBuilder = this.TypeBuilder.DefineField(property.FieldName, property.PropertyType, FieldAttributes.Private);
                // A null parameter type array makes this an ordinary, non-indexed property.
                propertyBuilder = this.TypeBuilder.DefineProperty(property.PropertyName, PropertyAttributes.HasDefault, property.PropertyType, null);

                getMethodBuilder = this.TypeBuilder.DefineMethod("get_" + property.PropertyName, methodAttributes, property.PropertyType, Type.EmptyTypes);
                
                ilGenerator = getMethodBuilder.GetILGenerator();
                // Getter body: load this, read the backing field, return it.
                ilGenerator.Emit(OpCodes.Ldarg_0);
                ilGenerator.Emit(OpCodes.Ldfld, fieldBuilder);
                ilGenerator.Emit(OpCodes.Ret);

                propertyBuilder.SetGetMethod(getMethodBuilder);

                
                if(property.HasSetter)
                {
                    setMethodBuilder = this.TypeBuilder.DefineMethod("set_" + property.PropertyName, methodAttributes, null, new Type[] { property.PropertyType });
                    ilGenerator = setMethodBuilder.GetILGenerator();
                    // Setter body: load this and the incoming value, then store the value into the
                    // backing field.
                    ilGenerator.Emit(OpCodes.Ldarg_0);
                    ilGenerator.Emit(OpCodes.Ldarg_1);
                    ilGenerator.Emit(OpCodes.Stfld, fieldBuilder);
                    ilGenerator.Emit(OpCodes.Ret);

                    propertyBuilder.SetSetMethod(setMethodBuilder);
                }


                // The attributes go on the property, not on the backing field.
                foreach (DynamicCustomAttributeBuilder customAttributeBuilder2 in property.DynamicCustomAttributeBuilders)
                {
                    customAttributeBuilder = customAttributeBuilder2.Build();
                    propertyBuilder.SetCustomAttribute(customAttributeBuilder);
                }
            }

            
            Type type = this.TypeBuilder.CreateType();
            return type;
        }
    }
}
