// Stands in for the Models.Data clone writer (CloneWriter, CloneRuleMetadata) that no file of the
// first commit holds; written for real from CloneExtensions.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data.Clone
{
	/// <summary>Type metadata that tells the clone writer about a type; the default rules apply without it.</summary>
	public class CloneRuleMetadata : DataObject
	{
	}

	/// <summary>
	/// Makes a deep copy of a data object: owned children and collection items are cloned, references
	/// (properties that do not set the parent) point at the clone when the referenced object was
	/// cloned too, and at the original otherwise.
	/// </summary>
	public class CloneWriter
	{
		private readonly Dictionary<DataObject, DataObject> _clones = new Dictionary<DataObject, DataObject>();
		private readonly List<Action> _references = new List<Action>();

		public T Clone<T>(T source) where T : DataObject
		{
			_clones.Clear();
			_references.Clear();
			var result = (T)this.CloneObject(source);
			foreach (var setReference in _references)
				setReference();
			_references.Clear();
			return result;
		}

		/// <summary>By default calculated and not cloneable properties and the UUID are not copied.</summary>
		protected virtual bool IgnoreProperty(DataProperty property, CloneRuleMetadata rules)
		{
			return !property.IsCloneable || property.IsParent || property == DataId.UuidExtensionProperty;
		}

		private DataObject CloneObject(DataObject source)
		{
			var type = source.GetDataType();
			var target = (DataObject)type.CreateInstance();
			_clones[source] = target;

			var values = new DataPropertyValueCollector();
			source.Write(values);
			var rules = type.GetMetadata<CloneRuleMetadata>();
			foreach (var pair in values.Values)
			{
				DataProperty property = pair.Key;
				if (this.IgnoreProperty(property, rules))
					continue;
				// A byte array is copied, so the clone does not share the buffer.
				var buffer = pair.Value as byte[];
				this.CopyValue(target, property, buffer == null ? pair.Value : buffer.Clone());
			}

			var sourceItems = source as IDataCollection;
			if (sourceItems != null)
				this.CopyItems(sourceItems, (IDataCollection)target);

			return target;
		}

		private void CopyValue(DataObject target, DataProperty property, object value)
		{
			var sourceCollection = value as IDataCollection;
			if (sourceCollection != null && property.Type.IsCollection)
			{
				// Collection properties are read-only: the items go into the target's collection.
				this.CopyItems(sourceCollection, (IDataCollection)property.GetValue(target));
				return;
			}

			var obj = value as DataObject;
			if (obj == null || obj is DataType || obj is DataMember)
			{
				property.SetValue(target, value);
				return;
			}

			if (property.IsSetParent)
			{
				property.SetValue(target, this.CloneObject(obj));
				return;
			}

			_references.Add(() =>
			{
				DataObject clone;
				property.SetValue(target, _clones.TryGetValue(obj, out clone) ? clone : obj);
			});
		}

		private void CopyItems(IDataCollection source, IDataCollection target)
		{
			for (int i = 0; i < source.Count; i++)
			{
				var item = source[i] as DataObject;
				target.Add(item == null ? source[i] : this.CloneObject(item));
			}
		}
	}
}
