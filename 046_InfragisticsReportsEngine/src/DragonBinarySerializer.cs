/*
 * Converts engine data objects to and from a compact binary stream, and makes deep copies of them.
 * Write emits a one-byte kind marker followed by one of three things: a document reference id, a
 * counted collection, or a type name with a counted list of indexed property values. Read consumes
 * the same layout in the same order and rebuilds the object through type metadata. Property values
 * are gathered by handing a PropertySerializer (for writing) or a PropertyCloner (for copying) to
 * DataSerializer.Write, which calls back one typed method per property. Nested data objects
 * recurse through Write; on the read side they recurse through CallLoad, which invokes the generic
 * Read by reflection for the runtime property type.
 */
namespace Infragistics.Reports.Engine
{
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Reports.Instance;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides support to serialize and deserialize all 
    /// engine and instance classes.
    /// </summary>
    [EngineService(typeof(IDragonBinarySerializer))]
    class DragonBinarySerializer 
        : ServiceModelFacade<IDragonBinarySerializer>, 
        IDragonBinarySerializer 
    {
        // Types used for serialization
        internal const byte NullObjectFlag = 0x00;
        /// <summary>
        /// Every serialized object starts with one of these bytes, which Write writes and Read
        /// switches on: 0x00 null, 0x01 a uuid string naming an object already in the document,
        /// 0x02 an Int32 count plus collection items, 0x03 a type name plus counted properties.
        /// Changing a value makes streams written with the old value unreadable, because Read
        /// throws InvalidOperationException on an unknown kind byte.
        /// </summary>
        internal const byte ObjectReferenceFlag = 0x01;
        internal const byte DataCollectionFlag = 0x02;
        internal const byte DataObjectFlag = 0x03;

        // Methods
        internal static readonly MethodInfo LoadMethod =
            typeof(DragonBinarySerializer).GetMethod("Read", BindingFlags.Public | BindingFlags.Instance);

        // Nested Types
        private class PropertySerializer : IDataPropertyWriter
        {
            // Fields
            private readonly List<Action<DataObject, DataDocument, BinaryWriter>> actions = new List<Action<DataObject, DataDocument, BinaryWriter>>();
            /// <summary>
            /// Used to recurse into nested data object values, so their bytes are written inline at
            /// the position of the property that holds them.
            /// </summary>
            private readonly IDragonBinarySerializer dragonSerializer;
            /// <summary>
            /// Resolves metadata and serialization names for a property's owner type; needed only
            /// when the written object's own metadata does not list the property.
            /// </summary>
            private readonly ITypeMetadataManager metadataManager;
            /// <summary>
            /// Metadata of the object type being written; the indices it gives out are the ones
            /// Read resolves with metadata.GetProperty for the same type name.
            /// </summary>
            private readonly IDragonMetadata metadata;

            // Methods
            public PropertySerializer(IDragonBinarySerializer serializer, ITypeMetadataManager manager, IDragonMetadata mdata) 
            {
                this.dragonSerializer = serializer;
                this.metadataManager = manager;
                this.metadata = mdata;
            }

            /// <summary>
            /// Replays the recorded writes in the order DataSerializer.Write reported the
            /// properties. Write calls this only after writing PropertyCount, because the reader
            /// needs the count before the first property. That is why every Write* method below
            /// records an action instead of writing at once. The obj argument is the owner object,
            /// which the string fallback in WriteObject reads from.
            /// </summary>
            public void Applly(DataObject obj, DataDocument document, BinaryWriter writer)
            {
                foreach (Action<DataObject, DataDocument, BinaryWriter> apply in this.actions)
                {
                    apply(obj, document, writer);
                }
            }


            /// <summary>
            /// Records a bool property unless it is not persistent or equals its declared default.
            /// A skipped default is never written, so after Read the property keeps whatever value
            /// the new instance starts with. The test is object.Equals on the boxed default, so a
            /// default boxed as another type never matches and the value is written. Example:
            /// default true, value true: nothing is recorded and PropertyCount stays unchanged.
            /// </summary>
            public void WriteBool(DataProperty prop, bool value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        // Counted now, written later; the count must equal the number of recorded
                        // actions, or Read misreads every byte after the first missing or extra
                        // property.
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            // Each entry is the property index followed by the raw value with no
                            // type tag; Read decides how to decode the value from the declared
                            // type of the property at that index.
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
                    
            }

            /// <summary>
            /// Same pattern as WriteBool; the value takes a single byte.
            /// </summary>
            public void WriteByte(DataProperty prop, byte value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
                        
            }

            /// <summary>
            /// Byte arrays skip the default comparison and are always recorded when persistent. The
            /// layout is an Int32 length followed by the bytes, which DeserializeProperty reads
            /// back with ReadInt32 and ReadBytes.
            /// </summary>
            public void WriteByteArray(DataProperty prop, byte[] value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    PropertyCount++;
                    this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                    {
                        this.WritePropertyIndex(prop, writer);
                        writer.Write(value.Length);
                        writer.Write(value);
                    });
                }
                
            }

            /// <summary>
            /// Writes only the slice: first count, then count bytes starting at offset. The reader
            /// sees the same length-prefixed shape as the whole-array overload and gets a buffer of
            /// exactly count bytes.
            /// </summary>
            public void WriteByteArray(DataProperty prop, byte[] value, int offset, int count)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    PropertyCount++;
                    this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                    {
                        this.WritePropertyIndex(prop, writer);
                        writer.Write(count);
                        writer.Write(value,offset,count);
                    });
                }

            }

            /// <summary>
            /// BinaryWriter encodes the char through its text encoding, so it may take more than
            /// one byte; DeserializeProperty reads it back with ReadChar.
            /// </summary>
            public void WriteChar(DataProperty prop, char value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
                
            }

            /// <summary>
            /// The nested object is written through the serializer's Write, so it carries its own
            /// kind byte. A null value passes the default test when the default is null and is
            /// stored as the single null flag, and a value already in the document becomes a
            /// reference.
            /// </summary>
            public void WriteDataObject(DataProperty prop, DataObject value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            this.dragonSerializer.Write(writer, doc, value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// DateTime.Equals compares ticks only, so a value that equals the default in ticks but
            /// differs in Kind is still skipped.
            /// </summary>
            public void WriteDateTime(DataProperty prop, DateTime value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            // Written as invariant-culture round-trip text and parsed back with the
                            // same culture in DeserializeProperty, keeping precision and kind.
                            writer.Write(value.ToString("o", CultureInfo.InvariantCulture));
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Decimal is stored as invariant-culture text rather than in BinaryWriter's 16-byte
            /// form. DeserializeProperty parses it with the same culture, so 1234.50 round-trips as
            /// the string "1234.50" whatever the current culture's separators are.
            /// </summary>
            public void WriteDecimal(DataProperty prop, decimal value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value.ToString(CultureInfo.InvariantCulture));
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Doubles and floats use BinaryWriter's fixed 8-byte and 4-byte forms, which
            /// DeserializeProperty reads with ReadDouble and ReadSingle.
            /// </summary>
            public void WriteDouble(DataProperty prop, double value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// The int is first boxed as the property's enum type, so it can equal a default stored
            /// as that enum; a boxed int never equals a boxed enum. The stream holds the plain
            /// 4-byte int. Read takes those 4 bytes with ReadUInt32 and turns them back into the
            /// enum with Enum.ToObject. The flags argument is not used.
            /// </summary>
            public void WriteEnum(DataProperty prop, int value, bool flags)
            {
                DataContract.NotNull(prop, "prop");
                object objEnum = Enum.ToObject(prop.Type.InstanceType, value);
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(objEnum))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                        
                    }
                }
            }

            public void WriteFloat(DataProperty prop, float value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// The Guid is written as its default string form and parsed back with Guid.Parse;
            /// WriteObject forwards Guid-typed properties here as well.
            /// </summary>
            public void WriteGuid(DataProperty prop, Guid value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value.ToString());
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Written as a 4-byte Int32; DeserializeProperty reads int and uint properties alike
            /// with ReadInt32.
            /// </summary>
            public void WriteInt(DataProperty prop, int value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Written as 8 bytes; DeserializeProperty reads long and ulong properties with
            /// ReadInt64.
            /// </summary>
            public void WriteLong(DataProperty prop, long value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Catch-all for values passed as object. Null values are never recorded here, unlike
            /// WriteDataObject, which stores a null flag. Guid-typed properties and byte arrays are
            /// forwarded to their typed writers; those writers do their own counting, so the early
            /// returns skip the increment below. Every other value is dispatched on the property's
            /// declared type only when Applly runs.
            /// </summary>
            public void WriteObject(DataProperty prop, object value)
            {
                DataContract.NotNull(prop, "prop");
                if (value != null && prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        // the uuid extension property is never written.
                        if (prop != DataId.UuidExtensionProperty)
                        {
                            if (prop.Type == DataTypeCatalog.GetDataType(typeof(Guid)))
                            {
                                this.WriteGuid(prop, (Guid)value);
                                return;
                            }

                            byte[] bytes = value as byte[];
                            if (bytes != null)
                            {
                                this.WriteByteArray(prop, bytes);
                                return;
                            }

                            PropertyCount++;
                            
                            this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                            {
                                this.WritePropertyIndex(prop, writer);
                                // A DataObject value is checked before the declared type, so it is
                                // written as a nested object even when the property is declared as
                                // object.
                                var dataobj = value as DataObject;
                                if (dataobj != null)
                                {
                                    this.dragonSerializer.Write(writer, doc, dataobj);
                                    return;
                                }
                                // Each branch unboxes to exactly the declared primitive type; if
                                // the boxed value has a different runtime type, the cast throws
                                // InvalidCastException when Applly runs.
                                if (prop.Type is DataPrimitiveType<bool>)
                                {
                                    writer.Write((bool)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<char>)
                                {
                                    writer.Write((char)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<string>)
                                {
                                    writer.Write((string)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<sbyte>)
                                {
                                    writer.Write((sbyte)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<short>)
                                {
                                    writer.Write((short)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<int>)
                                {
                                    writer.Write((int)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<long>)
                                {
                                    writer.Write((long)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<byte>)
                                {
                                    writer.Write((byte)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<ushort>)
                                {
                                    writer.Write((ushort)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<uint>)
                                {
                                    writer.Write((uint)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<ulong>)
                                {
                                    writer.Write((ulong)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<float>)
                                {
                                    writer.Write((float)value);
                                    return;
                                }
                                if (prop.Type is DataPrimitiveType<double>)
                                {
                                    writer.Write((double)value);
                                    return;
                                }
                                // Properties declared as object are stored as value.ToString().
                                // Read excludes DataPrimitiveType<object> from SetValueFromString,
                                // so such a property gets the raw string back.
                                if (prop.Type is DataPrimitiveType<object>)
                                {
                                    writer.Write(value.ToString());
                                    return;
                                }
                                // Any other declared type is written as the property's string form
                                // of its value on the owner object. Read then gets a string for a
                                // non-string property and hands it to SetValueFromString.
                                writer.Write(prop.GetValueAsString(obj));
                                
                            });
                        }
                    }
                }
            }

            /// <summary>
            /// Written as 2 bytes; DeserializeProperty reads short and ushort properties with
            /// ReadInt16.
            /// </summary>
            public void WriteShort(DataProperty prop, short value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Written length-prefixed by BinaryWriter; DeserializeProperty reads it back with
            /// ReadString.
            /// </summary>
            public void WriteString(DataProperty prop, string value)
            {
                DataContract.NotNull(prop, "prop");
                if (prop.IsPersistent)
                {
                    if (prop.DefaultValue == null || !prop.DefaultValue.Equals(value))
                    {
                        PropertyCount++;
                        this.actions.Add(delegate(DataObject obj, DataDocument doc, BinaryWriter writer)
                        {
                            this.WritePropertyIndex(prop, writer);
                            writer.Write(value);
                        });
                    
                    }
                }
            }

            /// <summary>
            /// Writes the property's index in the metadata of the object being written. An index of
            /// -1 means that metadata does not list the property, so the owner type's serialization
            /// name and the property's index in the owner's metadata follow. Example: index 4
            /// writes a single Int32 4. An unlisted property writes -1, then a name string, then
            /// its owner index such as 2, and Read takes the same branch on any negative index.
            /// </summary>
            private void WritePropertyIndex(DataProperty prop, BinaryWriter writer)
            {
                int index = this.metadata.GetPropertyIndex(prop);
                writer.Write(index);
                if (index == -1)
                {
                    var metadata = this.metadataManager.GetMetadata(prop.OwnerDataType);
                    writer.Write(this.metadataManager.GetSerializationName(metadata.DataType));
                    writer.Write(metadata.GetPropertyIndex(prop));
                }
            }

            // Properties
            public int PropertyCount { get; private set; }
        }

        /// <summary>
        /// Deep-copies an object by receiving each property value from DataSerializer.Write and
        /// setting it on Target. Plain values are set as given. Data objects are cloned through the
        /// serializer's Clone with the same document, so objects already registered in that
        /// document stay shared rather than copied.
        /// </summary>
        private class PropertyCloner : IDataPropertyWriter
        {
            // Methods
            internal PropertyCloner(IDragonBinarySerializer serializer, DataDocument document, DataObject target)
            {
                this.Serializer = serializer;
                this.Document = document;
                this.Target = target;
            }

            public void WriteBool(DataProperty prop, bool value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteByte(DataProperty prop, byte value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteByteArray(DataProperty prop, byte[] buffer)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, buffer);
            }

            public void WriteByteArray(DataProperty prop, byte[] buffer, int offset, int count)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, buffer);
            }

           public void WriteChar(DataProperty prop, char value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            /// <summary>
            /// Parent properties are skipped; otherwise the parent would itself be cloned and
            /// assigned to the copy. When both the incoming value and Target's current value are
            /// collections, items are appended to Target's existing collection instead of replacing
            /// it. DataObject items are cloned; other items are added as they are.
            /// </summary>
            public void WriteDataObject(DataProperty prop, DataObject obj)
            {
                DataContract.NotNull(prop, "prop");
                if (prop != ReportItem.ParentProperty && prop != ModelItem.ParentProperty)
                {
                    var sourceCollection = obj as IDataCollection;
                    var collection = prop.GetValue(this.Target) as IDataCollection;
                    if (sourceCollection != null && collection != null)
                    {
                        foreach(var item in sourceCollection)
                        {
                            var dataObj = item as DataObject;
                            collection.Add(dataObj != null ? this.Serializer.Clone(this.Document, dataObj) : item);
                        }
                        
                    }
                    else
                    {
                        // Clone returns null for a null source, so a null value clears the
                        // property on Target.
                        prop.SetValue(this.Target, this.Serializer.Clone(this.Document, obj));
                    }
                }
            }

            public void WriteDateTime(DataProperty prop, DateTime value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteDecimal(DataProperty prop, decimal value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteDouble(DataProperty prop, double value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteEnum(DataProperty prop, int value, bool flags)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteFloat(DataProperty prop, float value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteGuid(DataProperty prop, Guid value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteInt(DataProperty prop, int value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteLong(DataProperty prop, long value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            /// <summary>
            /// Uses the same collection handling as WriteDataObject, but without skipping parent
            /// properties, and each collection item is cast to DataObject before cloning. Values
            /// that are not data objects, including null, are set on Target unchanged.
            /// </summary>
            public void WriteObject(DataProperty prop, object obj)
            {
                DataContract.NotNull(prop, "prop");
                DataObject dataObject = obj as DataObject;
                if (dataObject != null)
                {
                    var sourceCollection = obj as IDataCollection;
                    var collection = prop.GetValue(this.Target) as IDataCollection;
                    if (sourceCollection != null && collection != null)
                    {
                        foreach(var item in sourceCollection)
                        {
                            collection.Add(this.Serializer.Clone(this.Document, (DataObject)item));
                        }
                        
                    }
                    else
                    {
                        prop.SetValue(this.Target, this.Serializer.Clone(this.Document, dataObject));
                    }
                }
                else
                {
                    prop.SetValue(this.Target, obj);
                }
            }

            public void WriteShort(DataProperty prop, short value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            public void WriteString(DataProperty prop, string value)
            {
                DataContract.NotNull(prop, "prop");
                prop.SetValue(this.Target, value);
            }

            private IDragonBinarySerializer Serializer { get; set; }
            private DataDocument Document { get; set; }
            private DataObject Target { get; set; }
        }


        /// <summary>
        /// Each Write*Collection helper writes the items back to back with no per-item tag;
        /// WriteCollection has already written the count. Cast&lt;T&gt; unboxes, so every item must
        /// have exactly the item type.
        /// </summary>
        static void WriteULongCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<ulong>())
            {
                writer.Write(value);
            }
        }
        static void WriteUIntCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<uint>())
            {
                writer.Write(value);
            }
        }
        static void WriteUShortCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<ushort>())
            {
                writer.Write(value);
            }
        }
        static void WriteByteCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<byte>())
            {
                writer.Write(value);
            }
        }
        static void WriteLongCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<long>())
            {
                writer.Write(value);
            }
        }
        static void WriteIntCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<int>())
            {
                writer.Write(value);
            }
        }
        static void WriteShortCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<short>())
            {
                writer.Write(value);
            }
        }
        static void WriteSByteCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<sbyte>())
            {
                writer.Write(value);
            }
        }
        static void WriteBoolCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<bool>())
            {
                writer.Write(value);
            }
        }
        static void WriteStringCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<string>())
            {
                writer.Write(value);
            }
        }
        static void WriteCharCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<char>())
            {
                writer.Write(value);
            }
        }
        static void WriteFloatCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<float>())
            {
                writer.Write(value);
            }
        }
        static void WriteDoubleCollection(BinaryWriter writer, IEnumerable collection)
        {
            foreach (var value in collection.Cast<double>())
            {
                writer.Write(value);
            }
        }

        /// <summary>
        /// The Read*Collection helpers mirror the writers: they read itemCount values of the fixed
        /// type and add each one boxed through the non-generic IList.
        /// </summary>
        static void ReadULongCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadUInt64());
            }
        }

        static void ReadUIntCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadUInt32());
            }
        }

        static void ReadByteCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadByte());
            }
        }

        static void ReadUShortCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadUInt16());
            }
        }

        static void ReadLongCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadInt64());
            }
        }
        static void ReadIntCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadInt32());
            }
        }
        static void ReadShortCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadInt16());
            }
        }
        static void ReadSByteCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadSByte());
            }
        }
        static void ReadBoolCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadBoolean());
            }
        }
        static void ReadStringCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadString());
            }
        }
        static void ReadCharCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadChar());
            }
        }
        static void ReadFloatCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadSingle());
            }
        }
        static void ReadDoubleCollection(BinaryReader reader, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {
                collection.Add(reader.ReadDouble());
            }
        }
        /// <summary>
        /// The layout is an Int32 count followed by the items. The item type itself is not written,
        /// so Read must receive it as itemType. Supported item types are DataObject subclasses and
        /// the thirteen primitives listed; anything else, including decimal, DateTime and Guid,
        /// throws NotImplementedException after the count has already been written. Example: three
        /// ints write 3, then three 4-byte values, 16 bytes after the flag.
        /// </summary>
        private void WriteCollection(BinaryWriter writer, DataDocument doc, IDataCollection collection)
        {
            writer.Write(collection.Count);
            var collectionType = collection.ItemType.InstanceType;
            // IsSubclassOf is strict, so an item type of exactly DataObject falls through to the
            // exception.
            if (collectionType.IsSubclassOf(typeof(DataObject)))
            {
                WriteDataObjectCollection(writer, doc, collection);
            }
            else if (collectionType == typeof(double))
            {
                WriteDoubleCollection(writer, collection);
            }
            else if (collectionType == typeof(float))
            {
                WriteFloatCollection(writer, collection);
            }
            else if (collectionType == typeof(char))
            {
                WriteCharCollection(writer, collection);
            }
            else if (collectionType == typeof(string))
            {
                WriteStringCollection(writer, collection);
            }
            else if (collectionType == typeof(bool))
            {
                WriteBoolCollection(writer, collection);
            }
            else if (collectionType == typeof(sbyte))
            {
                WriteSByteCollection(writer, collection);
            }
            else if (collectionType == typeof(short))
            {
                WriteShortCollection(writer, collection);
            }
            else if (collectionType == typeof(int))
            {
                WriteIntCollection(writer, collection);
            }
            else if (collectionType == typeof(long))
            {
                WriteLongCollection(writer, collection);
            }
            else if (collectionType == typeof(byte))
            {
                WriteByteCollection(writer, collection);
            }
            else if (collectionType == typeof(ushort))
            {
                WriteUShortCollection(writer, collection);
            }
            else if (collectionType == typeof(uint))
            {
                WriteUIntCollection(writer, collection);
            }
            else if (collectionType == typeof(ulong))
            {
                WriteULongCollection(writer, collection);
            }
            else
            {
                throw new NotImplementedException();
            }

        }

        /// <summary>
        /// Each item goes through Write, so every element carries its own kind byte and may be
        /// null, a document reference or a full object.
        /// </summary>
        private void WriteDataObjectCollection(BinaryWriter writer, DataDocument doc, IEnumerable collection)
        {
            foreach (var item in collection.Cast<DataObject>())
            {
                this.Write(writer, doc, item);
            }
        }
        
        /// <summary>
        /// Creates an empty DataCollection of itemType by reflection and fills it with itemCount
        /// items, using the same type cases as WriteCollection. itemType must match the type used
        /// when writing, because the stream holds no type information for collection items.
        /// </summary>
        private IDataCollection ReadCollection(BinaryReader reader, DataDocument doc, Type itemType, int itemCount)
        {
            var instance = (IDataCollection)Activator.CreateInstance(typeof(DataCollection<>).MakeGenericType(itemType));
            if (itemType.IsSubclassOf(typeof(DataObject)))
            {
                this.ReadDataObjectCollection(reader, doc, itemType, itemCount, instance);
            }
            else if (itemType == typeof(double))
            {
                ReadDoubleCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(float))
            {
                ReadFloatCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(char))
            {
                ReadCharCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(string))
            {
                ReadStringCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(bool))
            {
                ReadBoolCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(sbyte))
            {
                ReadSByteCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(short))
            {
                ReadShortCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(int))
            {
                ReadIntCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(long))
            {
                ReadLongCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(byte))
            {
                ReadByteCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(ushort))
            {
                ReadUShortCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(uint))
            {
                ReadUIntCollection(reader, itemCount, instance);
            }
            else if (itemType == typeof(ulong))
            {
                ReadULongCollection(reader, itemCount, instance);
            }
            else
            {
                throw new NotImplementedException();
            }
            return instance;
        }

        /// <summary>
        /// Builds a new DataCollection with the source's item type and copies the items in order;
        /// DataObject items are cloned with the same document, and others are added as they are.
        /// </summary>
        private IDataCollection CloneCollection(DataDocument doc, IDataCollection source)
        {
            var cloned = (IDataCollection)Activator.CreateInstance(typeof(DataCollection<>).MakeGenericType(source.ItemType.InstanceType));
            foreach (var item in source)
            {
                var dataObject = item as DataObject;
                cloned.Add(dataObject != null ? Clone(doc, dataObject) : item); 
            }
            return cloned;
        }

        /// <summary>
        /// Each item is read through CallLoad as Read of itemType, which consumes that item's own
        /// kind byte.
        /// </summary>
        private void ReadDataObjectCollection(BinaryReader reader, DataDocument doc, Type itemType, int itemCount, IList collection)
        {
            for (int i = 0; i < itemCount; i++)
            {                
                collection.Add(this.CallLoad(reader, doc, itemType));
            }
        }

        /// <summary>
        /// Decodes one property value from its declared type, matching the bytes the
        /// PropertySerializer wrote for that type. Data objects recurse into Read through CallLoad
        /// and may come back null.
        /// </summary>
        private object DeserializeProperty(BinaryReader reader, DataDocument doc, Type pptType)
        {
            if (pptType.IsSubclassOf(typeof(DataObject)))
            {
                return this.CallLoad(reader, doc, pptType);
            }
            // Enums were written as a 4-byte int. Reading the same bytes as uint returns a boxed
            // uint, which Read converts with Enum.ToObject.
            if (pptType.IsEnum)
            {
                return reader.ReadUInt32();
            }
            if (pptType == typeof(bool))
            {
                return reader.ReadBoolean();
            }
            if (pptType == typeof(byte[]))
            {
                int count = reader.ReadInt32();
                return reader.ReadBytes(count);
            }
            if (pptType == typeof(char))
            {
                return reader.ReadChar();
            }
            if (pptType == typeof(string))
            {
                return reader.ReadString();
            }
            // Signed and unsigned types of the same width, other than bytes, share one reader call.
            // The value comes back with the signed type and is stored as such.
            if (pptType == typeof(sbyte))
            {
                return reader.ReadSByte();
            }
            if (pptType == typeof(byte))
            {
                return reader.ReadByte();
            }
            if ((pptType == typeof(short)) || (pptType == typeof(ushort)))
            {
                return reader.ReadInt16();
            }
            if ((pptType == typeof(int)) || (pptType == typeof(uint)))
            {
                return reader.ReadInt32();
            }
            if ((pptType == typeof(long)) || (pptType == typeof(ulong)))
            {
                return reader.ReadInt64();
            }
            if (pptType == typeof(float))
            {
                return reader.ReadSingle();
            }
            if (pptType == typeof(double))
            {
                return reader.ReadDouble();
            }
            if (pptType == typeof(decimal))
            {
                return decimal.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
            }
            if (pptType == typeof(DateTime))
            {
                return DateTime.Parse(reader.ReadString(),CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (pptType == typeof(Guid))
            {
                return Guid.Parse(reader.ReadString());
            }
            // Any type not matched above, such as values written by the GetValueAsString fallback,
            // is read as a length-prefixed string.
            return reader.ReadString();
        }
        /// <summary>
        /// Reads a nested data object by invoking the generic Read through reflection, because its
        /// type is known only at runtime. When the type is a closed DataCollection&lt;&gt;, its
        /// generic argument is passed as itemType so that a collection flag can be decoded;
        /// otherwise itemType is null. Exceptions thrown inside Read arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        private object CallLoad(BinaryReader reader, DataDocument doc, Type pptType)
        {
            if (pptType.IsSubclassOf(typeof(DataObject)))
            {
                var method = LoadMethod.MakeGenericMethod(pptType);
                return method.Invoke(this, new object[] { reader, doc, 
                    pptType.IsGenericType && pptType.GetGenericTypeDefinition() == typeof(DataCollection<>) 
                    ? pptType.GetGenericArguments().First() : null });
            }
            return reader.ReadDouble();
        }
        #region IDragonBinarySerializer

        /// <summary>
        /// MEF supplies the service model manager through this constructor, and it is handed to the
        /// facade base.
        /// </summary>
        [ImportingConstructor]
        internal DragonBinarySerializer(IServiceModelManager pServiceModel)
            : base(pServiceModel)
        {
            
        }

        /// <summary>
        /// Writes a binary description of the specified data object to 
        /// the specified stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        /// <param name="doc">The document used to resolve object references.</param>
        /// <param name="obj">The data object to write to the specified stream.</param>
        public void Save(Stream stream, DataDocument doc, DataObject obj)
        {
            // Stream-level entry point; all encoding is done by Write through the wrapping writer.
            using (var writer = new CustomWriter(stream))
            {
                this.Write(writer, doc, obj);
            } 
        }

        /// <summary>
        /// Deserializes a binary description of a 
        /// data object when read from the specified stream.
        /// </summary>
        /// <typeparam name="T">The DataObject type to be loaded.</typeparam>
        /// <param name="stream">The stream to load the serialized data object from.</param>
        /// <param name="doc">The document used to resolve object references.</param>        
        /// <returns>The loaded data object.</returns>
        public T Load<T>(Stream stream, DataDocument doc) where T : DataObject
        {
            using (var reader = new CustomReader(stream))
            {
                // The top-level read gets no collection item type, so only the null, reference and
                // full-object layouts carry their own type information here.
                return this.Read<T>(reader, doc, null);
            }  
        }

        /// <summary>
        /// Clones the data object.
        /// </summary>
        /// <typeparam name="T">The DataObject type to be cloned.</typeparam>
        /// <param name="doc">The document used to resolve object references.</param>
        /// <param name="obj">The data object to clone</param>
        /// <returns>The cloned data object.</returns>
        public T Clone<T>(DataDocument doc, T obj) where T : DataObject
        {
            if (obj == null)
            {
                return default(T);
            }
            // An object whose uuid is already in the document is returned as is, not copied, just
            // as Write stores such objects only as references.
            var uuid = DataId.GenerateUuid(obj);
            if (doc != null && doc.Contains(uuid))
            {
                return obj;
            }

            var dataType = obj.GetDataType();
            var objCollection = obj as IDataCollection;
            if (objCollection != null)
            {
                // Collections are rebuilt item by item through CloneCollection rather than through
                // PropertyCloner.
                return (T)this.CloneCollection(doc, objCollection);
            }
            else
            {
                
                // A fresh instance of the source's data type is filled by letting
                // DataSerializer.Write report every property of the source to the cloner.
                T destination = (T)dataType.CreateInstance();
                var cloner = new PropertyCloner(this,doc, destination);
                DataSerializer.Write(cloner, obj);           
                return destination;
            }        
        }


        /// <summary>
        /// Serializes the specified data object in binary form to the specified writer.
        /// </summary>
        /// <param name="writer">The writer to be used to write the binary description of the specified data object.</param>
        /// <param name="doc">The document used to resolve object references.</param>
        /// <param name="obj">The data object to be written to the specified writer.</param>
        public void Write(BinaryWriter writer, DataDocument doc, DataObject obj)
        {
            DataContract.NotNull(writer, "writer");
            if (obj == null)
            {
                writer.Write(NullObjectFlag);
            }
            else 
            {
                // An object already in the document is written only as its uuid string, so Read
                // resolves it with GetByUuid instead of creating a duplicate; with a null
                // document, every object is written in full.
                var uuid = DataId.GenerateUuid(obj);
                if (doc != null && doc.Contains(uuid))
                {
                    writer.Write(ObjectReferenceFlag);
                    writer.Write(uuid.ToString());
                }
                else
                {
                    var dataObjectCollection = obj as IDataCollection;

                    //  write the number of items in the collection
                    if (dataObjectCollection != null)
                    {
                        writer.Write(DataCollectionFlag);
                        this.WriteCollection(writer, doc, dataObjectCollection);
                    }
                    else
                    {
                        // The order is fixed: flag, type name, property count, then properties.
                        // DataSerializer.Write must run before the count is written, because the
                        // count is known only after every property has been visited; Applly then
                        // writes the recorded values. Example: two non-default properties at index
                        // 3 (int 7) and index 5 (string "ab") write 0x03, the name, Int32 2, Int32
                        // 3, Int32 7, Int32 5, then the length-prefixed "ab".
                        var dataType = obj.GetDataType();
                        writer.Write(DataObjectFlag);
                        writer.Write(this.TypeMedataManager.GetSerializationName(dataType));
                        var psaver = new PropertySerializer(this.DragonSerializer, this.TypeMedataManager, this.TypeMedataManager.GetMetadata(dataType));
                        DataSerializer.Write(psaver, obj);
                        writer.Write(psaver.PropertyCount);
                        psaver.Applly(obj,doc, writer);
                    }
                }                
            }
        }

        /// <summary>
        /// Deserializes a binary description of a data object 
        /// when read from the specified reader.
        /// </summary>
        /// <typeparam name="T">The DataObject type to be loaded.</typeparam>
        /// <param name="reader">The reader to load the serialized data object from.</param>
        /// <param name="doc">The document used to resolve object references.</param>
        /// <param name="itemType">The item type of a serialized collection.</param>
        /// <returns>The loaded data object.</returns>
        public T Read<T>(BinaryReader reader, DataDocument doc, Type itemType) where T : DataObject
        {
            // The kind byte decides which layout follows, mirroring Write. A reference flag is
            // honoured only when a document is supplied. With a null document it falls through to
            // the last branch and throws InvalidOperationException, as any unknown kind byte does.
            DataContract.NotNull(reader, "reader");
            byte kind = reader.ReadByte();
            if (kind == NullObjectFlag)
            {
                return default(T);
            }
            else if (kind == ObjectReferenceFlag && doc != null)
            {
                // The uuid string is looked up in the document, and the cast expects the
                // referenced object to be of type T.
                return (T)(object)doc.GetByUuid(new Guid(reader.ReadString()));
            }
            else if (kind == DataCollectionFlag)
            {
                // The item count directly follows the kind byte because WriteCollection writes it
                // first; the item type has to come from the caller.
                return (T)(DataObject)this.ReadCollection(reader, doc, itemType, reader.ReadInt32());
            }
            else if (kind == DataObjectFlag)
            {
                // The type name written by Write selects the metadata, which also creates the
                // instance; properties missing from the stream, such as skipped defaults, keep the
                // values the new instance starts with.
                var metadata = this.TypeMedataManager.GetMetadata(reader.ReadString());
                var pptCount =  reader.ReadInt32();
                var dataObj = metadata.CreateInstance<T>();
                for(int i = 0; i < (int)pptCount; i++)
                {
                    var indx = reader.ReadInt32();
                    // A non-negative index names a property in this type's metadata. A negative
                    // index is followed by the owner type's name and the property's owner index,
                    // as WritePropertyIndex wrote them.
                    var ppt = indx >= 0 ? metadata.GetProperty(indx) :
                        this.TypeMedataManager.GetMetadata(reader.ReadString()).GetProperty(reader.ReadInt32());
                    var pptType = ppt.Type.InstanceType;
                    var value = this.DeserializeProperty(reader, doc,pptType);

                    // A null value, such as a nested object stored as the null flag, leaves the
                    // property as created.
                    if (value != null)
                    {
                        var strvalue = value as string;
                        // Collection properties are not replaced: the read items are moved into
                        // the collection the new instance already holds, so CreateInstance must
                        // leave that collection non-null.
                        if (ppt.Type.IsCollection)
                        {
                            var incomingCollection = (IDataCollection)value;
                            var objCollection = (IDataCollection)ppt.GetValue(dataObj);
                            incomingCollection.MoveTo(objCollection, true);

                        }
                        else if (ppt.Type.IsEnumType)
                        {
                            // Converts the boxed uint from DeserializeProperty back to the
                            // property's enum type.
                            ppt.SetValue(dataObj, Enum.ToObject(ppt.Type.InstanceType, value));
                        }
                        else if (strvalue != null 
                            && pptType != typeof(string) 
                            && !(ppt.Type is DataPrimitiveType<object>))
                        {
                            // A string read for a property that is neither string nor object typed
                            // comes from a text fallback writer and is parsed by the property
                            // itself; object-typed properties keep the raw string.
                            ppt.SetValueFromString(dataObj, strvalue);
                        }
                        else
                        {
                            ppt.SetValue(dataObj, value);
                        }
                    }
                }
                return dataObj;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
        #endregion
    }
}
