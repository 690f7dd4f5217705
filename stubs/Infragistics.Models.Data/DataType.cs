// Stands in for the Models.Data type metadata (DataType, DataMember, DataTypeKind, DataMemberType,
// DataNullableType, DataArray<T>, DataPropertyFlags and its data type) that no file of the first
// commit holds; written for real from the callers in the model and reports code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Kind of a data type. The model code names composite types in several ways; those names all
	/// point at CompositeType.
	/// </summary>
	public enum DataTypeKind
	{
		CompositeType,
		PrimitiveType,
		Object = CompositeType,
		Class = CompositeType,
		Complex = CompositeType,
		Structural = CompositeType,
		Regular = CompositeType,
		Normal = CompositeType,
		Concrete = CompositeType,
		Base = CompositeType,
		Dependent = CompositeType,
		BindingSource = CompositeType,
		ClassDataType = CompositeType,
	}

	public enum DataMemberType
	{
		Property,
		Event,
		Bindings,
		Action,
	}

	public class DataType : DataObject
	{
		#region Static fields

		public static readonly DataType[] EmptyTypes = new DataType[0];

		public static new readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Models.Data", "DataType", DataTypeKind.CompositeType,
			typeof(DataType), typeof(DataObject), null, DataObjectImpl.ThrowCreateInstanceNotSupported, null, new DataTypeSerializer());

		#endregion // Static fields

		#region Private vars

		private string _namespace;
		private string _name;
		private readonly DataTypeKind _kind;
		private readonly Type _instanceType;
		private readonly Type _baseInstanceType;
		private DataType _baseType;
		private Func<DataType, object> _createInstance;
		private Action<DataType, DataCollection<DataMember>> _loadMembers;
		private DataSerializer _serializer;
		private DataCollection<DataMember> _members;
		private DataCollection<DataObject> _metadata;
		private DataType[] _typeArguments;

		#endregion // Private vars

		#region Constructors

		public DataType(string ns, string name, DataTypeKind kind, Type instanceType, Type baseType, Type[] interfaces,
			Func<DataType, object> createInstanceFunc, Action<DataType, DataCollection<DataMember>> loadMembers = null, DataSerializer serializer = null)
			: this(ns, name, kind, instanceType, baseType, interfaces, createInstanceFunc, loadMembers, serializer, null)
		{
		}

		public DataType(string ns, string name, DataTypeKind kind, Type instanceType, Type baseType, Type[] interfaces,
			Func<DataType, object> createInstanceFunc, Action<DataType, DataCollection<DataMember>> loadMembers, DataSerializer serializer, DataType[] typeArguments)
		{
			_kind = kind;
			_instanceType = instanceType;
			_baseInstanceType = baseType;
			_typeArguments = typeArguments ?? EmptyTypes;
			this.InternalInitialize(ns, name, createInstanceFunc, loadMembers, serializer);
		}

		#endregion // Constructors

		#region Properties

		public string Namespace { get { return _namespace; } }

		public string Name { get { return _name; } }

		public string FullName { get { return GetFullNameWithTypeArguments(_namespace, _name, _typeArguments); } }

		public string AssemblyQualifiedName { get { return this.FullName + ", " + this.AssemblyName; } }

		public string AssemblyName { get { return DataTypeCatalog.GetAssemblyName(_instanceType.Assembly); } }

		public DataTypeKind Kind { get { return _kind; } }

		public Type InstanceType { get { return _instanceType; } }

		public DataType[] TypeArguments { get { return _typeArguments; } }

		public DataSerializer Serializer { get { return _serializer; } }

		public DataType BaseType
		{
			get
			{
				if (_baseType == null && _baseInstanceType != null)
					_baseType = DataTypeCatalog.GetDataType(_baseInstanceType, true, false);
				return _baseType;
			}
		}

		/// <summary>The members this type declares (not the inherited ones).</summary>
		public DataCollection<DataMember> Members
		{
			get
			{
				if (_members == null)
				{
					var members = new DataCollection<DataMember>(this, null);
					if (_loadMembers != null)
						_loadMembers(this, members);
					_members = members;
				}
				return _members;
			}
		}

		public DataCollection<DataObject> Metadata
		{
			get
			{
				if (_metadata == null)
					_metadata = new DataCollection<DataObject>(this, null);
				return _metadata;
			}
		}

		public bool IsPrimitiveType { get { return _kind == DataTypeKind.PrimitiveType; } }

		public bool IsEnumType { get { return this is DataEnumType; } }

		public bool IsAbstract { get { return _instanceType != null && _instanceType.IsAbstract; } }

		public bool IsArray { get { return _instanceType != null && _instanceType.IsArray; } }

		public virtual bool IsProxy { get { return false; } }

		public virtual bool IsCollection { get { return typeof(IDataCollection).IsAssignableFrom(_instanceType); } }

		/// <summary>The item type of a collection type, read from its single type argument.</summary>
		public virtual DataType ItemType
		{
			get
			{
				if (_typeArguments.Length == 1 && this.IsCollection)
					return _typeArguments[0];
				return null;
			}
		}

		public virtual object DefaultValueObject
		{
			get { return _instanceType != null && _instanceType.IsValueType ? Activator.CreateInstance(_instanceType) : null; }
		}

		#endregion // Properties

		#region Methods

		protected void InternalInitialize(string ns, string name, Func<DataType, object> createInstanceFunc, Action<DataType, DataCollection<DataMember>> loadMembers, DataSerializer serializer)
		{
			_namespace = ns;
			_name = name;
			_createInstance = createInstanceFunc;
			_loadMembers = loadMembers;
			_serializer = serializer;
		}

		public object CreateInstance()
		{
			if (_createInstance == null)
				return DataObjectImpl.ThrowCreateInstanceNotSupported(this);
			return _createInstance(this);
		}

		public virtual IComparer GetComparer()
		{
			return Comparer.Default;
		}

		/// <summary>Finds a property by name on this type (and its base types when inherited is set).</summary>
		public DataProperty GetProperty(string name, bool inherited = true, bool throwExceptionIfNotFound = false)
		{
			for (DataType type = this; type != null; type = inherited ? type.BaseType : null)
			{
				var members = type.Members;
				for (int i = 0; i < members.Count; i++)
				{
					var property = members[i] as DataProperty;
					if (property != null && property.Name == name)
						return property;
				}
				if (type == DataObject.DataTypeInstance)
					break;
			}
			if (throwExceptionIfNotFound)
				throw new ArgumentException(SR.PropertyDoesNotExist(name));
			return null;
		}

		/// <summary>Finds an extension property by name among the members of this type.</summary>
		public DataProperty GetExtensionProperty(string name, bool inherited = true, bool throwExceptionIfNotFound = false)
		{
			var property = this.GetProperty(name, inherited, false);
			if (property != null && property.IsExtension)
				return property;
			if (throwExceptionIfNotFound)
				throw new ArgumentException(SR.PropertyDoesNotExist(name));
			return null;
		}

		/// <summary>The properties of this type and its base types.</summary>
		public IEnumerable<DataProperty> GetProperties(bool inherited = true)
		{
			for (DataType type = this; type != null; type = inherited ? type.BaseType : null)
			{
				foreach (DataMember member in type.Members)
				{
					var property = member as DataProperty;
					if (property != null)
						yield return property;
				}
				if (type == DataObject.DataTypeInstance)
					yield break;
			}
		}

		/// <summary>The extension properties of this type and its base types.</summary>
		public IEnumerable<DataProperty> GetExtensionProperties(bool inherited = true)
		{
			foreach (DataProperty property in this.GetProperties(inherited))
			{
				if (property.IsExtension)
					yield return property;
			}
		}

		public T GetMetadata<T>() where T : DataObject
		{
			return _metadata == null ? null : _metadata.OfType<T>().FirstOrDefault();
		}

		/// <summary>True when this type is the given type or one of its base types.</summary>
		public bool IsBaseTypeOf(DataType type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type == this)
					return true;
			}
			return false;
		}

		public bool IsAssignableFrom(DataType type)
		{
			return type != null && (this.IsBaseTypeOf(type) || (_instanceType != null && type.InstanceType != null && _instanceType.IsAssignableFrom(type.InstanceType)));
		}

		public static string GetFullNameWithTypeArguments(string ns, string name, DataType[] typeArguments)
		{
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(ns))
				sb.Append(ns).Append('.');
			sb.Append(name);
			if (typeArguments != null && typeArguments.Length > 0)
			{
				sb.Append('<');
				for (int i = 0; i < typeArguments.Length; i++)
				{
					if (i > 0)
						sb.Append("; ");
					sb.Append(typeArguments[i].FullName).Append(", ").Append(typeArguments[i].AssemblyName);
				}
				sb.Append('>');
			}
			return sb.ToString();
		}

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		public override string ToString()
		{
			return this.FullName;
		}

		#endregion // Methods
	}

	public abstract class DataMember : DataObject
	{
		public static new readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Models.Data", "DataMember", DataTypeKind.CompositeType,
			typeof(DataMember), typeof(DataObject), null, DataObjectImpl.ThrowCreateInstanceNotSupported, null, null);

		private DataType _ownerDataType;
		private string _name;
		private DataCollection<DataObject> _metadata;

		protected DataMember()
		{
		}

		protected DataMember(DataType ownerDataType, string name)
		{
			this.InitializeMember(ownerDataType, name);
		}

		public string Name { get { return _name; } }

		public DataType OwnerDataType { get { return _ownerDataType; } }

		public abstract DataMemberType MemberType { get; }

		public DataCollection<DataObject> Metadata
		{
			get
			{
				if (_metadata == null)
					_metadata = new DataCollection<DataObject>(this, null);
				return _metadata;
			}
		}

		protected internal void InitializeMember(DataType ownerDataType, string name)
		{
			_ownerDataType = ownerDataType;
			_name = name;
		}

		public T GetMetadata<T>() where T : DataObject
		{
			return _metadata == null ? null : _metadata.OfType<T>().FirstOrDefault();
		}

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}
	}

	/// <summary>Data type of Nullable&lt;T&gt;: it serializes through the type of T.</summary>
	public class DataNullableType : DataType
	{
		private DataNullableType(Type instanceType, DataType valueType)
			: base(valueType.Namespace, valueType.Name + "?", DataTypeKind.PrimitiveType, instanceType, null, null, t => null, null, valueType.Serializer)
		{
		}

		public override object DefaultValueObject { get { return null; } }

		public static DataType GetInstanceFor<T>(DataType valueType) where T : struct
		{
			return new DataNullableType(typeof(T?), valueType);
		}
	}

	/// <summary>Data type of arrays of T, found by the catalog through DataTypeInstance.</summary>
	public static class DataArray<T>
	{
		public static readonly DataType DataTypeInstance = new DataType(
			string.Empty, typeof(T).Name + "[]", DataTypeKind.PrimitiveType,
			typeof(T[]), typeof(Array), null, t => new T[0], null, null,
			new DataType[] { DataTypeCatalog.GetDataType(typeof(T), true) });
	}

	/// <summary>
	/// Flags of a data property. The model code names some flags in several ways; those names point
	/// at one flag (Private, IsNotSerializable... at NotPersistent; AttachedExtension... at Extension;
	/// IsReference at NotSetParent). The first commit also writes some flags as numbers, where the
	/// same property elsewhere names them: 1 for TreatAsAttachedPropertyDefinition (SectionScope as
	/// TableScope), 512 for Nullable (a chart's Background as a label's) and 130 for
	/// IsDataObject | IsReference (RelatedChart as RelatedLabel); the values follow those.
	/// </summary>
	[Flags]
	public enum DataPropertyFlags
	{
		None = 0,
		Extension = 0x1,
		DataObject = 0x2,
		ParentProperty = 0x4,
		NotCloneable = 0x8,
		Calculated = 0x10,
		NotPersistent = 0x20,
		NotUndoable = 0x40,
		NotSetParent = 0x80,
		EventCommand = 0x100,
		Nullable = 0x200,
		CustomDefault = 0x400,
		ReadWriteCalculated = 0x800 | Calculated,
		Hidden = 0x1000,
		ReadOnly = 0x2000,
		Inherited = 0x4000,
		OverrideInheritability = 0x8000,
		DirtyItemAffectsParent = 0x10000,
		Alterable = 0x20000,
		Settable = 0x40000,
		Parent = 0x80000,
		DesignTimeOnly = 0x100000,
		AllowsEmptyString = 0x200000,
		CollectionDespiteSerializable = 0x400000,
		Default = None,
		Private = NotPersistent,
		NotSerializable = NotPersistent,
		NonSerializeable = NotPersistent,
		IsNotSerializable = NotPersistent,
		AttachedExtension = Extension,
		IsExtension = Extension,
		TreatAsAttachedPropertyDefinition = Extension,
		IsReference = NotSetParent,
		ReadonlyProperty = ReadOnly,
		IsInherited = Inherited,
		IsDataObject = DataObject,
	}

	/// <summary>Serializable data type of <see cref="DataPropertyFlags"/>.</summary>
	public class DataPropertyFlagsDataType : DataEnumType
	{
		public static readonly DataPropertyFlagsDataType Instance = new DataPropertyFlagsDataType();

		private DataPropertyFlagsDataType()
			: base("Infragistics.Models.Data", "DataPropertyFlags", typeof(DataPropertyFlags), t => DataPropertyFlags.None, true)
		{
		}

		protected override void OnLoadValues(DataCollection<DataEnumValue> collection)
		{
			foreach (DataPropertyFlags value in Enum.GetValues(typeof(DataPropertyFlags)))
				collection.Add(new DataEnumValue { Name = value.ToString(), Value = (int)value });
		}
	}
}
