// Written for the rich-text document model's missing object base: RichTextObjectBase with its storage-property
// metadata (StorageProps.Info, StoragePropsInfo, IMap), property resolvers and property-change listeners. Property
// changes are announced by name to listeners with their extra info (such as an undo record), and a recorded change
// is replayed by setting that property by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// Told of property changes of rich-text objects.
	/// </summary>
	internal interface IPropertyChangeListener
	{
		void OnPropertyValueChanged(object sender, string property, object extraInfo);
	}

	/// <summary>
	/// Enumerating the map yields its keys, not key-value pairs.
	/// </summary>
	internal interface IMap<TKey, TValue> : IEnumerable<TKey>
	{
		/// <summary>
		/// A missing key reads as the default value.
		/// </summary>
		TValue this[TKey key] { get; set; }
	}

	internal class Map<TKey, TValue> : IMap<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				_items.TryGetValue(key, out value);
				return value;
			}
			set
			{
				_items[key] = value;
			}
		}

		public IEnumerator<TKey> GetEnumerator()
		{
			return _items.Keys.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// Metadata of one storage property and the map that holds a type's properties by id.
	/// </summary>
	internal class StoragePropsInfo
	{
		internal abstract class PropInfo
		{
			protected PropInfo(int id, string name)
			{
				this.Id = id;
				this.Name = name;
			}

			internal int Id { get; private set; }

			internal string Name { get; private set; }

			internal abstract object GetValue(RichTextObjectBase owner);

			/// <summary>
			/// Sets the value; returns false when the owner did not take it.
			/// </summary>
			internal abstract bool SetValue(RichTextObjectBase owner, object value);
		}

		internal class PropInfo<TValue, TOwner> : PropInfo where TOwner : RichTextObjectBase
		{
			private readonly Func<TOwner, TValue> _getter;
			private readonly Func<TOwner, TValue, bool> _setter;

			internal PropInfo(int id, string name, Func<TOwner, TValue> getter, Func<TOwner, TValue, bool> setter)
				: base(id, name)
			{
				_getter = getter;
				_setter = setter;
			}

			internal override object GetValue(RichTextObjectBase owner)
			{
				return _getter((TOwner)owner);
			}

			internal override bool SetValue(RichTextObjectBase owner, object value)
			{
				return _setter((TOwner)owner, value == null ? default(TValue) : (TValue)value);
			}
		}

		internal static void FillMap(PropInfo[] props, IMap<int, PropInfo> map)
		{
			foreach (PropInfo prop in props)
				map[prop.Id] = prop;
		}
	}

	/// <summary>
	/// Reads the property values of one object.
	/// </summary>
	internal abstract class PropertyResolverBase
	{
		internal abstract object GetValue(int propId);
	}

	internal class PropertyResolver<T> : PropertyResolverBase where T : RichTextObjectBase
	{
		private readonly T _target;

		internal PropertyResolver(T target)
		{
			_target = target;
		}

		internal override object GetValue(int propId)
		{
			StoragePropsInfo.PropInfo prop = _target.PropsInfo.GetPropInfo(propId);
			return prop == null ? null : prop.GetValue(_target);
		}
	}

	/// <summary>
	/// Base of the objects of a rich-text document: storage-property metadata, sealing and change notification.
	/// </summary>
	public abstract class RichTextObjectBase
	{
		private bool _isSealed;
		private List<IPropertyChangeListener> _listeners;

		internal abstract StorageProps.Info PropsInfo { get; }

		/// <summary>
		/// Gets whether the object is read-only.
		/// </summary>
		public bool IsSealed
		{
			get { return _isSealed; }
		}

		/// <summary>
		/// Makes the object read-only.
		/// </summary>
		internal virtual void Seal()
		{
			_isSealed = true;
		}

		internal void VerifyIsMutable()
		{
			if (_isSealed)
				throw new InvalidOperationException("The object is sealed and cannot be modified.");
		}

		/// <summary>
		/// Copies the storage property values of source, which is of the same type.
		/// </summary>
		internal virtual void CopyFrom(RichTextObjectBase source)
		{
			foreach (StoragePropsInfo.PropInfo prop in this.PropsInfo.Props)
				prop.SetValue(this, prop.GetValue(source));
		}

		internal void AddListener(IPropertyChangeListener listener)
		{
			if (_listeners == null)
				_listeners = new List<IPropertyChangeListener>();

			_listeners.Add(listener);
		}

		internal void RemoveListener(IPropertyChangeListener listener)
		{
			if (_listeners != null)
				_listeners.Remove(listener);
		}

		/// <summary>
		/// Announces a change of the storage property propId; extraInfo describes it (for instance an undo record).
		/// </summary>
		internal void OnPropertyChanged(int propId, object extraInfo)
		{
			StoragePropsInfo.PropInfo prop = this.PropsInfo.GetPropInfo(propId);
			string property = prop == null ? null : prop.Name;

			this.OnPropertyChangedOverride(property, extraInfo);

			if (_listeners != null)
			{
				foreach (IPropertyChangeListener listener in _listeners.ToArray())
					listener.OnPropertyValueChanged(this, property, extraInfo);
			}
		}

		internal virtual void OnPropertyChangedOverride(string property, object extraInfo)
		{
		}

		/// <summary>
		/// Sets a storage property by name, as when a recorded change is replayed.
		/// </summary>
		internal bool SetPropertyValue(string property, object value)
		{
			StoragePropsInfo.PropInfo prop = this.PropsInfo.GetPropInfo(property);
			if (prop == null)
				return false;

			return prop.SetValue(this, value);
		}

		internal PropertyResolverBase CreateResolver()
		{
			return this.PropsInfo.CreateResolver(this);
		}

		/// <summary>
		/// True when x and y are of the same type and their storage properties are equal.
		/// </summary>
		internal static bool AreEquivalent(RichTextObjectBase x, RichTextObjectBase y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x == null || y == null || x.GetType() != y.GetType())
				return false;

			return x.PropsInfo.AreObjectsEqualOverride(x, y);
		}

		internal int GetEquivalentHashCode()
		{
			return this.PropsInfo.GetObjectHashCodeOverride(this);
		}

		internal static class StorageProps
		{
			/// <summary>
			/// The storage properties of one type of rich-text object, built on first use.
			/// </summary>
			internal abstract class Info
			{
				private IMap<int, StoragePropsInfo.PropInfo> _map;

				internal abstract RichTextObjectBase CreateNew();

				internal abstract PropertyResolverBase CreateResolver(object target);

				protected virtual void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
				{
				}

				private IMap<int, StoragePropsInfo.PropInfo> PropMap
				{
					get
					{
						if (_map == null)
						{
							Map<int, StoragePropsInfo.PropInfo> map = new Map<int, StoragePropsInfo.PropInfo>();
							this.Initialize(map);
							_map = map;
						}

						return _map;
					}
				}

				internal IEnumerable<StoragePropsInfo.PropInfo> Props
				{
					get
					{
						IMap<int, StoragePropsInfo.PropInfo> map = this.PropMap;
						foreach (int id in map)
							yield return map[id];
					}
				}

				internal StoragePropsInfo.PropInfo GetPropInfo(int id)
				{
					return this.PropMap[id];
				}

				internal StoragePropsInfo.PropInfo GetPropInfo(string name)
				{
					foreach (StoragePropsInfo.PropInfo prop in this.Props)
					{
						if (prop.Name == name)
							return prop;
					}

					return null;
				}

				protected static StoragePropsInfo.PropInfo CreateProp<TValue, TOwner>(int id, string name, Func<TOwner, TValue> getter, Func<TOwner, TValue, bool> setter)
					where TOwner : RichTextObjectBase
				{
					return new StoragePropsInfo.PropInfo<TValue, TOwner>(id, name, getter, setter);
				}

				internal virtual bool AreObjectsEqualOverride(RichTextObjectBase x, RichTextObjectBase y)
				{
					foreach (StoragePropsInfo.PropInfo prop in this.Props)
					{
						if (!object.Equals(prop.GetValue(x), prop.GetValue(y)))
							return false;
					}

					return true;
				}

				internal virtual int GetObjectHashCodeOverride(RichTextObjectBase o)
				{
					int hash = o.GetType().GetHashCode();
					foreach (StoragePropsInfo.PropInfo prop in this.Props)
					{
						object value = prop.GetValue(o);
						hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
					}

					return hash;
				}
			}
		}
	}
}
