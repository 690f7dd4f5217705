using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Infragistics.Models.Data.Serialization.Migration;

namespace Infragistics.Models.Data.Serialization
{
	/// <summary>
	/// Provides a utility to load <see cref="DataObject"/>s from .xml files written in
	/// <see cref="DataXmlFormat.ModelsXml"/> or <see cref="DataXmlFormat.Xaml"/> format.
	/// </summary>
	public static class DataXmlReader
	{
		private static readonly DataXmlReaderSettings _DefaultSettings = new DataXmlReaderSettings();

		#region Load methods

		/// <summary>
		/// Loads a <see cref="DataObject"/> from a file with optional properties.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return,
		/// either explicitly or using type inference.</typeparam>
		/// <param name="fileName">The name of the file to load.</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		/// <returns>The <see cref="DataObject"/> read from the file.</returns>
		/// <remarks>If the specified type of the object to load is a proxy then the namespace
		/// of the object will be calculated by removing the initial 'Proxy' from the name
		/// and then adding '.Serialization' to the namespace of the proxy type.
		/// Example: Infragistics.Documents.Excel.WorkbookProxy => Infragistics.Documents.Excel.Serialization.Workbook
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "In this case is preferred to indicate the type explicitly to avoid errors.")]
		public static T Load<T>(string fileName, DataXmlReaderSettings settings = null) where T : class
		{
			using (var streamReader = new StreamReader(fileName))
			{
				return Load<T>(streamReader, settings);
			}
		}

		/// <summary>
		/// Loads a <see cref="DataObject"/> from a text with optional properties.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return,
		/// either explicitly or using type inference.</typeparam>
		/// <param name="input">The TextReader to read the document from</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		/// <returns>The <see cref="DataObject"/> read from the file.</returns>
		/// <remarks>If the specified type of the object to load is a proxy then the namespace
		/// of the object will be calculated by removing the initial 'Proxy' from the name
		/// and then adding '.Serialization' to the namespace of the proxy type.
		/// Example: Infragistics.Documents.Excel.WorkbookProxy => Infragistics.Documents.Excel.Serialization.Workbook
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "In this case is preferred to indicate the type explicitly to avoid errors.")]
		public static T Load<T>(TextReader input, DataXmlReaderSettings settings = null) where T : class
		{
			return LoadInternal<T>(null, input, settings);
		}

		/// <summary>
		/// Loads a <see cref="DataObject"/> from a file with optional properties.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return,
		/// either explicitly or using type inference.</typeparam>
		/// <param name="content">The string with the content.</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		/// <returns>The <see cref="DataObject"/> read from the file.</returns>
		/// <remarks>If the specified type of the object to load is a proxy then the namespace
		/// of the object will be calculated by removing the initial 'Proxy' from the name
		/// and then adding '.Serialization' to the namespace of the proxy type.
		/// Example: Infragistics.Documents.Excel.WorkbookProxy => Infragistics.Documents.Excel.Serialization.Workbook
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "In this case is preferred to indicate the type explicitly to avoid errors.")]
		public static T LoadFromString<T>(string content, DataXmlReaderSettings settings = null) where T : class
		{
			using (var stringReader = new StringReader(content))
			{
				return Load<T>(stringReader, settings);
			}
		}

		/// <summary>
		/// Load objects from a .xml containing a serialized document with optional properties.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return, either explicitly or using type inference.</typeparam>
		/// <param name="content">The string with the content.</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		/// <returns>The <see cref="DataObject"/> read from the file.</returns>
		/// <remarks>If the specified type of the object to load is a proxy then the namespace
		/// of the object will be calculated by removing the initial 'Proxy' from the name
		/// and then adding '.Serialization' to the namespace of the proxy type.
		/// Example: Infragistics.Documents.Excel.WorkbookProxy => Infragistics.Documents.Excel.Serialization.Workbook
		/// </remarks>
		public static IEnumerable<T> LoadObjectsFromString<T>(string content, DataXmlReaderSettings settings = null)
			where T : class
		{
			if (!string.IsNullOrEmpty(content))
			{
				using (var stringReader = new StringReader(content))
				{
					if (settings == null)
						settings = _DefaultSettings;

					using (var reader = new Reader(stringReader, settings, false))
					{
						var expectedProxy = GetExpectedProxy<T>();
						while (true)
						{
							// Notifications wrap every object in the sequence. The enumeration is
							// lazy, so nothing is read until it is iterated.
							NotifyBeginRead(settings);

							object obj;
							if (!reader.ReadObject(null, expectedProxy, out obj))
								break;

							var res = obj as T;
							// An object of the wrong type throws mid-enumeration, after earlier
							// items have already been yielded.
							if (res == null)
								throw new ArgumentException(SR.InvalidReadObjectType(obj.GetType().FullName, typeof(T).FullName));

							NotifyEndRead(settings, res);
							yield return res;
						}
					}
				}
			}
		}

		#endregion //Load methods

		#region Update methods

		/// <summary>
		/// Updates <see cref="DataObject"/> from a string.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return,
		/// either explicitly or using type inference.</typeparam>
		/// <param name="obj">The <see cref="DataObject"/> to update.</param>
		/// <param name="content">The string with the content.</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		public static void UpdateFromString<T>(T obj, string content, DataXmlReaderSettings settings = null) where T : DataObject
		{
			using (var stringReader = new StringReader(content))
			{
				Update(obj, stringReader, settings);
			}
		}

		/// <summary>
		/// Updates a <see cref="DataObject"/> from a <see cref="TextReader"/>.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="DataObject"/> to return,
		/// either explicitly or using type inference.</typeparam>
		/// <param name="obj">The <see cref="DataObject"/> to update.</param>
		/// <param name="input">The <see cref="TextReader"/> to read the document from.</param>
		/// <param name="settings">The optional configuration to control how the file is loaded</param>
		/// <remarks>If the specified type of the object to load is a proxy then the namespace
		/// of the object will be calculated by removing the initial 'Proxy' from the name
		/// and then adding '.Serialization' to the namespace of the proxy type.
		/// Example: Infragistics.Documents.Excel.WorkbookProxy => Infragistics.Documents.Excel.Serialization.Workbook
		/// </remarks>
		public static void Update<T>(T obj, TextReader input, DataXmlReaderSettings settings = null) where T : DataObject
		{
			LoadInternal(obj, input, settings);
		}

		#endregion //Update methods

		#region LoadInternal methods

		private static T LoadInternal<T>(T objectToUpdate, TextReader input, DataXmlReaderSettings settings)
			where T : class
		{
			// Fragment conformance lets the input hold several top-level elements or text without
			// a single root.
			return LoadInternal(
				objectToUpdate, 
				XmlReader.Create(input, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }),
				settings);
		}

		private static T LoadInternal<T>(T objectToUpdate, XmlReader input, DataXmlReaderSettings settings)
			where T : class
		{
			if (settings == null)
				settings = _DefaultSettings;

			using (var reader = new Reader(input, settings, objectToUpdate != null))
			{
				NotifyBeginRead(settings);

				object obj;
				if (!reader.ReadObject(objectToUpdate as DataObject, GetExpectedProxy<T>(), out obj))
					throw new ArgumentException(SR.NoObjectToRead);

				T objT;
				// A null result is allowed, for example when a reference resolves to nothing; only
				// a non-null object of the wrong type throws.
				if (obj == null)
				{
					objT = null;
				}
				else
				{
					objT = obj as T;
					if (objT == null)
						throw new ArgumentException(SR.InvalidReadObjectType(obj.GetType().FullName, typeof(T).FullName));
				}

				NotifyEndRead(settings, objT);
				return objT;
			}
		}

		private static void NotifyBeginRead(DataXmlReaderSettings settings)
		{
			if (settings.CustomReader != null)
				settings.CustomReader.BeginRead();

			// BeginRead on the bindings serializer is called only for ModelsXml, but EndRead is
			// called in every format.
			if (settings.BindingsSerializer != null && settings.Format == DataXmlFormat.ModelsXml)
				settings.BindingsSerializer.BeginRead();
		}

		private static void NotifyEndRead<T>(DataXmlReaderSettings settings, T objT)
		{
			if (settings.CustomReader != null)
				settings.CustomReader.EndRead(objT);

			if (settings.BindingsSerializer != null)
				settings.BindingsSerializer.EndRead();
		}

		private static DataType GetExpectedProxy<T>()
		{
			DataType expectedProxy = null;
			var type = typeof(T);

			// Only type names ending in "Proxy", matched without regard to case, map to a proxy
			// data type; for any other type this returns null.
			if (type.Name.EndsWith("Proxy", StringComparison.OrdinalIgnoreCase))
				expectedProxy = DataTypeCatalog.GetProxyDataType(typeof(T));

			return expectedProxy;
		} 

		#endregion //LoadInternal methods

		#region Inner classes

		/// <summary>
		/// Used as a property writer during an update. obj.Write calls one method per property, and
		/// each call resets that property to its default unless the element just read set it.
		/// </summary>
		class NotReadPropertiesResetWriter : IDataPropertyWriter
		{
			private readonly List<DataProperty> _objectPropertiesRead;
			private DataObject _obj;
			private int _offset;

			public NotReadPropertiesResetWriter(List<DataProperty> objectPropertiesRead)
			{
				_objectPropertiesRead = objectPropertiesRead;
			}

			public void Prepare(DataObject obj, int offset)
			{
				_obj = obj;
				_offset = offset;
			}

			public void WriteBool(DataProperty prop, bool value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteByte(DataProperty prop, byte value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteByteArray(DataProperty prop, byte[] buffer)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteByteArray(DataProperty prop, byte[] buffer, int offset, int count)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteChar(DataProperty prop, char value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteDataObject(DataProperty prop, DataObject obj)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteDateTime(DataProperty prop, DateTime value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteDecimal(DataProperty prop, decimal value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteDouble(DataProperty prop, double value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteEnum(DataProperty prop, int value, bool flags)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteFloat(DataProperty prop, float value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteGuid(DataProperty prop, Guid value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteInt(DataProperty prop, int value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteLong(DataProperty prop, long value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteObject(DataProperty prop, object obj)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteShort(DataProperty prop, short value)
			{
				ResetIfWasNotRead(prop);
			}

			public void WriteString(DataProperty prop, string value)
			{
				ResetIfWasNotRead(prop);
			}

			private void ResetIfWasNotRead(DataProperty prop)
			{
				// Only persistent, non-calculated, non-collection properties are reset. The uuid
				// extension property is excluded because it is set from the Uid attribute rather
				// than from a property value.
				if (prop.IsPersistent && !prop.IsCalculated && !prop.Type.IsCollection && prop != DataId.UuidExtensionProperty)
				{
					var wasRead = false;
					// Only entries from _offset onward belong to the current object; earlier
					// entries are from its enclosing objects.
					for (var i = _offset; i < _objectPropertiesRead.Count; i++)
					{
						if (_objectPropertiesRead[i] == prop)
						{
							wasRead = true;
							break;
						}
					}

					if (!wasRead)
						prop.SetDefaultValue(_obj);
				}
			}
		}

		private class DataCollectionState
		{
			private readonly IDataCollection _collection;

			public DataCollectionState(IDataCollection collection)
			{
				_collection = collection;
				NextIndex = 0;
			}

			public IDataCollection Collection
			{
				get { return _collection; }
			}

			public int NextIndex { get; set; }
		}

		#region Reader class

		private class Reader : IDisposable, IDataSerializationContext
		{
			private readonly DataXmlFormat _format;
			private readonly DataXmlNamespaceTable _namespaceTable;
			private readonly DataXmlReaderSettings _settings;
			private readonly bool _updateObject;
			private readonly List<DataProperty> _objectPropertiesRead;

			private XmlReader _reader;

			private DataType _lastType;
			private string _lastTypeNamespaceUri;
			private string _lastTypeTypeArguments;

			private Dictionary<Guid, DataObject> _readObjectsById;
			private Dictionary<string, DataObject> _readObjectsByLocalId;
			private readonly NotReadPropertiesResetWriter _notReadPropertiesResetWriter;

			public Reader(
				TextReader input,
				DataXmlReaderSettings settings,
				bool updateObject)
			: this(XmlReader.Create(input, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }), settings, updateObject)
			{
			}

			public Reader(
				XmlReader reader,
				DataXmlReaderSettings settings,
				bool updateObject)
			{
				_reader = reader;
				_settings = settings;
				_format = settings.Format;
				_namespaceTable = new DataXmlNamespaceTable();
				_prefixByNamespace = new Dictionary<string, string>();
				_updateObject = updateObject;

				if (updateObject)
				{
					_objectPropertiesRead = new List<DataProperty>();
					_notReadPropertiesResetWriter = new NotReadPropertiesResetWriter(_objectPropertiesRead);
				}

				ReadVersion();
				ReadPrefixByNamespaceTable();
			}

			#region ReadObject

			public bool ReadObject(DataObject objectToUpdate, DataType expectedProxy, out object obj)
			{
				string refId;
				var read = ReadObject(null, objectToUpdate, expectedProxy, out obj, out refId);

				if (read && obj == null && !string.IsNullOrEmpty(refId))
					obj = GetReferencedObject(refId);

				return read;
			}

			private bool ReadObject(DataType ownerDataType, DataObject objectToUpdate, DataType expectedProxy, out object obj, out string refId)
			{
				if (!MoveToObjectStart())
				{
					obj = null;
					refId = null;
					return false;
				}

				// Migration is checked only for the root element, and only when a version
				// processing instruction was found or the check is forced. Loading a proxy type
				// skips it.
				if (_reader.Depth == 0 && expectedProxy == null && (_modelVersion != null || _settings.ForceMigrationCheck))
				{
					if (MigrateIfRequired())
					{
						// Migration swaps in a new XmlReader, so the position must be found again
						// on the migrated document.
						if (!MoveToObjectStart())
						{
							obj = null;
							refId = null;
							return false;
						}
					}
				}

				var readerDepth = _reader.Depth;

				// check for element extensions
				if (_reader.NamespaceURI == DataXmlConstants.GetFormatNamespace(_format))
				{
					obj = null;
					return ReadElementExtension(out refId);
				}

				var type = ReadElementType(expectedProxy);
				obj = ReadObjectData(objectToUpdate, type, _reader.NamespaceURI, readerDepth, ownerDataType, type);

				// skip whatever remains of the element
				while (_reader.Depth > readerDepth && _reader.Read())
				{
				}

				if (_reader.Depth == readerDepth && _reader.NodeType == XmlNodeType.EndElement)
					_reader.Read();

				refId = null;
				return true;
			}

			private bool MoveToObjectStart()
			{
				while (_reader.MoveToContent() != XmlNodeType.Element)
				{
					if (_reader.NodeType == XmlNodeType.None)
						return false;

					_reader.Read();
				}

				return true;
			}

			private bool MigrateIfRequired()
			{
				var modelVersion = _modelVersion ?? string.Empty;

				// If the element doesn't exist and we're dealing with a root object, try to migrate the file.
				var typeArguments = ReadTypeArgumentsAttribute(_reader, _format);
				var type = GetElementType(_reader.NamespaceURI, _reader.LocalName, typeArguments, false);

				// An element type that cannot be resolved at the root is taken as an older model,
				// and the whole document is migrated.
				if (type == null)
				{
					// must be a root object - apply any migrations that might be needed
					var modelName = _modelName ?? GetMigrationTypeName(_reader.NamespaceURI, _reader.LocalName, typeArguments);
					_reader = (_settings.MigrationManager ?? DataMigration.DefaultManager).Migrate(_reader, _settings.DocumentProvider, modelName, modelVersion);

					return true;
				}

				var metadata = type.GetMetadata<RootModelMetadata>();
				// The type exists but its root metadata version differs from the file's version,
				// so the file predates the current model and is migrated from modelVersion to
				// metadata.Version.
				if (metadata != null && metadata.Version != _modelVersion)
				{
					// same as above - this time for cases when the model object exists, but the only file version
					// doesn't match the model version - in other words - the file was serialized prior to the
					// new model being created.
					var modelName = _modelName ?? GetMigrationTypeName(_reader.NamespaceURI, _reader.LocalName, typeArguments);
					_reader = (_settings.MigrationManager ?? DataMigration.DefaultManager).Migrate(
						_reader, _settings.DocumentProvider, modelName, modelVersion, metadata.Version);

					return true;
				}

				return false;
			}

			private DataType ReadElementType(DataType expectedProxy)
			{
				if (expectedProxy != null && _reader.Name == expectedProxy.Name)
					return expectedProxy;

				return GetElementTypeFromXmlReader(_reader);
			}

			private bool ReadElementExtension(out string refId)
			{
				if (_reader.LocalName == "Object")
				{
					refId = _reader.GetAttribute("Ref");
					if (string.IsNullOrEmpty(refId))
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, SR.MissingReferenceRefAttribute));

					_reader.Read();
					return true;
				}

				throw new ArgumentException(SR.InvalidElementExtension(_reader.ReadOuterXml()));
			}

			private object ReadObjectData(DataObject obj, DataType type, string typeNamespaceUri, int depth, DataType ownerDataType, DataType childrenOwnerDataType)
			{
				// values with a serializer are read from the element content
				if (obj == null && type.Serializer != null)
				{
					if (_settings.Format != DataXmlFormat.Xaml || !DataObject.DataTypeInstance.IsBaseTypeOf(type))
						return Deserialize(type, _reader.ReadElementContentAsString());
				}

				// A new instance is created when nothing is being updated or when the element type
				// differs from the existing object's type; the old object is then discarded.
				if (obj == null || type != obj.GetDataType())
				{
					obj = type.CreateInstance() as DataObject;
					if (obj == null)
						throw new ArgumentException(SR.NonDataObjectsCannotBeDefinedInXmlElement(type.FullName, typeof(DataObject).Name));
				}

				var serializationMetadata = type.GetMetadata<SerializationMetadata>();
				// Marks where this object's read-property entries begin in the shared list. They
				// are removed on exit, so nested objects stack correctly.
				var propertiesOffset = _objectPropertiesRead != null ? _objectPropertiesRead.Count : 0;

				// Attributes are read only while the reader is still on the start element. Callers
				// that have already moved past it skip this step.
				if (_reader.Depth == depth)
				{
					ReadAttributes(obj, type, typeNamespaceUri, ownerDataType);
					_reader.Read();
					_reader.MoveToContent();
				}

				if (_settings.ExternalDocuments != null)
				{
					// An object carrying a uuid that an external document already holds is
					// replaced by that shared instance, and its children in this document are
					// skipped.
					var externalObject = TryReuseObjectFromExternalDocument(obj);
					if (externalObject != null)
					{
						SkipChildElements(depth);

						// Entries recorded by ReadAttributes are discarded when an external object
						// replaces this one, so they are not left in the shared list.
						if (_objectPropertiesRead != null)
							_objectPropertiesRead.RemoveRange(propertiesOffset, _objectPropertiesRead.Count - propertiesOffset);

						return externalObject;
					}
				}

				ReadChildElements(obj, type, typeNamespaceUri, depth, childrenOwnerDataType, serializationMetadata);

				if (_objectPropertiesRead != null)
				{
					// Reset must run before the range is removed, because it uses those entries to
					// decide which properties were present.
					ResetPropertiesNotRead(obj, propertiesOffset);
					_objectPropertiesRead.RemoveRange(propertiesOffset, _objectPropertiesRead.Count - propertiesOffset);
				}

				return obj;
			}

			private void ResetPropertiesNotRead(DataObject obj, int propertiesOffset)
			{
				_notReadPropertiesResetWriter.Prepare(obj, propertiesOffset);
				obj.Write(_notReadPropertiesResetWriter);
			}

			private DataObject TryReuseObjectFromExternalDocument(DataObject obj)
			{
				var id = DataId.GetUuid(obj);
				if (id != Guid.Empty)
					return GetObjectFromExternalDocument(id);

				return null;
			}

			#endregion ReadObject

			#region Namespace handling

			private readonly Dictionary<string, string> _prefixByNamespace;
			private string _modelVersion;
			private string _modelName;

			#endregion //Namespace handling

			#region Read attribute object

			public string GetPrefix(DataType type)
			{
				string prefix;
				if (_prefixByNamespace.TryGetValue(
					DataTypeCatalog.GetXmlNamespace(type.AssemblyName, type.Namespace),
					out prefix))
				{
					return prefix;
				}

				throw new ArgumentException(SR.XmlNamespaceNotDefinedInCurrentXmlDocument(
					DataTypeCatalog.GetXmlNamespace(type.AssemblyName, type.Namespace)));
			}

			public DataType GetType(string typeName)
			{
				string namespaceUri;
				var colon = typeName.IndexOf(':');
				if (colon != -1 && colon < typeName.Length - 1)
				{
					namespaceUri = _reader.LookupNamespace(typeName.Substring(0, colon));
					typeName = typeName.Substring(colon + 1);
				}
				else
				{
					namespaceUri = _reader.LookupNamespace(string.Empty);
				}

				// parse the type arguments
				var typeArguments = DataType.EmptyTypes;
				var typeArgumentsBegin = typeName.IndexOf('<');
				if (typeArgumentsBegin != -1 && typeArgumentsBegin < typeName.Length - 1 && typeName[typeName.Length - 1] == '>')
				{
					var typeArgumentsStr = typeName.Substring(typeArgumentsBegin + 1, typeName.Length - typeArgumentsBegin - 2);
					typeName = typeName.Substring(0, typeArgumentsBegin);
					typeArguments = ReadTypeArguments(typeArgumentsStr);
				}

				return DataTypeCatalog.GetDataType(namespaceUri, typeName, typeArguments, true, true);
			}

			private static string GetProcessingInstructionAttribute(string value, string attribute)
			{
				var fullAttribute = attribute + "=\"";
				var start = value.IndexOf(fullAttribute, StringComparison.Ordinal);
				if (start != -1)
				{
					start += fullAttribute.Length;
					var end = value.IndexOf('"', start);
					if (end != -1)
						return value.Substring(start, end - start);
				}

				return null;
			}

			private static string ReadTypeArgumentsAttribute(XmlReader reader, DataXmlFormat format)
			{
				return reader.GetAttribute("TypeArguments", DataXmlConstants.GetFormatNamespace(format));
			}
			#endregion //Read attribute object

			private DataType GetDataType(string namespaceUri, string typeName, string typeArgumentsStr, bool throwExceptionIfNotFound = true)
			{
				var typeArguments = typeArgumentsStr == null ? DataType.EmptyTypes : ReadTypeArguments(typeArgumentsStr);

				// try to read the type from the current namespace table
				var entry = _namespaceTable.Get(namespaceUri);
				return entry.GetDataType(typeName, typeArguments, throwExceptionIfNotFound);
			}

			private DataType GetElementType(string namespaceUri, string typeName, string typeArguments, bool throwExceptionIfNotFound = true)
			{
				// A one-entry cache keyed on name, namespace and type arguments speeds up runs of
				// sibling elements of the same type.
				if (_lastType != null && _lastType.Name == typeName && _lastTypeNamespaceUri == namespaceUri && _lastTypeTypeArguments == typeArguments)
					return _lastType;

				var type = GetDataType(namespaceUri, typeName, typeArguments, throwExceptionIfNotFound);
				if (type == null)
					return null;

				_lastType = type;
				_lastTypeNamespaceUri = namespaceUri;
				_lastTypeTypeArguments = typeArguments;

				return _lastType;
			}

			private DataType GetElementTypeFromXmlReader(XmlReader reader)
			{
				var typeArguments = ReadTypeArgumentsAttribute(reader, _format);

				return GetElementType(reader.NamespaceURI, reader.LocalName, typeArguments);
			}

			private DataProperty GetExtensionProperty(DataType objectType, string objectTypeUri, string propertyTypeUri, string typeName, string propertyName)
			{
				DataType type;
				if (typeName == objectType.Name && propertyTypeUri == objectTypeUri)
				{
					type = objectType;
				}
				else
				{
					type = GetElementType(propertyTypeUri, typeName, null);
					if (type == null)
						return null;
				}

				// Dotted names ("Type.Prop") try extension properties first, then fall back to an
				// ordinary property of that type.
				var prop = type.GetExtensionProperty(propertyName, true, false);
				if (prop == null)
				{
					// The attribute can refer to a normal property in the extender
					prop = type.GetProperty(propertyName, true, false);
					if (prop == null)
						throw new ArgumentException(SR.PropertyNorExtensionPropertyDefined(propertyName, type.FullName));
				}

				return prop;
			}

			private DataObject GetObjectFromExternalDocument(Guid id)
			{
				// We don't have a serializer for the object, but since the object has an ID
				// it means that it came from a xaml document, and can be serialized by reference
				// Let's check the external documents
				for (var i = 0; i < _settings.ExternalDocuments.Length; i++)
				{
					var document = _settings.ExternalDocuments[i];
					var obj = document.GetByUuid(id);
					if (obj != null)
						return obj;
				}

				return null;
			}

			private DataProperty GetProperty(DataType type, string typeNamespaceUri, string localName, bool fromAttribute, string prefix, string namespaceUri, DataType ownerDataType)
			{
				return GetProperty(
					type,
					typeNamespaceUri,
					localName,
					fromAttribute,
					localName.IndexOf('.'),
					prefix,
					namespaceUri,
					ownerDataType);
			}

			private DataProperty GetProperty(DataType objType, string objTypeUri, string localName, bool fromAttribute, int dotIndex, string prefix, string propertyTypeUri, DataType ownerDataType)
			{
				if (dotIndex == -1)
				{
					if (!string.IsNullOrEmpty(prefix))
						return null;

					if (_format == DataXmlFormat.ModelsXml &&
						localName.Length > 0 &&
						localName[0] == '_')
					{
						// In ModelsXml, a leading '_' marks an extension property, looked up on
						// the owner type when one is given. Example: "_Tag" looks up "Tag".
						return (ownerDataType ?? objType).GetExtensionProperty(localName.Substring(1), true, true);
					}

					// In Xaml, a child element without a dot is never a property.
					if (!fromAttribute && _format == DataXmlFormat.Xaml)
						return null;

					return objType.GetProperty(localName, true, false);
				}

				return GetExtensionProperty(
					objType,
					objTypeUri,
					propertyTypeUri,
					localName.Substring(0, dotIndex), /* typeName */
					localName.Substring(dotIndex + 1) /* propertyName */);
			}

			/// <summary>
			/// Gets the <see cref="DataObject"/> with the specified id.
			/// </summary>
			/// <param name="refId">The id to search an existing object.</param>
			/// <returns>The object or <c>null</c> if no object is found.</returns>
			private DataObject GetReferencedObject(string refId)
			{
				if (IsLocalId(refId))
				{
					DataObject obj;
					if (_readObjectsByLocalId != null && _readObjectsByLocalId.TryGetValue(refId, out obj))
						return obj;
				}
				else
				{
					// Non-local ids must be Guid strings; the Guid constructor throws on anything
					// else.
					var id = new Guid(refId);

					DataObject obj;
					if (_readObjectsById != null && _readObjectsById.TryGetValue(id, out obj))
						return obj;

					if (_settings.ReferenceCollector != null && _settings.ReferenceCollector.TryGetReference(id, out obj))
						return obj;

					if (_settings.ExternalDocuments != null)
					{
						var externalObject = GetObjectFromExternalDocument(id);
						if (externalObject != null)
							return externalObject;
					}
				}
				return null;
			}

			private void LoadValue(DataObject obj, DataProperty property, DataCollectionState collectionState, object value, string objId)
			{
				if (value != null || string.IsNullOrEmpty(objId))
				{
					if (collectionState != null)
					{
						// add the reference element to the collection
						AddCollectionItem(obj, property, collectionState.Collection, collectionState.NextIndex, value);
						collectionState.NextIndex++;
					}
					else
					{
						// set value is already a reference
						SetObjectValue(obj, property, value);
					}
				}
				else
				{
					if (collectionState != null)
					{
						// read a reference element which value should be added to a collection
						ReadCollectionItemReference(obj, property, collectionState, objId);
					}
					else
					{
						// read a reference element as the value for a single value property
						ReadObjectReference(obj, property, objId);
					}
				}
			}

			private void ReadAttributes(DataObject obj, DataType objType, string typeNamespaceUri, DataType ownerDataType)
			{
				while (_reader.MoveToNextAttribute())
				{
					var attName = _reader.LocalName;

					// skip attributes that come from the headers (e.g.: xmlns:xsi) xmlns=""
					if (attName == "xmlns" || _reader.Prefix == "xmlns")
						continue;

					if (attName == "space" && _reader.Prefix == "xml")
						continue;

					var prefix = _reader.Prefix;
					var namespaceUri = _reader.NamespaceURI;
					if (string.IsNullOrEmpty(namespaceUri))
						namespaceUri = _reader.LookupNamespace(string.Empty);

					if (namespaceUri == DataXmlConstants.GetFormatNamespace(_format))
					{
						if (_reader.LocalName == "Uid")
						{
							if (IsLocalId(_reader.Value))
							{
								// if there is an Uid like $0 it is only available in the document it self
								if (_readObjectsByLocalId == null)
									_readObjectsByLocalId = new Dictionary<string, DataObject>();

								// Dictionary.Add throws when a local id or Guid Uid appears twice
								// in one document.
								_readObjectsByLocalId.Add(_reader.Value, obj);
							}
							else
							{
								// an Uid attribute is a Guid used by the serialization to uniquely identify an object
								// when used for cross-reference serialization
								var id = new Guid(_reader.Value);
								DataId.SetUuid(obj, id);

								if (_readObjectsById == null)
									_readObjectsById = new Dictionary<Guid, DataObject>();

								_readObjectsById.Add(id, obj);

								if (_settings.ReferenceCollector != null)
									_settings.ReferenceCollector.AddResolvedReference(id, obj);

								// The Uid counts as read so that the reset pass does not clear the
								// uuid on an updated object.
								if (_objectPropertiesRead != null)
									_objectPropertiesRead.Add(DataId.UuidExtensionProperty);
							}
						}
					}
					else
					{
						var prop = GetProperty(objType, typeNamespaceUri, attName, true, prefix, namespaceUri, ownerDataType);
						if (prop == null)
							throw new ArgumentException(SR.PropertyNotDefined(attName, objType.FullName));

						if (_objectPropertiesRead != null)
							_objectPropertiesRead.Add(prop);

						var attValue = _reader.Value;

						if (!ReadBindings())
						{
							SetPropertyValue(obj, prop, attValue);
						}
						else
						{
							// check whether it is a binding expression
							var bindingString = ExtractBindingExpression(ref attValue);

							if (attValue != null)
								SetPropertyValue(obj, prop, attValue);

							if (bindingString != null)
								_settings.BindingsSerializer.Read(obj, prop, bindingString);
						}
					}
				}
			}

			private void ReadChildElements(DataObject obj, DataType type, string typeNamespaceUri, int depth, DataType ownerDataType, SerializationMetadata serializationMetadata)
			{
				// this loop handles elements that are specified with the following notation:
				// <DataObject>
				//   <DataObject.Property1>
				//   </DataObject.Property1
				// </DataObject>
				//
				// if depth is not 0, then it is a complex element notation, otherwise it is the object declaration
				DataObject contentObject = null;
				DataProperty contentProperty = null;
				DataCollectionState collectionState = null;
				string content = null;
				var parsedElement = false;
				while (!_reader.EOF && _reader.Depth > depth)
				{
					var roundReading = true;

					if (_reader.Depth == depth + 1)
					{
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								{
									var localName = _reader.LocalName;
									var dotIndex = localName.IndexOf('.');

									// In ModelsXml, a child without a dot may still name a
									// property, but only until the first content element has been
									// read; after that, children are treated as content.
									var checkForProperty = (dotIndex != -1) || (_format == DataXmlFormat.ModelsXml && !parsedElement);
									var handled = checkForProperty && ReadPropertyElement(obj, type, typeNamespaceUri, localName, dotIndex, ownerDataType);
									if (!handled)
									{
										ReadContentElement(obj, type, ownerDataType, serializationMetadata, ref contentObject, ref contentProperty, ref collectionState);
										parsedElement = true;
									}

									// Property and content readers leave the reader on the next
									// node themselves, so the loop must not read again.
									roundReading = false;
									break;
								}
							case XmlNodeType.Text:
								{
									var value = RestoreNewLines(_reader.Value);
									// Text outside xml:space="preserve" is trimmed. Adjacent text
									// and CDATA pieces are concatenated into one content value.
									if (_reader.XmlSpace != XmlSpace.Preserve)
										value = value.Trim();

									if (content == null)
									{
										content = value;
									}
									else
									{
										content += value;
									}
									break;
								}
							case XmlNodeType.CDATA:
								{
									var value = _reader.Value;
									if (content == null)
									{
										content = value;
									}
									else
									{
										content += value;
									}
									break;
								}
						}
					}

					if (roundReading)
						_reader.Read();
				}

				if (content != null)
				{
					if (contentProperty == null)
						contentProperty = GetContentProperty(type, serializationMetadata);

					if (_objectPropertiesRead != null)
						_objectPropertiesRead.Add(contentProperty);

					SetPropertyValue(obj, contentProperty, content);
				}
				else if (contentProperty != null && contentProperty.Type.IsArray)
				{
					Array array;
					if (CreateArray(collectionState.Collection, contentProperty.Type.ItemType.InstanceType, obj, contentProperty, out array))
						SetObjectValue(obj, contentProperty, array);

					collectionState.Collection.Clear();
					DataPool.Release((DataCollection<object>)collectionState.Collection);
				}

				// On update, items beyond the last one read are removed, so the collection matches
				// the document's item count.
				if (_updateObject && collectionState != null)
				{
					if (collectionState.NextIndex < collectionState.Collection.Count)
						collectionState.Collection.RemoveRange(collectionState.NextIndex, collectionState.Collection.Count - collectionState.NextIndex);
				}
			}

			private void ReadContentElement(DataObject obj, DataType objType, DataType ownerDataType, SerializationMetadata serializationMetadata,
				ref DataObject contentObject, ref DataProperty contentProperty, ref DataCollectionState collectionState)
			{
				if (contentProperty == null)
				{
					// in a collection object we need a special treatment. The default content of a collection is its collection of items
					// and this is just an internal representation that isn't written to the .xml file
					var collection = obj as IDataCollection;
					if (collection != null)
					{
						// For a collection object, its own items are the content, and the index
						// carries over across consecutive content elements.
						if (collectionState == null || collectionState.Collection != collection)
							collectionState = new DataCollectionState(collection);
					}
					else
					{
						contentProperty = GetContentProperty(objType, serializationMetadata);

						var itemSerializationMetadata = contentProperty.Type.GetMetadata<SerializationMetadata>();
						// When the content property's type names its own content property, the
						// content is redirected one level down and an intermediate instance is
						// created if none exists.
						if (itemSerializationMetadata != null && !string.IsNullOrEmpty(itemSerializationMetadata.Content))
						{
							var contentValue = GetValueToUpdate(obj, contentProperty, collectionState);
							if (contentValue == null)
							{
								contentValue = (DataObject)contentProperty.Type.CreateInstance();
								SetObjectValue(obj, contentProperty, contentValue);
							}

							contentObject = contentValue;
							contentProperty = contentProperty.Type.GetProperty(itemSerializationMetadata.Content);
						}
						else
						{
							contentObject = obj;
						}

						if (contentProperty.Type.IsCollection)
						{
							collectionState = new DataCollectionState((IDataCollection)contentProperty.GetValue(contentObject));
						}
						else if (contentProperty.Type.IsArray)
						{
							collectionState = new DataCollectionState(DataPool.Get<DataCollection<object>>());
						}
					}
				}

				if (contentObject == null)
					contentObject = obj;

				DataObject valueToUpdate = GetValueToUpdate(contentObject, contentProperty, collectionState);

				object value;
				string refId;
				// The owner type passed down decides where "_Name" extension properties are
				// resolved in ModelsXml.
				var ownerType = contentProperty == null ? ownerDataType : contentProperty.OwnerDataType;
				if (ReadObject(ownerType, valueToUpdate, null, out value, out refId))
					LoadValue(contentObject, contentProperty, collectionState, value, refId);
			}

			private bool ReadModelsXmlMarkupExtension(DataObject obj, DataProperty property, ref string attValue)
			{
				// special case for ModelsXml, where a value started with "#" has to show the rest of the string
				// so we need to start the value with "##" in order to display a "#" in the ModelsXml format
				if (attValue == "#null")
				{
					attValue = null;
					return false;
				}

				if (attValue == "#empty")
				{
					attValue = string.Empty;
					return false;
				}

				ReadObjectReference(obj, property, attValue.Substring(1));
				return true;
			}

			private void ReadObjectReference(DataObject obj, DataProperty property, string refId)
			{
				var refObj = GetReferencedObject(refId);
				if (refObj != null)
				{
					SetObjectValue(obj, property, refObj);
					return;
				}

				// Unresolved Guid references are deferred to the reference collector for later
				// resolution. Local ids cannot be deferred because they exist only within this
				// document, so they throw.
				if (_settings.ReferenceCollector != null && !IsLocalId(refId))
				{
					_settings.ReferenceCollector.AddPropertyReference(obj, property, new Guid(refId), _settings.CustomReader);
				}
				else
				{
					throw new InvalidOperationException(SR.DataReferenceNotResolvedAndLoaderNotDefined(refId));
				}
			}

			private bool ReadPropertyElement(DataObject obj, DataType objType, string typeNamespaceUri, string elementName, int dotIndex, DataType ownerDataType)
			{
				var prefix = _reader.Prefix;
				var namespaceUri = _reader.NamespaceURI;
				if (string.IsNullOrEmpty(namespaceUri))
					namespaceUri = _reader.LookupNamespace(string.Empty);

				var property = GetProperty(objType, typeNamespaceUri, elementName, false, dotIndex, prefix, namespaceUri, ownerDataType);
				if (property == null)
					return false;

				if (_objectPropertiesRead != null)
					_objectPropertiesRead.Add(property);

				var formatNamespace = DataXmlConstants.GetFormatNamespace(_format);

				// reading bind attributes is only suppported in ModelsXml
				string bind = null;
				if (ReadBindings())
				{
					// check whether it is a binding expression
					bind = _reader.GetAttribute("Bind", formatNamespace);
				}

				// check whether it is a reference
				var refId = _reader.GetAttribute("Ref", formatNamespace);
				if (refId != null)
				{
					ReadObjectReference(obj, property, refId);
					// A reference property element has no value content, so its body is skipped.
					_reader.Skip();
				}
				else if (property.Type.IsCollection)
				{
					var objValue = (DataObject)property.GetValue(obj);
					// Collection properties are filled in place on the existing collection
					// instance; the property is never replaced.
					ReadObjectData(objValue, objValue.GetDataType(), null, _reader.Depth, objType, objType);
				}
				else if (property.Type.IsArray)
				{
					ReadPropertyElementArray(obj, objType, property, property.Type.ItemType.InstanceType);
				}
				else
				{
					// Added to avoid pure ModelXml element notation.
					// e.g.: <Property>
					//    <MyObject>
					//       <MyObject.Property1>
					//       .....
					// instead of:
					//       <Property>
					//          <MyObject Property1="Value1".... />
					var currentDepth = _reader.Depth;

					var valueToUpdate = GetValueToUpdate(obj, property, null);

					var done = true;
					var read = true;

					if (_format == DataXmlFormat.ModelsXml &&
						!property.Type.IsAbstract &&
						property.Type.Serializer == null)
					{
						// In ModelsXml, a property element with no attributes may wrap the value's
						// own property elements without the value element. The first child is
						// probed to tell the two layouts apart.
						if (_reader.AttributeCount == 0 && !_reader.IsEmptyElement)
						{
							_reader.Read();
							_reader.MoveToContent();

							// It is necessary read all whitespaces and/or comments which can follow the element.
							while (_reader.MoveToContent() != XmlNodeType.Element &&
								   _reader.NodeType != XmlNodeType.None &&
								   _reader.NodeType != XmlNodeType.EndElement)
							{
								_reader.Read();
							}

							if (string.IsNullOrEmpty(_reader.Prefix))
							{
								var prop = GetProperty(property.Type, null, _reader.LocalName, false, _reader.LocalName.IndexOf('.'), string.Empty/*prefix*/, _reader.NamespaceURI, property.Type);
								if (prop != null)
								{
									var newObject = ReadObjectData(valueToUpdate, property.Type, null, currentDepth, objType, property.Type);
									SetObjectValue(obj, property, newObject);
									done = false;
								}
							}

							if (done)
							{
								// In the case of an element like:
								// <XamlSample.Property>
								//   <XamlSample xmlns="....#xaml" Property2="" />
								//    or
								// <XamlSample.Property>
								//    <XamlSample Property2="" />
								var elementType = GetElementTypeFromXmlReader(_reader);
								// The child is a typed value element compatible with the property,
								// so it is read normally without a further Read().
								if (property.Type.IsAssignableFrom(elementType))
								{
									// the reader is already positioned on the value element
									read = false;
								}
								else
								{
									// create value and continue with normal xaml deserialization
									var newObject = ReadObjectData(valueToUpdate, property.Type, null, currentDepth, objType, property.Type);
									SetObjectValue(obj, property, newObject);
									done = false;
								}
							}
						}
						else
						{
							// create value and continue with normal xaml deserialization
							var newObject = ReadObjectData(valueToUpdate, property.Type, null, currentDepth, objType, property.Type);
							SetObjectValue(obj, property, newObject);
							done = false;
						}
					}

					if (done)
					{
						// move from the property element to the value element
						if (read)
						{
							_reader.Read();
							_reader.MoveToContent();
						}

						// a normal read operation
						object value;
						string refId2;
						if (ReadObject(objType, valueToUpdate, null, out value, out refId2))
							LoadValue(obj, property, null, value, refId2);
					}


				}

				if (bind != null)
					_settings.BindingsSerializer.Read(obj, property, bind);

				return true;
			}

			private void ReadPropertyElementArray(DataObject obj, DataType objType, DataProperty property, Type elementType)
			{
				if (_reader.IsEmptyElement)
				{
					_reader.Read();
					SetObjectValue(obj, property, Array.CreateInstance(elementType, 0));
					return;
				}

				// when the element is not empty we will use the normal process to read it.
				var collectionState = new DataCollectionState(DataPool.Get<DataCollection<object>>());

				Array currentArray = null;

				// On update, existing composite items are reused by position, so each element can
				// update the matching array item.
				if (_updateObject && property.Type.ItemType.Kind == DataTypeKind.CompositeType)
					currentArray = (Array)property.GetValue(obj, false);

				_reader.Read();
				var depth = _reader.Depth;
				var i = 0;

				// Stops when the reader leaves the property element's children; the depth falls
				// when the end tag is consumed.
				while (_reader.Depth >= depth)
				{
					DataObject itemToUpdate = null;
					if (currentArray != null && i < currentArray.Length)
					{
						itemToUpdate = currentArray.GetValue(i) as DataObject;
					}

					object value;
					string refId;
					if (!ReadObject(objType, itemToUpdate, null, out value, out refId))
						break;

					LoadValue(obj, property, collectionState, value, refId);
					i++;
				}

				Array array;
				if (CreateArray(collectionState.Collection, elementType, obj, property, out array))
					SetObjectValue(obj, property, array);

				collectionState.Collection.Clear();
				DataPool.Release((DataCollection<object>)collectionState.Collection);
			}

			private bool CreateArray(IDataCollection collection, Type elementType, DataObject obj, DataProperty property, out Array array)
			{
				// when updating the object check whether there was a change
				// with the previous collection of the property
				var createNewArray = true;
				// An unchanged array is kept to avoid a property set. Items are compared by
				// reference and Equals, and the comparison is skipped when a custom reader is
				// present.
				if (_updateObject && _settings.CustomReader == null)
				{
					var currentArray = (Array)property.GetValue(obj);
					if (currentArray != null && currentArray.Length == collection.Count)
					{
						var same = true;
						for (var i = 0; i < currentArray.Length; i++)
						{
							var currentItem = currentArray.GetValue(i);
							var item = collection[i];

							if ((currentItem == null && item != null) ||
								(currentItem != null && item == null) ||
								(currentItem != item && !currentItem.Equals(item)))
							{
								same = false;
								break;
							}
						}

						if (same)
							createNewArray = false;
					}
				}

				if (!createNewArray)
				{
					array = null;
					return false;
				}

				array = Array.CreateInstance(elementType, collection.Count);
				for (var i = 0; i < collection.Count; i++)
				{
					array.SetValue(collection[i], i);
				}

				return true;
			}

			private DataObject GetValueToUpdate(DataObject obj, DataProperty property, DataCollectionState collectionState)
			{
				// Existing values are reused only in update mode; otherwise every value is created
				// fresh.
				if (!_updateObject)
					return null;

				if (collectionState != null)
				{
					if (collectionState.NextIndex < collectionState.Collection.Count)
						return collectionState.Collection[collectionState.NextIndex] as DataObject;
				}
				else if (property.Type.Kind == DataTypeKind.CompositeType)
				{
					return property.GetValue(obj, false) as DataObject;
				}

				return null;
			}

			private void AddCollectionItem(DataObject obj, DataProperty property, IDataCollection collection, int index, object item)
			{
				// the item is already in place
				if (index < collection.Count && collection[index] == item)
					return;

				if (_settings.CustomReader == null)
				{
					collection.Insert(index, item);
				}
				else
				{
					_settings.CustomReader.InsertItem(obj, property, collection, index, item);
				}
			}

			private void ReadCollectionItemReference(DataObject ownerObj, DataProperty property, DataCollectionState collectionState, string refId)
			{
				var refObj = GetReferencedObject(refId);
				if (refObj != null)
					AddCollectionItem(ownerObj, property, collectionState.Collection, collectionState.NextIndex, refObj);
				else if (_settings.ReferenceCollector != null && !IsLocalId(refId))
					_settings.ReferenceCollector.AddCollectionReference(ownerObj, property, collectionState.Collection, collectionState.NextIndex, new Guid(refId), _settings.CustomReader);
				else
					throw new InvalidOperationException(SR.DataReferenceNotResolvedAndLoaderNotDefined(refId));

				collectionState.NextIndex++;
			}

			private bool ReadXamlMarkupExtension(DataObject obj, DataProperty property, ref string attValue)
			{
				// numChars counts the characters after the leading '{', excluding a trailing '}'.
				// Example: "{x:Null}" gives numChars 6, prefix "x", content "Null".
				var numChars = attValue.Length - 1;
				if (attValue[attValue.Length - 1] == '}')
					numChars--;

				string prefix;
				string contentStr;
				var colon = attValue.IndexOf(':');
				if (colon == -1)
				{
					prefix = string.Empty;
					contentStr = attValue.Substring(1, numChars).Trim();
				}
				else
				{
					prefix = attValue.Substring(1, colon - 1).Trim();
					contentStr = attValue.Substring(colon + 1, numChars - colon).Trim();
				}

				var markupExtensionNamespaceUri = _reader.LookupNamespace(prefix);
				// Only the standard XAML namespace Null extension maps to a null value. Any other
				// extension must be "Reference <id>"; anything else throws.
				if (markupExtensionNamespaceUri == "http://schemas.microsoft.com/winfx/2006/xaml" && contentStr == "Null")
				{
					attValue = null;
					return false;
				}

				if (contentStr.StartsWith("Reference ", StringComparison.Ordinal))
				{
					ReadObjectReference(obj, property, contentStr.Substring("Reference ".Length));
				}
				else
				{
					throw new DataException(SR.InvalidMarkupExtension(attValue));
				}

				return true;
			}

			private void SetObjectValue(DataObject obj, DataProperty property, object value)
			{
				if (_settings.CustomReader != null)
				{
					_settings.CustomReader.SetPropertyValue(obj, property, value);
				}
				else
				{
					property.SetValue(obj, value);
				}
			}

			private void SetPropertyValue(DataObject obj, DataProperty property, string value)
			{
				if (value.Length > 0)
				{
					// special case for Xaml, where a value started with "{" needs to be passed as a literal
					// so we need to start the value with "{}" in order to display a "{" in Xaml
					if (_format == DataXmlFormat.Xaml && value[0] == '{')
					{
						// "{}" escapes a literal leading '{' in Xaml, and "##" escapes a literal
						// '#' in ModelsXml. Both strip the escape and set the remainder as plain
						// text.
						if (value.Length > 1 && value[1] == '}')
						{
							value = value.Substring(2);
						}
						else if (ReadXamlMarkupExtension(obj, property, ref value))
						{
							return;
						}
					}
					else if (_format == DataXmlFormat.ModelsXml && value[0] == '#')
					{
						if (value.Length > 1 && value[1] == '#')
						{
							value = value.Substring(1);
						}
						else if (ReadModelsXmlMarkupExtension(obj, property, ref value))
						{
							return;
						}
					}
				}

				// optimization, when updating the property doesn't have to be changed
				if (_updateObject && property.Type.Serializer != null && _settings.CustomReader == null &&
							!property.Type.IsCollection && property.Type != DataBuiltInTypes.Object)
				{
					var currentValueAsString = property.GetValueAsString(obj);
					if (currentValueAsString == value)
						return;
				}

				if (property.Type.IsCollection)
				{
					var collection = (IDataCollection)property.GetValue(obj);
					var itemType = collection.ItemType;

					if (itemType.Serializer == null)
						throw new ArgumentException(SR.PropertyCollectionItemsNotSerializableValueCannotBeConverted(property.Name, value));

					ReadCollectionFromString(obj, property, collection, itemType, value);
				}
				else
				{
					if (value == null)
					{
						if (_settings.CustomReader == null)
						{
							property.SetValue(obj, null);
						}
						else
						{
							_settings.CustomReader.SetPropertyValue(obj, property, null);
						}

						return;
					}

					if (property.Type.Serializer == null)
					{
						throw new ArgumentException(SR.PropertyNotSerializableValueCannotBeConverted(property.Name, value));
					}

					if (_settings.CustomReader == null)
					{
						// Properties of the built-in Object type receive the raw string
						// unconverted, but only when there is no custom reader; a custom reader
						// always gets the deserialized value.
						if (property.Type == DataBuiltInTypes.Object)
						{
							property.SetValue(obj, value);
						}
						else
						{
							property.SetValue(obj, Deserialize(property, value));
						}
					}
					else
					{
						_settings.CustomReader.SetPropertyValue(obj, property, Deserialize(property, value));
					}
				}
			}

			private void ReadCollectionFromString(DataObject ownerObj, DataProperty property, IDataCollection collection, DataType itemType, string value)
			{
				if (string.IsNullOrEmpty(value))
					return;

				// With a custom reader, items are rebuilt from scratch, so positional comparison
				// against the old items is skipped.
				if (_settings.CustomReader != null)
					collection.Clear();

				var serializer = itemType.Serializer;

				var start = 0;
				var count = 0;
				while (start < value.Length)
				{
					// Items are split on the next comma that no backslash escapes; a backslash
					// escapes the character after it, and Unescape then drops the backslashes.
					var comma = start;
					while (comma < value.Length && value[comma] != ',')
						comma += value[comma] == '\\' ? 2 : 1;
					if (comma > value.Length)
						comma = value.Length;

					var itemStr = value.Substring(start, comma - start);
					itemStr = Unescape(itemStr);

					var update = true;
					// When updating without a custom reader, an item whose current string form
					// already equals the new text is left untouched, so existing instances are
					// kept.
					if (_updateObject && _settings.CustomReader == null && count < collection.Count)
					{
						var currentItemStr = serializer.ObjectToString(itemType, collection[count], this);
						if (currentItemStr == itemStr)
							update = false;
					}

					if (update)
					{
						var item = serializer.ObjectFromString(itemType, itemStr, this);
						AddCollectionItem(ownerObj, property, collection, count, item);
					}

					start = comma + 1;
					count++;
				}

				// Trims leftover items only without a custom reader; with one, the collection was
				// cleared at the start instead.
				if (_settings.CustomReader == null)
				{
					// adjust the collection to have the same number of elements
					if (collection.Count > count)
						collection.RemoveRange(count, collection.Count - count);
				}
			}

			private string RestoreNewLines(string value)
			{
				var firstNewLine = -1;
				for (var i = 0; i < value.Length; i++)
				{
					var c = value[i];
					if (c == '\n')
					{
						firstNewLine = i;
						break;
					}
				}

				if (firstNewLine == -1)
					return value;

				// Seeds the builder with everything before the first '\n', which needs no
				// conversion; capacity is value.Length - 1. Example: "a\nb" seeds "a", then
				// appends "\r", "\nb" to give "a\r\nb".
				var sb = new StringBuilder(value, 0, firstNewLine, value.Length - 1);

				var segmentStart = firstNewLine;
				for (var i = firstNewLine; i < value.Length; i++)
				{
					var c = value[i];
					if (c == '\n')
					{
						// A lone '\n' becomes "\r\n"; an existing "\r\n" is left as is. The '\n'
						// itself is kept by starting the next segment at i rather than i + 1.
						if (i == 0 || value[i - 1] != '\r')
						{
							if (segmentStart < i)
								sb.Append(value, segmentStart, i - segmentStart);

							sb.Append('\r');
							segmentStart = i;
						}
					}
				}

				if (segmentStart < value.Length)
					sb.Append(value, segmentStart, value.Length - segmentStart);

				return sb.ToString();
			}

			private string Unescape(string value)
			{
				var firstEscape = -1;
				for (var i = 0; i < value.Length; i++)
				{
					var c = value[i];
					if (c == '\\')
					{
						firstEscape = i;
						break;
					}
				}

				if (firstEscape == -1)
					return value;

				var sb = new StringBuilder(value, 0, firstEscape, value.Length - 1);

				var segmentStart = firstEscape;
				for (var i = firstEscape; i < value.Length; i++)
				{
					var c = value[i];
					if (c == '\\')
					{
						if (segmentStart < i)
							sb.Append(value, segmentStart, i - segmentStart);

						// The character after a backslash is copied literally because the next
						// segment starts on it, so "a\,b" becomes "a,b" and "\\" becomes "\". A
						// trailing backslash is dropped.
						i++;
						segmentStart = i;
					}
				}

				if (segmentStart < value.Length)
					sb.Append(value, segmentStart, value.Length - segmentStart);

				return sb.ToString();
			}

			private static DataProperty GetContentProperty(DataType type, SerializationMetadata serializationMetadata)
			{
				if (serializationMetadata != null && !string.IsNullOrEmpty(serializationMetadata.Content))
					return type.GetProperty(serializationMetadata.Content, true, true);

				throw new DataException(SR.DataTypeDoesntHaveAContentProperty(type.FullName));
			}

			#region Property Value Serialization

			/// <summary>
			/// Extracts the binding expression from the value
			/// </summary>
			/// <param name="value">The value string</param>
			/// <returns>The binding expression extracted from the value. If the value doesn't contain a binding expression, returns <c>null</c>.</returns>
			/// <remarks>This method will update the value by removing the binding expression from it.</remarks>
			private static string ExtractBindingExpression(ref string value)
			{
				// This is needed because a value like
				//		"AA {}{BB}"
				// will output the bind expression {BB}

				if (value.Length > 0 && value[value.Length - 1] == '}')
				{
					// check for closing bracket {
					var i = value.Length - 1;
					// Scans back to the last '{' that is not part of a doubled "{{". Example: "AA
					// {}{BB}" stops at the '{' before "BB", so the binding is "BB" and the value
					// becomes "AA {}".
					for (; i >= 0; i--)
					{
						if (value[i] == '{' && (i == 0 || value[i - 1] != '{'))
							break;
					}

					// Without an opening brace the value holds no binding and stays as it is.
					if (i < 0)
						return null;

					// Drops the opening brace at i and the closing brace at the end.
					var bindingString = value.Substring(i + 1, value.Length - i - 2);
					bindingString = XmlUtility.RemoveDoubleBraces(bindingString);

					value = value.Substring(0, i);
					// A value that was only a binding expression becomes null so that
					// ReadAttributes skips setting a literal value.
					if (value.Length == 0)
						value = null;

					// An empty expression such as "{}" yields no binding.
					return bindingString.Length == 0 ? null : bindingString;
				}

				return null;
			}

			#endregion //Property value serialization

			private static bool IsLocalId(string id)
			{
				// A local id needs a '$' and at least one more character. A bare "$" is treated as
				// a Guid and fails to parse.
				return !string.IsNullOrEmpty(id) && id[0] == '$' && id.Length > 1;
			}

			private void ReadPrefixByNamespaceTable()
			{
				if (_reader.MoveToContent() == XmlNodeType.Element)
				{
					while (_reader.MoveToNextAttribute())
					{
						// a prefix with xmlns is detected like xmlns:myPrefix="myNamespace"
						if (_reader.Prefix == "xmlns")
						{
							// Keys are namespace URIs and values are prefixes, as GetPrefix looks
							// up by namespace. A URI declared twice keeps the last prefix.
							_prefixByNamespace[_reader.Value] = _reader.LocalName;
						}
						else
						{
							// The default namespace is detected like xmlns="myNamespace"
							if (string.IsNullOrEmpty(_reader.Prefix) && _reader.LocalName == "xmlns")
								_prefixByNamespace[_reader.Value] = string.Empty;
						}
					}

					// Moves back onto the attributes before returning. ReadObject then calls
					// MoveToContent, which moves the reader back to the owning element.
					_reader.MoveToFirstAttribute();
				}
			}

			private static string GetMigrationTypeName(string namespaceUri, string localName, string typeArguments)
			{
				// Used as the migration key when the file has no model name; it is a plain
				// concatenation, for example namespace URI + "Chart" + type arguments.
				return namespaceUri + localName + typeArguments;
			}

			private void ReadVersion()
			{
				_modelVersion = null;
				// Reads only the prolog: it stops at the first element, at the end of input, or
				// once a version is found.
				while (_reader.Read() && _modelVersion == null)
				{
					if (_reader.NodeType == XmlNodeType.Element)
						break;

					if (_reader.NodeType == XmlNodeType.None)
						return;

					// Only the "Infragistics.Models" processing instruction is read; other prolog
					// nodes are skipped.
					if (_reader.NodeType != XmlNodeType.ProcessingInstruction)
						continue;

					if (_reader.Name == "Infragistics.Models")
					{
						_modelVersion = GetProcessingInstructionAttribute(_reader.Value, "version");
						_modelName = GetProcessingInstructionAttribute(_reader.Value, "name");
					}
				}
			}

			public void Dispose()
			{
				var tr = (IDisposable)_reader;
				if (tr != null)
					tr.Dispose();
			}

			private object Deserialize(DataProperty property, string value)
			{
				return Deserialize(property.Type, value);
			}

			private object Deserialize(DataType type, string value)
			{
				return type.Serializer.ObjectFromString(
					type,
					/* value */ value,
					/* context */ this);
			}

			private void SkipChildElements(int depth)
			{
				while (!_reader.EOF && _reader.Depth > depth)
					_reader.Read();
			}

			#region ReadTypeArguments method

			private DataType[] ReadTypeArguments(string s)
			{
				// The list is pooled and must be cleared before use; the result is copied to an
				// array before the list is released.
				var types = DataPool.Get<List<DataType>>();
				types.Clear();

				var i = 0;
				while (i < s.Length)
				{
					while (i < s.Length && char.IsWhiteSpace(s[i]))
						i++;

					var colon = s.IndexOf(':', i);

					var comma = s.IndexOf(',', i);
					if (comma == -1)
						comma = s.Length;

					var end = comma;
					// end is computed but not used, so trailing whitespace stays in the type name
					// passed on.
					while (end > 0 && char.IsWhiteSpace(s[end - 1]))
						end--;

					if (colon != -1 && colon < comma)
					{
						// there is a namespace
						var prefix = s.Substring(i, colon - i);
						var name = s.Substring(colon + 1, comma - colon - 1);

						types.Add(GetDataType(_reader.LookupNamespace(prefix), name, null));
					}
					else
					{
						var name = s.Substring(i, comma - i);
						types.Add(GetDataType(_reader.LookupNamespace(string.Empty), name, null));
					}

					i = comma + 1;
				}

				var result = types.ToArray();
				DataPool.Release(types);
				return result;
			}

			#endregion //ReadTypeArguments method

			private bool ReadBindings()
			{
				return _settings.BindingsSerializer != null && _settings.Format == DataXmlFormat.ModelsXml;
			}
		}
	} 
	#endregion

	#endregion //Inner classes
}
