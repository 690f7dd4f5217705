using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace Infragistics.Reports.Engine.Data
{
	#region DynamicDataTypeHelper

	/// <summary>
	/// Helper class for dynamic data type generation.
	/// </summary>
	internal static class DynamicDataTypeHelper
	{
		#region GenerateDynamicDataTypeBuilder

		/// <summary>
		/// Generates dynamic data type builder.
		/// </summary>
		/// <returns></returns>
		public static TypeBuilder GenerateDynamicDataTypeBuilder()
		{
			// create dynamic assembly
			AssemblyName assemblyName = new AssemblyName();
			// Every call defines a new collectible assembly, so each load gets its own
			// DynamicRecord type.
			assemblyName.Name = "dataAssembly";
			AssemblyBuilder assemblyBuilder = Thread.GetDomain().DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.RunAndCollect);

			// create assembly module
			ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("dataModule");

			// create data record type - derived from DynamicClassBase class
			TypeBuilder typeBuilder = moduleBuilder.DefineType("DynamicRecord", TypeAttributes.Public, typeof(DynamicClassBase));

			return typeBuilder;
		} // GenerateDynamicDataTypeBuilder

		#endregion // GenerateDynamicDataTypeBuilder

		#region GenerateDynamicProperty

		/// <summary>
		/// Defines a property in the dynamic record type builder.
		/// </summary>
		/// <param name="typeBuilder"></param>
		/// <param name="fieldName"></param>
		/// <param name="fieldType">Must be a .NET type (cannot be a dynamic type)</param>
		public static void GenerateDynamicProperty(TypeBuilder typeBuilder, string fieldName, Type fieldType)
		{
			DataContract.NotNull(typeBuilder, "typeBuilder");
			DataContract.NotNull(fieldName, "fieldName");
			DataContract.NotNull(fieldType, "fieldType");

			// Backing field is the property name prefixed with an underscore.
			FieldBuilder fieldBuilder = typeBuilder.DefineField("_" + fieldName, fieldType, FieldAttributes.Private);
			PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(fieldName, PropertyAttributes.None, fieldType, new Type[] { fieldType });

			// Accessors are protected-or-internal rather than public; ReflectionExtensions reaches
			// them through non-public binding flags.
			MethodBuilder getMethodBuilder = typeBuilder.DefineMethod("get_" + fieldName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig,
				fieldType, Type.EmptyTypes);
			ILGenerator getILGenerator = getMethodBuilder.GetILGenerator();
			getILGenerator.Emit(OpCodes.Ldarg_0);
			getILGenerator.Emit(OpCodes.Ldfld, fieldBuilder);
			getILGenerator.Emit(OpCodes.Ret);

			MethodBuilder setMethodBuilder = typeBuilder.DefineMethod("set_" + fieldName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig, null, new Type[] { fieldType });
			ILGenerator setILGenerator = setMethodBuilder.GetILGenerator();
			setILGenerator.Emit(OpCodes.Ldarg_0);
			setILGenerator.Emit(OpCodes.Ldarg_1);
			setILGenerator.Emit(OpCodes.Stfld, fieldBuilder);
			setILGenerator.Emit(OpCodes.Ret);

			propertyBuilder.SetGetMethod(getMethodBuilder);
			propertyBuilder.SetSetMethod(setMethodBuilder);
		} // GenerateDynamicProperty

		#endregion // GenerateDynamicProperty
	} // class DynamicDataTypeHelper

	#endregion // DynamicDataTypeHelper
} // namespace Infragistics.Reports.Engine.Data
