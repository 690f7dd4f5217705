// Stands in for the Models.Data serialization contracts and the XML writer side (IDataPropertyWriter,
// DataSerializer, DataXmlWriter, DataXmlConstants, DataXmlNamespaceTable, DataId, reader/writer
// hooks) that no file of the first commit holds; written for real so that what DataXmlWriter writes
// DataXmlReader reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Infragistics.Models.Data.Serialization
{
	/// <summary>Receives the values of a data object, one call per property, from DataObject.Write.</summary>
	public interface IDataPropertyWriter
	{
		void WriteBool(DataProperty property, bool value);
		void WriteByte(DataProperty property, byte value);
		void WriteByteArray(DataProperty property, byte[] buffer);
		void WriteByteArray(DataProperty property, byte[] buffer, int offset, int count);
		void WriteChar(DataProperty property, char value);
		void WriteDataObject(DataProperty property, DataObject obj);
		void WriteDateTime(DataProperty property, DateTime value);
		void WriteDecimal(DataProperty property, decimal value);
		void WriteDouble(DataProperty property, double value);
		void WriteEnum(DataProperty property, int value, bool flags);
		void WriteFloat(DataProperty property, float value);
		void WriteGuid(DataProperty property, Guid value);
		void WriteInt(DataProperty property, int value);
		void WriteLong(DataProperty property, long value);
		void WriteObject(DataProperty property, object obj);
		void WriteShort(DataProperty property, short value);
		void WriteString(DataProperty property, string value);
	}

	/// <summary>Collects the values a data object writes, in the order it writes them.</summary>
	internal class DataPropertyValueCollector : IDataPropertyWriter
	{
		public readonly List<KeyValuePair<DataProperty, object>> Values = new List<KeyValuePair<DataProperty, object>>();

		/// <summary>Keeps every value; a collector that keeps only some overrides it.</summary>
		protected virtual void Add(DataProperty property, object value) { this.Values.Add(new KeyValuePair<DataProperty, object>(property, value)); }

		public void WriteBool(DataProperty property, bool value) { this.Add(property, value); }
		public void WriteByte(DataProperty property, byte value) { this.Add(property, value); }
		public void WriteByteArray(DataProperty property, byte[] buffer) { this.Add(property, buffer); }
		public void WriteByteArray(DataProperty property, byte[] buffer, int offset, int count)
		{
			var part = new byte[count];
			Array.Copy(buffer, offset, part, 0, count);
			this.Add(property, part);
		}
		public void WriteChar(DataProperty property, char value) { this.Add(property, value); }
		public void WriteDataObject(DataProperty property, DataObject obj) { this.Add(property, obj); }
		public void WriteDateTime(DataProperty property, DateTime value) { this.Add(property, value); }
		public void WriteDecimal(DataProperty property, decimal value) { this.Add(property, value); }
		public void WriteDouble(DataProperty property, double value) { this.Add(property, value); }
		public void WriteEnum(DataProperty property, int value, bool flags) { this.Add(property, property.Type.InstanceType.IsEnum ? Enum.ToObject(property.Type.InstanceType, value) : (object)value); }
		public void WriteFloat(DataProperty property, float value) { this.Add(property, value); }
		public void WriteGuid(DataProperty property, Guid value) { this.Add(property, value); }
		public void WriteInt(DataProperty property, int value) { this.Add(property, value); }
		public void WriteLong(DataProperty property, long value) { this.Add(property, value); }
		public void WriteObject(DataProperty property, object obj) { this.Add(property, obj); }
		public void WriteShort(DataProperty property, short value) { this.Add(property, value); }
		public void WriteString(DataProperty property, string value) { this.Add(property, value); }
	}

	/// <summary>Turns values of a data type into text and back.</summary>
	public abstract class DataSerializer
	{
		public abstract object ObjectFromString(DataType type, string value);

		public abstract string ObjectToString(DataType type, object obj);

		public virtual object ObjectFromString(DataType type, string value, IDataSerializationContext context)
		{
			return this.ObjectFromString(type, value);
		}

		public virtual string ObjectToString(DataType type, object obj, IDataSerializationContext context)
		{
			return this.ObjectToString(type, obj);
		}

		/// <summary>Writes all values of the object to the writer.</summary>
		public static void Write(IDataPropertyWriter writer, DataObject obj)
		{
			obj.InvokeWriteValues(writer);
		}

		/// <summary>Writes an untyped value through the typed writer method that fits it.</summary>
		internal static void WriteValue(IDataPropertyWriter writer, DataProperty property, object value)
		{
			if (value is DataObject) writer.WriteDataObject(property, (DataObject)value);
			else if (value is string) writer.WriteString(property, (string)value);
			else if (value is bool) writer.WriteBool(property, (bool)value);
			else if (value is int) writer.WriteInt(property, (int)value);
			else if (value is Guid) writer.WriteGuid(property, (Guid)value);
			else if (value is double) writer.WriteDouble(property, (double)value);
			else writer.WriteObject(property, value);
		}
	}

	/// <summary>What serializers may ask of the document being read or written.</summary>
	public interface IDataSerializationContext
	{
		string GetPrefix(DataType type);
		DataType GetType(string typeName);
	}

	/// <summary>Gives access to other serialized documents by id (external references, migrations).</summary>
	public interface IDataDocumentProvider
	{
		Stream GetDocument(Guid id, string version);
	}

	public enum DataXmlFormat
	{
		Any,
		ModelsXml,
		Xaml,
		Default = ModelsXml,
		Attribute = ModelsXml,
		RuntimeAttributes = ModelsXml,
	}

	public static class DataXmlConstants
	{
		public const string ModelsXmlNamespace = "urn:models-data:xml";
		public const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

		/// <summary>The namespace of the format's own attributes (Uid, Ref, Bind, TypeArguments).</summary>
		public static string GetFormatNamespace(DataXmlFormat format)
		{
			return format == DataXmlFormat.Xaml ? XamlNamespace : ModelsXmlNamespace;
		}
	}

	/// <summary>Per-document cache of the data types found in each XML namespace.</summary>
	internal class DataXmlNamespaceTable
	{
		private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();

		public Entry Get(string namespaceUri)
		{
			Entry entry;
			if (!_entries.TryGetValue(namespaceUri ?? string.Empty, out entry))
				_entries.Add(namespaceUri ?? string.Empty, entry = new Entry(namespaceUri));
			return entry;
		}

		internal class Entry
		{
			private readonly string _namespaceUri;

			public Entry(string namespaceUri)
			{
				_namespaceUri = namespaceUri;
			}

			public DataType GetDataType(string typeName, DataType[] typeArguments, bool throwExceptionIfNotFound)
			{
				return DataTypeCatalog.GetDataType(_namespaceUri, typeName, typeArguments, true, throwExceptionIfNotFound);
			}
		}
	}

	public interface IDataBindingsSerializer
	{
		void BeginRead();
		void EndRead();
		void Read(DataObject obj, DataProperty property, string bindings);
	}

	public interface IDataCustomReader
	{
		void BeginRead();
		void EndRead(object obj);
		void SetPropertyValue(DataObject obj, DataProperty property, object value);
		void InsertItem(DataObject obj, DataProperty property, IDataCollection collection, int index, object item);
	}

	public interface IDataCustomWriter
	{
	}

	public interface IDataReferenceListener
	{
	}

	public interface IDataReferenceCollector
	{
		bool TryGetReference(Guid id, out DataObject obj);
		void AddResolvedReference(Guid id, DataObject obj);
		void AddPropertyReference(DataObject obj, DataProperty property, Guid id, IDataCustomReader customReader);
		void AddCollectionReference(DataObject obj, DataProperty property, IDataCollection collection, int index, Guid id, IDataCustomReader customReader);
	}

	/// <summary>Writes data objects as XML in the form DataXmlReader reads.</summary>
	public static class DataXmlWriter
	{
		public static string SaveToString(DataObject obj, DataXmlWriterSettings settings)
		{
			var sb = new StringBuilder();
			using (var xmlWriter = XmlWriter.Create(sb, new XmlWriterSettings { Indent = settings.Indented, OmitXmlDeclaration = true }))
			{
				Save(obj, xmlWriter, settings);
			}
			return sb.ToString();
		}

		public static void Save(DataObject obj, XmlWriter xmlWriter, DataXmlWriterSettings settings)
		{
			var type = obj.GetDataType();
			var metadata = type.GetMetadata<RootModelMetadata>();
			if (metadata != null)
				xmlWriter.WriteProcessingInstruction("Infragistics.Models", "version=\"" + metadata.Version + "\" name=\"" + type.FullName + "\"");
			new ObjectWriter(xmlWriter, settings).WriteElement(obj);
		}

		private class ObjectWriter
		{
			private readonly XmlWriter _writer;
			private readonly DataXmlWriterSettings _settings;
			private readonly string _formatNamespace;

			public ObjectWriter(XmlWriter writer, DataXmlWriterSettings settings)
			{
				_writer = writer;
				_settings = settings;
				_formatNamespace = DataXmlConstants.GetFormatNamespace(settings.Format);
			}

			public void WriteElement(DataObject obj)
			{
				var type = obj.GetDataType();
				_writer.WriteStartElement(type.Name, GetXmlNamespace(type));
				if (type.TypeArguments.Length > 0)
					_writer.WriteAttributeString("TypeArguments", _formatNamespace, GetTypeArguments(type));

				if (_settings.IncludeId)
				{
					Guid id = DataId.GetUuid(obj);
					if (id != Guid.Empty)
						_writer.WriteAttributeString("Uid", _formatNamespace, id.ToString());
				}

				// Values are collected first: simple values become attributes, which have to be
				// written before any child element.
				var persisted = new PersistedValues();
				obj.Write(persisted);
				var values = persisted.Values;

				var elements = new List<KeyValuePair<DataProperty, object>>();
				foreach (var pair in values)
				{
					string text;
					if (TryGetAttributeText(pair.Key, pair.Value, out text))
						_writer.WriteAttributeString(GetPropertyName(obj, pair.Key), text);
					else
						elements.Add(pair);
				}

				foreach (var pair in elements)
					this.WritePropertyElement(obj, pair.Key, pair.Value);

				var collection = obj as IDataCollection;
				if (collection != null)
					this.WriteItems(collection);

				_writer.WriteEndElement();
			}

			private void WritePropertyElement(DataObject owner, DataProperty property, object value)
			{
				_writer.WriteStartElement(GetPropertyName(owner, property), GetXmlNamespace(owner.GetDataType()));
				var collection = value as IDataCollection;
				if (collection != null)
					this.WriteItems(collection);
				else
					this.WriteValueElement(value);
				_writer.WriteEndElement();
			}

			private void WriteItems(IDataCollection collection)
			{
				for (int i = 0; i < collection.Count; i++)
					this.WriteValueElement(collection[i]);
			}

			private void WriteValueElement(object value)
			{
				var dataObject = value as DataObject;
				if (dataObject != null)
				{
					this.WriteElement(dataObject);
					return;
				}

				// A plain value is written as an element of its type holding the text.
				var type = DataTypeCatalog.GetDataType(value.GetType(), true);
				_writer.WriteStartElement(type.Name, GetXmlNamespace(type));
				_writer.WriteString(type.Serializer.ObjectToString(type, value));
				_writer.WriteEndElement();
			}

			private static bool TryGetAttributeText(DataProperty property, object value, out string text)
			{
				text = null;
				if (value is DataObject && !(value is DataType))
					return false;
				var serializer = property.Type.Serializer;
				if (serializer == null || property.Type == DataBuiltInTypes.Object)
				{
					// An untyped property holds a string as attribute text; other values go into
					// an element of their own type.
					if (value is string)
					{
						text = (string)value;
						return true;
					}
					return false;
				}
				text = serializer.ObjectToString(property.Type, value);
				return true;
			}

			private static string GetPropertyName(DataObject owner, DataProperty property)
			{
				if (property.IsExtension && !property.OwnerDataType.IsBaseTypeOf(owner.GetDataType()))
					return property.OwnerDataType.Name + "." + property.Name;
				return property.Name;
			}

			private static string GetXmlNamespace(DataType type)
			{
				return DataTypeCatalog.GetXmlNamespace(type.AssemblyName, type.Namespace) ?? string.Empty;
			}

			private static string GetTypeArguments(DataType type)
			{
				var sb = new StringBuilder();
				for (int i = 0; i < type.TypeArguments.Length; i++)
				{
					if (i > 0)
						sb.Append("; ");
					sb.Append(type.TypeArguments[i].AssemblyQualifiedName);
				}
				return sb.ToString();
			}

			/// <summary>The values that are written: persisted, visible, not default and not empty.</summary>
			private class PersistedValues : DataPropertyValueCollector
			{
				protected override void Add(DataProperty property, object value)
				{
					if (property == null || !property.IsPersistent || property.IsHidden || property == DataId.UuidExtensionProperty)
						return;
					if (value == null || Equals(value, property.DefaultValue))
						return;
					var collection = value as IDataCollection;
					if (collection != null && collection.Count == 0)
						return;
					var array = value as Array;
					if (array != null && !(value is byte[]) && array.Length == 0)
						return;
					base.Add(property, value);
				}
			}
		}
	}
}

namespace Infragistics.Models.Data
{
	using Infragistics.Models.Data.Serialization;

	/// <summary>Maps an XML namespace to a CLR namespace of an assembly, optionally through a type loader.</summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class DataXmlnsDefinitionAttribute : Attribute
	{
		public DataXmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace)
		{
			this.XmlNamespace = xmlNamespace;
			this.ClrNamespace = clrNamespace;
		}

		public string XmlNamespace { get; private set; }
		public string ClrNamespace { get; private set; }
		public string AssemblyName { get; set; }
		public string LoaderKey { get; set; }
	}

	/// <summary>The UUID of a data object, kept in an extension property.</summary>
	public static class DataId
	{
		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Models.Data", "DataId", DataTypeKind.CompositeType,
			typeof(DataId), null, null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);

		public static readonly DataProperty UuidExtensionProperty = DataProperty.Create(DataTypeInstance, "Uuid", typeof(Guid), Guid.Empty, DataPropertyFlags.Extension);

		public static Guid GetUuid(DataObject obj)
		{
			return (Guid)UuidExtensionProperty.GetValue(obj);
		}

		public static void SetUuid(DataObject obj, Guid id)
		{
			UuidExtensionProperty.SetValue(obj, id);
		}

		/// <summary>Returns the object's UUID, giving it a new one first when it has none.</summary>
		public static Guid GenerateUuid(DataObject obj)
		{
			Guid id = GetUuid(obj);
			if (id == Guid.Empty)
			{
				id = Guid.NewGuid();
				SetUuid(obj, id);
			}
			return id;
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Add(UuidExtensionProperty);
		}
	}
}
