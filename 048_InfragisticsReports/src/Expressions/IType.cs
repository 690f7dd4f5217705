/*
 * A reflection-like type model for expressions. IType exposes what System.Type offers for members,
 * generics, inheritance and type flags, using its own IFieldInfo, IPropertyInfo, IMethodInfo and
 * IParameter, and converts back with ToType. ITypeFactory builds an IType either from a type name
 * or from an IDataSourceInfo. A type can therefore be described from a plain list of named fields
 * rather than a loaded System.Type.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
    internal interface IType
    {
        bool HasInternalErrors { get; }

        IType GenericType { get; }

        IType DeclaringType { get; }

        IType BaseType { get; }

        IEnumerable<IType> Interfaces { get; }

        IEnumerable<IFieldInfo> Fields { get; }

        IEnumerable<IPropertyInfo> Properties { get; }

        IEnumerable<IMethodInfo> Constructors { get; }

        IEnumerable<IMethodInfo> Getters { get; }

        IEnumerable<IMethodInfo> Setters { get; }

        IEnumerable<IMethodInfo> Methods { get; }

        IEnumerable<string> GenericParameters { get; }

        IEnumerable<IType> GenericArguments { get; }

        string Name { get; }

        string Namespace { get; }

        string FullName { get; }

        string TypeName { get; }

        string FullyAssemblyQualifiedName { get; }

        string ShortAssemblyQualifiedName { get; }

        string ClassName { get; }

        bool IsInterface { get; }

        bool IsNested { get; }

        bool IsNestedPrivate { get; }

        bool IsAbstract { get; }

        bool IsNullable { get; }

        bool IsValueType { get; }

        bool IsPrimitive { get; }

        bool IsBasicType { get; }

        bool IsNumeric { get; }

        bool IsEnum { get; }

        bool IsArray { get; }

        bool IsEnumerable { get; }

        bool IsCollection { get; }

        bool IsComparable { get; }

        bool IsAnonymous { get; }

        IType CollectionContent { get; }

        IEnumerable<IType> NestedTypes { get; }

        bool IsGenericTypeInstance { get; }

        bool IsGenericTypeDefinition { get; }

        bool IsGenericType { get; }

        /// <summary>
        /// The params overload accepts an array or separate arguments; a List&lt;IType&gt; binds to
        /// the IEnumerable overload instead.
        /// </summary>
        IType MakeGeneric(params IType[] parameters);

        IType MakeGeneric(IEnumerable<IType> parameters);

        IType[] GetAllInterfaces();

        IFieldInfo[] GetAllFields();

        IPropertyInfo[] GetAllProperties();

        IMethodInfo[] GetAllMethods();

        IPropertyInfo GetProperty(string name);

        IFieldInfo GetField(string name);

        bool IsSubclassOf(IType type);

        bool Implements(IType interfaceType);

        bool IsAssignableFrom(IType type);

        bool IsValidEntityName(string entityName);

        /// <summary>
        /// A call with a bare null literal does not compile, because null converts to both IType
        /// and Type and neither overload is better. Cast the null to choose one.
        /// </summary>
        bool Equals(IType type);

        bool Equals(Type type);

        TypeCode GetTypeCode(IType type);

        Type ToType();
    }

    internal interface ITypeFactory : IEngineService
    {
        IType GetIType(string typeName);

        IType GetIType(IDataSourceInfo dataSource);
    }

    /// <summary>
    /// Both members have setters, unlike IType's, so a description can be filled in before it is
    /// handed to ITypeFactory.GetIType.
    /// </summary>
    internal interface IDataSourceInfo
    {
        string Name { get; set; }

        IEnumerable<IFieldInfo> Fields { get; set; }
    }

    internal interface IFieldInfo
    {
        string Name { get; }

        IType FieldType { get; }

        object GetValue(object instance);
    }

    internal interface IMethodInfo
    {
        string Name { get; }

        IType ReturnType { get; }

        bool IsPublic { get; }

        bool IsAbstract { get; }

        bool IsStatic { get; }

        bool IsConstructor { get; }

        bool IsGenericMethod { get; }

        bool IsSpecialName { get; }

        string SerializeSignature();

        IType DeclaringType { get; }

        /// <summary>
        /// Takes the target instance and the arguments as an object array, in the same shape as
        /// MethodBase.Invoke.
        /// </summary>
        object Invoke(object instance, object[] arguments);

        IEnumerable<IParameter> Parameters { get; }

        bool IsValidEntityName(string entityName);
    }

    internal interface IParameter
    {
        IType ParameterType { get; }

        string Name { get; }
    }

    internal interface IPropertyInfo
    {
        IType PropertyType { get; }

        string Name { get; }

        /// <summary>
        /// Same shape as System.Reflection's PropertyInfo.GetValue(object, object[]).
        /// </summary>
        object GetValue(object instance, object[] index);

        IMethodInfo GetMethod { get; }

        IMethodInfo SetMethod { get; }
    }
}
