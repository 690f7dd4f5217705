// Stands in for small Models.Data types that no file of the first commit holds (proxy interfaces,
// WeakHashtable, DataPropertyValue, DataPropertyExpression, loaders, attach/detach event args,
// DataException); written for real from their callers.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data
{
	#region Proxies

	/// <summary>A data object that wraps a plain CLR object.</summary>
	public interface IDataProxy
	{
		object TargetObject { get; }
		bool IsModified { get; }
		void MarkModified();
		bool RegisterParentProxy(IDataProxy parent, DataProperty parentProperty);
		void UnregisterParentProxy(IDataProxy parent, DataProperty parentProperty);
		void RegisterGetProxyFromProperty(IDataProxy value, DataProperty property);
		void MarkProxyPropertyModified(DataProperty property);
		event EventHandler<DataProxyPropertyGetEventArgs> ProxyPropertyFirstGet;
	}

	public interface IDataProxy<T> : IDataProxy
	{
		T Target { get; }
	}

	internal interface IDataProxyExtensionProperty
	{
		void Initialize(DataType ownerDataType, string name, System.Windows.DependencyProperty property, System.Reflection.MethodInfo getMethod, System.Reflection.MethodInfo setMethod, DataType type);
		object GetProxyValue(IDataProxy proxy);
		void SetProxyValue(IDataProxy proxy, object value);
	}

	internal interface IDataProxyMemberProperty
	{
		void Initialize(DataType ownerDataType, System.Reflection.PropertyInfo property, DataType type);
	}

	internal interface IDataProxyReferenceProperty<TTargetType>
	{
		object GetProxyValue(IDataProxy<TTargetType> obj);
		void SetProxyValue(IDataProxy<TTargetType> obj, object value);
	}

	internal interface IDataObjectProxyTargetModifier<TTargetType, TValue>
	{
		void ModifyProxyTarget(ref TTargetType proxyTarget, TValue value);
	}

	#endregion // Proxies

	/// <summary>A property/value pair stored in the open-addressing tables of DataPropertyDictionary.</summary>
	internal struct DataPropertyValue<T>
	{
		public DataProperty Property;
		public T Value;

		public DataPropertyValue(DataProperty property, T value)
		{
			this.Property = property;
			this.Value = value;
		}

		public void Set(DataProperty property, T value)
		{
			this.Property = property;
			this.Value = value;
		}
	}

	/// <summary>
	/// A calculated property value: evaluated on demand, cached, and re-evaluated (with a change
	/// notification) when a dependency registered during the evaluation changes.
	/// </summary>
	public class DataPropertyExpression<TObject, TValue> : IEvaluationSource
		where TObject : DataObject
	{
		private readonly TObject _obj;
		private readonly DataProperty _property;
		private readonly Func<TObject, DataEvaluation, TValue> _expression;
		private IEvaluationDependency[] _dependencies;
		private bool _isValid;
		private TValue _lastValue;

		public DataPropertyExpression(TObject obj, DataProperty property, Func<TObject, DataEvaluation, TValue> expression)
		{
			_obj = obj;
			_property = property;
			_expression = expression;
		}

		public DataProperty Property { get { return _property; } }

		public object LastValue { get { return _lastValue; } }

		public TValue Evaluate()
		{
			if (!_isValid)
			{
				this.RemoveDependencies();
				var evaluation = new DataEvaluation();
				evaluation.SetSource(this);
				_lastValue = _expression(_obj, evaluation);
				_dependencies = evaluation.GetDependencies();
				_isValid = true;
			}
			return _lastValue;
		}

		public object EvaluateObject()
		{
			return this.Evaluate();
		}

		void IEvaluationSource.Update()
		{
			_isValid = false;
			DataObjectImpl.NotifyCalculatedValueSet(_obj, this);
		}

		private void RemoveDependencies()
		{
			if (_dependencies != null)
			{
				for (int i = 0; i < _dependencies.Length; i++)
					_dependencies[i].UnregisterDependencies(this, null);
				_dependencies = null;
			}
		}
	}

	/// <summary>A dictionary whose keys are held weakly and compared by reference.</summary>
	public class WeakHashtable<TKey, TValue>
		where TKey : class
	{
		private readonly Dictionary<int, List<KeyValuePair<WeakReference, TValue>>> _buckets;
		private int _addsSinceCleanup;

		public WeakHashtable()
			: this(true, null, 0)
		{
		}

		public WeakHashtable(bool referenceEquality)
			: this(referenceEquality, null, 0)
		{
		}

		public WeakHashtable(bool referenceEquality, object comparer, int capacity)
		{
			_buckets = new Dictionary<int, List<KeyValuePair<WeakReference, TValue>>>(capacity);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			List<KeyValuePair<WeakReference, TValue>> bucket;
			if (_buckets.TryGetValue(RuntimeHelpers.GetHashCode(key), out bucket))
			{
				for (int i = 0; i < bucket.Count; i++)
				{
					if (ReferenceEquals(bucket[i].Key.Target, key))
					{
						value = bucket[i].Value;
						return true;
					}
				}
			}
			value = default(TValue);
			return false;
		}

		public void Add(TKey key, TValue value)
		{
			if (++_addsSinceCleanup > 256)
				this.Cleanup();

			int hash = RuntimeHelpers.GetHashCode(key);
			List<KeyValuePair<WeakReference, TValue>> bucket;
			if (!_buckets.TryGetValue(hash, out bucket))
				_buckets.Add(hash, bucket = new List<KeyValuePair<WeakReference, TValue>>(1));
			for (int i = 0; i < bucket.Count; i++)
			{
				if (ReferenceEquals(bucket[i].Key.Target, key))
				{
					bucket[i] = new KeyValuePair<WeakReference, TValue>(bucket[i].Key, value);
					return;
				}
			}
			bucket.Add(new KeyValuePair<WeakReference, TValue>(new WeakReference(key), value));
		}

		public void Clear()
		{
			_buckets.Clear();
		}

		private void Cleanup()
		{
			_addsSinceCleanup = 0;
			var empty = new List<int>();
			foreach (var pair in _buckets)
			{
				pair.Value.RemoveAll(e => !e.Key.IsAlive);
				if (pair.Value.Count == 0)
					empty.Add(pair.Key);
			}
			foreach (int hash in empty)
				_buckets.Remove(hash);
		}
	}

	/// <summary>Loads data types of an XML namespace entry registered under a loader key.</summary>
	public interface IDataTypeLoader
	{
		DataType Load(string assemblyName, string namespaceName, string typeName, DataType[] typeArguments);
	}

	/// <summary>Turns event commands into text and back.</summary>
	public interface IDataEventCommandSerializer
	{
		string Serialize(DataEventCommand command);
		DataEventCommand Deserialize(string value);
	}

	public class DataException : Exception
	{
		public DataException(string message)
			: base(message)
		{
		}
	}

	public class DataObjectAttachedEventArgs : EventArgs
	{
		public DataObjectAttachedEventArgs(DataObject parent, DataObject obj)
		{
			this.Parent = parent;
			this.Object = obj;
		}

		public DataObject Parent { get; private set; }
		public DataObject Object { get; private set; }
	}

	public class DataObjectDetachedEventArgs : EventArgs
	{
		public DataObjectDetachedEventArgs(DataObject obj)
		{
			this.Object = obj;
		}

		public DataObject Object { get; private set; }
	}
}

namespace Infragistics.Models.Data
{
	public static class DataDocumentExtensions
	{
		/// <summary>A deep copy of an object of the document (with a UUID of its own).</summary>
		public static T Clone<T>(this DataDocument document, T obj) where T : DataObject
		{
			return Infragistics.Models.Data.Clone.CloneExtensions.Clone(obj);
		}
	}
}
