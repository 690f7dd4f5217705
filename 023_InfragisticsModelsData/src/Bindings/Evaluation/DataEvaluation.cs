/*
 * Records what a binding's evaluation reads, so those inputs can be watched and later released.
 * DataEvaluation is given a binding by Prepare. It then collects observers and nested bindings
 * through its Register and Bind methods, and hands them out as arrays. While an item index is set,
 * registrations go to a per-item list instead of the shared, deduplicated list. Observers are
 * found per object: ObserverObject listens to INotifyPropertyChanged, and ObserverDependencyObject
 * listens to dependency property value changes. Each observer forwards a changed property name to
 * its DataDependencyList through DataDependencyManager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System;

namespace Infragistics.Models.Data.Bindings.Evaluation
{
	/// <summary>
	/// The instance is reused across evaluations. Prepare sets the binding and marks it valid, and
	/// Reset clears the binding and the shared list. SetItem and ResetItem switch registrations
	/// between the shared list and the per-item list.
	/// </summary>
	public class DataEvaluation : IConvertContext
	{
		/// <summary>
		/// Shared dependencies with duplicates skipped; GetDependencies copies them out.
		/// </summary>
		private readonly List<IEvaluationDependency> _dependencies;
		/// <summary>
		/// Filled only while _itemIndex is not -1, with no duplicate check; GetItemBindings copies
		/// them out.
		/// </summary>
		private readonly List<IDataUnbindable> _itemBindings;
		/// <summary>
		/// Returned for zero dependencies, so the empty case allocates nothing.
		/// </summary>
		private static readonly IEvaluationDependency[] _DependenciesPoolLength0 = new IEvaluationDependency[0];
		/// <summary>
		/// These four fields each hold at most one array, of length 1 to 4. GetDependencies takes
		/// an array with Interlocked.Exchange, and ReleaseDependencyArray puts it back only when
		/// the slot is empty.
		/// </summary>
		private static IEvaluationDependency[] _DependenciesPoolLength1;
		private static IEvaluationDependency[] _DependenciesPoolLength2;
		private static IEvaluationDependency[] _DependenciesPoolLength3;
		private static IEvaluationDependency[] _DependenciesPoolLength4;
		private DataBinding _binding;
		private IEvaluationSource _source;
		/// <summary>
		/// -1 means no current item; any other value sends registrations to _itemBindings.
		/// </summary>
		private int _itemIndex;
		/// <summary>
		/// Only Prepare sets this to true; Validate and MarkInvalid can only clear it.
		/// </summary>
		private bool _isValid;

		public DataEvaluation()
		{
			_itemIndex = -1;
			_dependencies = new List<IEvaluationDependency>();
			_itemBindings = new List<IDataUnbindable>();
		}

		/// <summary>
		/// Source, Target, Settings and Context all return null before Prepare or after Reset.
		/// </summary>
		public object Source
		{
			get
			{
				if (_binding == null)
				{
					return null;
				}
				return _binding.Relation.Source;
			}
		}

		public object Target
		{
			get
			{
				if (_binding == null)
				{
					return null;
				}
				return _binding.Relation.Target;
			}
		}

		public DataObject Settings
		{
			get
			{
				if (_binding == null)
				{
					return null;
				}
				return _binding.Relation.Context.Settings;
			}
		}

		public DataBindingContext Context
		{
			get
			{
				if (_binding == null)
				{
					return null;
				}
				return _binding.Relation.Context;
			}
		}

		public bool IsValid
		{
			get { return _isValid; }
		}

		internal DataBindingContext BindingContext
		{
			get
			{
				if (_binding == null)
				{
					return null;
				}
				return _binding.Relation.Context;
			}
		}

		/// <summary>
		/// When isValid is false, the evaluation is marked invalid and calculateValue is never
		/// called. For example, Validate(false, x, f) yields null for a reference TResult and 0 for
		/// int. Otherwise obj and this, as the convert context, are passed to calculateValue.
		/// </summary>
		public TResult Validate<TObj, TResult>(bool isValid, TObj obj, Func<TObj, IConvertContext, TResult> calculateValue)
		{
			if (!isValid)
			{
				_isValid = false;
				return default(TResult);
			}
			return calculateValue(obj, this);
		}

		public void MarkInvalid()
		{
			_isValid = false;
		}

		/// <summary>
		/// The DataObject itself is passed as the observer. For an extension property, the owner
		/// type comes from the property's declaring data type rather than from obj's runtime type.
		/// </summary>
		public void RegisterDependency<T>(T obj, DataProperty property) where T : DataObject
		{
			if (property.IsExtension)
			{
				RegisterDependencyInternal(obj, obj, property.OwnerDataType.InstanceType, property.Name);
				return;
			}
			RegisterDependencyInternal(obj, obj, obj.GetType(), property.Name);
		}

		/// <summary>
		/// Any object works here, because GetObserver picks or creates its observer. The null owner
		/// lets the observer fall back to the object's own type. Returning obj lets the call sit
		/// inside an expression.
		/// </summary>
		public T RegisterDependency<T>(T obj, string propertyName)
		{
			RegisterDependencyInternal(GetObserver(obj), obj, null, propertyName);
			return obj;
		}

		public T RegisterDependency<T>(T obj, Type extensionPropertyOwner, string propertyName)
		{
			RegisterDependencyInternal(GetObserver(obj), obj, extensionPropertyOwner, propertyName);
			return obj;
		}

		/// <summary>
		/// The observer subscribes against _source when one is set, otherwise against the binding,
		/// and is then recorded in whichever list the item mode selects.
		/// </summary>
		public void RegisterDependency(IEvaluationCustomObserver observer)
		{
			observer.RegisterDependency(_source ?? _binding);

			if (_itemIndex == -1)
			{
				if (!_dependencies.Contains(observer))
				{
					_dependencies.Add(observer);
				}
			}
			else
			{
				_itemBindings.Add(observer);
			}
		}

		/// <summary>
		/// Only records the dependency; nothing is subscribed here.
		/// </summary>
		public void RegisterDependency(IEvaluationDependency dependency)
		{
			if (_itemIndex == -1)
			{
				if (!_dependencies.Contains(dependency))
				{
					_dependencies.Add(dependency);
				}
			}
			else
			{
				_itemBindings.Add(dependency);
			}
		}

		/// <summary>
		/// Unlike RegisterDependency, a non-extension property passes a null owner type rather than
		/// obj.GetType().
		/// </summary>
		public void RegisterBoundProperty<T>(T obj, DataProperty property) where T : DataObject
		{
			if (property.IsExtension)
			{
				RegisterBoundPropertyInternal(obj, obj, property.OwnerDataType.InstanceType, property.Name);
				return;
			}
			RegisterBoundPropertyInternal(obj, obj, null, property.Name);
		}

		public T RegisterBoundProperty<T>(T obj, string propertyName) where T : DataObject
		{
			RegisterBoundPropertyInternal(obj, obj, null, propertyName);
			return obj;
		}

		public T RegisterBoundProperty<T>(T obj, Type extensionPropertyOwner, string propertyName)
		{
			RegisterBoundPropertyInternal(GetObserver(obj), obj, extensionPropertyOwner, propertyName);
			return obj;
		}

		/// <summary>
		/// Throws when no binding is prepared. In shared mode, every result of context.Bind, null
		/// included, is wrapped in one BindDependency, so releasing the dependencies unbinds them
		/// all together. In item mode, only non-null bindings are added, one by one.
		/// </summary>
		public void Bind(object source, object target, DataBindingDefinition[] bindingDefinitions)
		{
			if (_binding == null)
			{
				throw new InvalidOperationException(SR.BindNotSupportedInEvaluation);
			}

			DataBindingContext context = _binding.Relation.Context;
			if (_itemIndex == -1)
			{
				DataBinding[] bindings = new DataBinding[bindingDefinitions.Length];
				DataBindingRelation relation = context.GetRelation(source, target);
				for (int i = 0; i < bindingDefinitions.Length; i++)
				{
					bindings[i] = context.Bind(relation, bindingDefinitions[i]);
				}
				_dependencies.Add(new BindDependency(bindings));
			}
			else
			{
				DataBindingRelation relation = context.GetRelation(source, target);
				for (int i = 0; i < bindingDefinitions.Length; i++)
				{
					DataBinding binding = context.Bind(relation, bindingDefinitions[i]);
					if (binding != null)
					{
						_itemBindings.Add(binding);
					}
				}
			}
		}

		#region Internal methods
		/// <summary>
		/// Clears the entries so the pooled array holds no references. An array is dropped when its
		/// slot is already filled, or when its length is 0 or above 4. Callers must stop using the
		/// array once it is released.
		/// </summary>
		internal static void ReleaseDependencyArray(IEvaluationDependency[] array)
		{
			switch (array.Length)
			{
				case 1:
					if (_DependenciesPoolLength1 == null)
					{
						array[0] = null;
						_DependenciesPoolLength1 = array;
					}
					break;
				case 2:
					if (_DependenciesPoolLength2 == null)
					{
						array[0] = null;
						array[1] = null;
						_DependenciesPoolLength2 = array;
					}
					break;
				case 3:
					if (_DependenciesPoolLength3 == null)
					{
						array[0] = null;
						array[1] = null;
						array[2] = null;
						_DependenciesPoolLength3 = array;
					}
					break;
				case 4:
					if (_DependenciesPoolLength4 == null)
					{
						array[0] = null;
						array[1] = null;
						array[2] = null;
						array[3] = null;
						_DependenciesPoolLength4 = array;
					}
					break;
			}
		}

		/// <summary>
		/// Checks in order: the object is itself an observer, then it is a DependencyObject, whose
		/// observer lives in an attached property, and otherwise the weak cache is used.
		/// </summary>
		internal static IEvaluationObserver GetObserver(object obj)
		{
			IEvaluationObserver observer = obj as IEvaluationObserver;
			if (observer != null)
			{
				return observer;
			}

			DependencyObject dependencyObject = obj as DependencyObject;
			if (dependencyObject != null)
			{
				return ObserverDependencyObject.GetObserver(dependencyObject);
			}
			return ObserverObject.GetObserver(obj);
		}

		internal void Prepare(DataBinding binding)
		{
			_binding = binding;
			_isValid = true;
		}

		/// <summary>
		/// Leaves _itemIndex, _itemBindings and _source as they are.
		/// </summary>
		internal void Reset()
		{
			_binding = null;
			_dependencies.Clear();
		}

		internal void ResetItem()
		{
			_itemIndex = -1;
			_itemBindings.Clear();
		}

		internal void SetSource(IEvaluationSource source)
		{
			_source = source;
		}

		/// <summary>
		/// Clears the per-item list, so GetItemBindings must be read before the next SetItem.
		/// </summary>
		internal void SetItem(int index)
		{
			_itemIndex = index;
			_itemBindings.Clear();
		}

		/// <summary>
		/// With two dependencies, the pooled length-2 array is taken, both entries are copied in,
		/// and it is returned. If the slot was empty because another caller holds it, ToArray
		/// allocates instead. A returned array may be a pooled one, so callers give it back through
		/// ReleaseDependencyArray.
		/// </summary>
		internal IEvaluationDependency[] GetDependencies()
		{
			switch (_dependencies.Count)
			{
				case 0:
					return _DependenciesPoolLength0;
				case 1:
					IEvaluationDependency[] array1 = Interlocked.Exchange(ref _DependenciesPoolLength1, null);
					if (array1 == null)
					{
						return _dependencies.ToArray();
					}
					array1[0] = _dependencies[0];
					return array1;
				case 2:
					IEvaluationDependency[] array2 = Interlocked.Exchange(ref _DependenciesPoolLength2, null);
					if (array2 == null)
					{
						return _dependencies.ToArray();
					}
					array2[0] = _dependencies[0];
					array2[1] = _dependencies[1];
					return array2;
				case 3:
					IEvaluationDependency[] array3 = Interlocked.Exchange(ref _DependenciesPoolLength3, null);
					if (array3 == null)
					{
						return _dependencies.ToArray();
					}
					array3[0] = _dependencies[0];
					array3[1] = _dependencies[1];
					array3[2] = _dependencies[2];
					return array3;
				case 4:
					IEvaluationDependency[] array4 = Interlocked.Exchange(ref _DependenciesPoolLength4, null);
					if (array4 == null)
					{
						return _dependencies.ToArray();
					}
					array4[0] = _dependencies[0];
					array4[1] = _dependencies[1];
					array4[2] = _dependencies[2];
					array4[3] = _dependencies[3];
					return array4;
				default:
					return _dependencies.ToArray();
			}
		}

		/// <summary>
		/// Returns null, not an empty array, when nothing was collected.
		/// </summary>
		internal IDataUnbindable[] GetItemBindings()
		{
			if (_itemBindings.Count == 0)
			{
				return null;
			}
			return _itemBindings.ToArray();
		}

		/// <summary>
		/// Needs a prepared binding; with _binding null the call throws NullReferenceException.
		/// </summary>
		internal void NotifyBindingGroupCreatedObject(object source, object newObject)
		{
			_binding.Relation.Context.NotifyBindingGroupCreatedObject(source, newObject, this);
		}

		internal void NotifyBindingGroupAppliedObject(object source, object newObject)
		{
			_binding.Relation.Context.NotifyBindingGroupAppliedObject(source, newObject, this);
		}
		#endregion Internal methods

		#region Private methods
		/// <summary>
		/// An observer is recorded only when it reports success. ObserverObject, for instance,
		/// returns false for an object without INotifyPropertyChanged, so such objects are never
		/// stored.
		/// </summary>
		private void RegisterDependencyInternal(IEvaluationObserver observer, object obj, Type extensionPropertyOwner, string propertyName)
		{
			if (observer.RegisterDependency(obj, extensionPropertyOwner, propertyName, _source ?? _binding) && !_dependencies.Contains(observer))
			{
				_dependencies.Add(observer);
			}
		}

		/// <summary>
		/// Same rule as RegisterDependencyInternal, though ObserverObject always reports true here.
		/// </summary>
		private void RegisterBoundPropertyInternal(IEvaluationObserver observer, object obj, Type extensionPropertyOwner, string propertyName)
		{
			if (observer.RegisterBoundProperty(obj, extensionPropertyOwner, propertyName, _source ?? _binding) && !_dependencies.Contains(observer))
			{
				_dependencies.Add(observer);
			}
		}
		#endregion Private methods

		#region Nested type: BindDependency
		/// <summary>
		/// Lets nested bindings be released through the same path as other dependencies; null
		/// entries are skipped.
		/// </summary>
		private class BindDependency : IEvaluationDependency, IDataUnbindable
		{
			private readonly DataBinding[] _bindings;

			public BindDependency(DataBinding[] bindings)
			{
				_bindings = bindings;
			}

			#region IEvaluationDependency Members

			/// <summary>
			/// Both sources are ignored; every wrapped binding is unbound.
			/// </summary>
			public void UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2)
			{
				Unbind();
			}

			#endregion IEvaluationDependency Members

			#region IDataUnbindable Members

			public void Unbind()
			{
				for (int i = 0; i < _bindings.Length; i++)
				{
					DataBinding binding = _bindings[i];
					if (binding != null)
					{
						_bindings[i].Unbind();
					}
				}
			}

			#endregion IDataUnbindable Members
		}
		#endregion Nested type: BindDependency
	}

	/// <summary>
	/// One observer per object. It subscribes to PropertyChanged on its first successful
	/// RegisterDependency. It unsubscribes once DataDependency.HasDependencies reports nothing left
	/// after an unregister.
	/// </summary>
	internal class ObserverObject : IEvaluationObserver, IEvaluationDependency, IDataUnbindable
	{
		private static readonly WeakHashtable<object, ObserverObject> _ObserverCache = new WeakHashtable<object, ObserverObject>(true, null, 0);
		private readonly object _obj;
		private DataDependencyList _dependencies;
		private bool _propertyChangedRegistered;

		public ObserverObject(object obj)
		{
			_obj = obj;
		}

		#region IEvaluationObserver Members
		public object Object
		{
			get { return _obj; }
		}
		#endregion IEvaluationObserver Members

		internal DataDependencyList Dependencies
		{
			get { return _dependencies; }
		}

		/// <summary>
		/// Lookup and insert happen under one lock, so concurrent callers get the same observer for
		/// the same object.
		/// </summary>
		public static ObserverObject GetObserver(object obj)
		{
			ObserverObject observer;
			lock (_ObserverCache)
			{
				if (!_ObserverCache.TryGetValue(obj, out observer))
				{
					observer = new ObserverObject(obj);
					_ObserverCache.Add(obj, observer);
				}
				return observer;
			}
		}

		#region IEvaluationDependency Members
		public virtual void UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2)
		{
			DataDependencyManager.UnregisterDependencies(source1, source2, _dependencies);

			if (!DataDependency.HasDependencies(_dependencies))
			{
				UnregisterNotifyPropertyChanged();
			}
		}
		#endregion IEvaluationDependency Members

		#region IEvaluationObserver Members
		/// <summary>
		/// Succeeds only when the object raises PropertyChanged. Otherwise no dependency is stored
		/// and false tells the caller to skip the observer.
		/// </summary>
		public virtual bool RegisterDependency(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source)
		{
			if (RegisterNotifyPropertyChanged())
			{
				RegisterSourceDependency(memberName, source);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Records the bound property without subscribing to change events, so the result is always
		/// true.
		/// </summary>
		public virtual bool RegisterBoundProperty(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source)
		{
			RegisterSourceBoundProperty(extensionPropertyOwner, memberName, source);
			return true;
		}
		#endregion IEvaluationObserver Members

		#region IDataUnbindable Members
		/// <summary>
		/// Unlike UnregisterDependencies, this removes dependencies without naming any source.
		/// </summary>
		public void Unbind()
		{
			DataDependencyManager.UnregisterDependencies(_dependencies);

			if (!DataDependency.HasDependencies(_dependencies))
			{
				UnregisterNotifyPropertyChanged();
			}
		}
		#endregion

		/// <summary>
		/// EndUpdateDependencies runs in finally, so the snapshot from BeginUpdateDependencies is
		/// ended even if an update throws.
		/// </summary>
		protected void NotifyPropertyChanged(string propertyName)
		{
			int dependencyCount;
			DataDependency[] dependencies = DataDependencyManager.BeginUpdateDependencies(_dependencies, out dependencyCount);
			try
			{
				DataDependencyManager.UpdateDependencies(dependencies, dependencyCount, propertyName);
			}
			finally
			{
				DataDependencyManager.EndUpdateDependencies(dependencies);
			}
		}

		protected void RegisterSourceDependency(string memberName, IEvaluationSource source)
		{
			// Passed by ref because the manager may create or replace the list.
			DataDependencyManager.RegisterDependency(memberName, source, ref _dependencies);
		}

		protected void RegisterSourceBoundProperty(Type extensionPropertyOwner, string propertyName, IEvaluationSource source)
		{
			DataDependencyManager.RegisterBoundProperty(extensionPropertyOwner, propertyName, source, ref _dependencies);
		}

		/// <summary>
		/// Repeat calls return true without subscribing a second time.
		/// </summary>
		private bool RegisterNotifyPropertyChanged()
		{
			if (_propertyChangedRegistered)
			{
				return true;
			}

			INotifyPropertyChanged obj = _obj as INotifyPropertyChanged;
			if (obj != null)
			{
				obj.PropertyChanged += OnPropertyChanged;
				_propertyChangedRegistered = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The flag is cleared only after the handler has actually been removed.
		/// </summary>
		private void UnregisterNotifyPropertyChanged()
		{
			if (_propertyChangedRegistered)
			{
				INotifyPropertyChanged obj = _obj as INotifyPropertyChanged;
				if (obj != null)
				{
					obj.PropertyChanged -= OnPropertyChanged;
					_propertyChangedRegistered = false;
				}
			}
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			NotifyPropertyChanged(args.PropertyName);
		}
	}

	/// <summary>
	/// Used for DependencyObjects. It watches a dependency property when the owner type exposes one
	/// for the member name, and otherwise falls back to the INotifyPropertyChanged path of the base
	/// class.
	/// </summary>
	internal class ObserverDependencyObject : ObserverObject
	{
		/// <summary>
		/// Shared by all observers and guarded by a lock on the dictionary.
		/// </summary>
		private static readonly Dictionary<Type, DependencyObjectTypeInfo> _TypeInfoCache = new Dictionary<Type, DependencyObjectTypeInfo>();
		/// <summary>
		/// Set from the owner type of the first lookup and reused for every later one.
		/// </summary>
		private DependencyObjectTypeInfo _typeInfo;
		/// <summary>
		/// Filled from index 0 upward; the first null slot marks the end of the used entries.
		/// </summary>
		private PropertyCallback[] _callbacks;

		public ObserverDependencyObject(object obj)
			: base(obj)
		{
		}

		/// <summary>
		/// The observer is stored on the object itself in an attached property, so it is found
		/// again without a separate table.
		/// </summary>
		public static ObserverDependencyObject GetObserver(DependencyObject obj)
		{
			ObserverDependencyObject observer = ObserverElement.GetObserverInstance(obj);
			if (observer == null)
			{
				observer = new ObserverDependencyObject(obj);
				ObserverElement.SetObserverInstance(obj, observer);
			}
			return observer;
		}

		/// <summary>
		/// The owner type defaults to the object's runtime type when no extension owner is given.
		/// </summary>
		public override bool RegisterDependency(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source)
		{
			var property = GetDependencyProperty(extensionPropertyOwner ?? obj.GetType(), memberName);
			if (property != null)
			{
				RegisterDependencyPropertyCallback(property);
				RegisterSourceDependency(memberName, source);
				return true;
			}
			return base.RegisterDependency(obj, extensionPropertyOwner, memberName, source);
		}

		private static DependencyObjectTypeInfo GetTypeInfo(Type type)
		{
			lock (_TypeInfoCache)
			{
				DependencyObjectTypeInfo typeInfo;
				if (_TypeInfoCache.TryGetValue(type, out typeInfo))
				{
					return typeInfo;
				}

				typeInfo = new DependencyObjectTypeInfo(type);
				_TypeInfoCache.Add(type, typeInfo);
				return typeInfo;
			}
		}

		/// <summary>
		/// Once _typeInfo is set, later calls use it whatever propertyOwner they pass.
		/// </summary>
		private DependencyProperty GetDependencyProperty(Type propertyOwner, string propertyName)
		{
			if (_typeInfo == null)
			{
				_typeInfo = GetTypeInfo(propertyOwner);
			}
			return _typeInfo.GetDependencyProperty(propertyName);
		}

		/// <summary>
		/// Gets or creates the callback for the property and calls Register on it.
		/// </summary>
		private void RegisterDependencyPropertyCallback(DependencyProperty property)
		{
			PropertyCallback callback = GetPropertyCallback(property);
			callback.Register(this);
		}

		/// <summary>
		/// An existing callback for the same property is returned, even an unregistered one. When
		/// all slots are used, the array doubles: with four callbacks and a fifth property, the
		/// loop ends at index 4, the array grows to 8, and the new callback goes into slot 4.
		/// </summary>
		private PropertyCallback GetPropertyCallback(DependencyProperty property)
		{
			PropertyCallback callback;
			int index = 0;
			if (_callbacks == null)
			{
				_callbacks = new PropertyCallback[4];
			}
			else
			{
				for (; index < _callbacks.Length; index++)
				{
					callback = _callbacks[index];
					if (callback == null)
					{
						break;
					}
					if (callback.Descriptor.DependencyProperty == property)
					{
						return callback;
					}
				}
				if (index == _callbacks.Length)
				{
					PropertyCallback[] callbacks = new PropertyCallback[_callbacks.Length * 2];
					Array.Copy(_callbacks, 0, callbacks, 0, _callbacks.Length);
					_callbacks = callbacks;
				}
			}

			// The descriptor is taken for the observed object's runtime type.
			DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(property, Object.GetType());
			callback = new PropertyCallback(this, descriptor);
			_callbacks[index] = callback;
			return callback;
		}

		/// <summary>
		/// A callback is visited only up to the first empty slot.
		/// </summary>
		private void UnregisterDependencyPropertyCallbacks()
		{
			if (_callbacks != null)
			{
				DataDependencyList dependencies = Dependencies;
				for (int i = 0; i < _callbacks.Length; i++)
				{
					var callback = _callbacks[i];
					if (callback == null)
					{
						break;
					}
					// A callback is removed only once its property name is no longer in the
					// dependency list.
					if (callback.IsRegistered && !dependencies.HasDependency(callback.Descriptor.Name))
					{
						callback.Unregister();
					}
				}
			}
		}

		/// <summary>
		/// The base runs first, so the dependency list already reflects the removals when the
		/// callbacks are checked.
		/// </summary>
		public override void UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2)
		{
			base.UnregisterDependencies(source1, source2);
			UnregisterDependencyPropertyCallbacks();
		}

		#region Nested Type: ObserverElement
		/// <summary>
		/// Exists only to own the attached property that stores an observer on its
		/// DependencyObject.
		/// </summary>
		internal class ObserverElement : DependencyObject
		{
			public static readonly DependencyProperty ObserverInstanceProperty = DependencyProperty.RegisterAttached("ObserverInstance", typeof(ObserverDependencyObject), typeof(ObserverElement), null);

			public static ObserverDependencyObject GetObserverInstance(DependencyObject obj)
			{
				return (ObserverDependencyObject)obj.GetValue(ObserverInstanceProperty);
			}

			public static void SetObserverInstance(DependencyObject element, ObserverDependencyObject value)
			{
				element.SetValue(ObserverInstanceProperty, value);
			}
		}
		#endregion Nested Type: ObserverElement

		#region Nested Type: PropertyCallback
		/// <summary>
		/// Holds the value-changed handler for one dependency property; a non-null _observer is
		/// what IsRegistered reports.
		/// </summary>
		private class PropertyCallback
		{
			private readonly DependencyPropertyDescriptor _descriptor;
			private ObserverDependencyObject _observer;

			public PropertyCallback(ObserverDependencyObject observer, DependencyPropertyDescriptor descriptor)
			{
				_observer = observer;
				_descriptor = descriptor;
			}

			public DependencyPropertyDescriptor Descriptor
			{
				get { return _descriptor; }
			}

			public bool IsRegistered
			{
				get { return _observer != null; }
			}

			/// <summary>
			/// The handler is attached only while no observer is set, so repeated calls do not add
			/// it twice.
			/// </summary>
			public void Register(ObserverDependencyObject observer)
			{
				if (_observer == null)
				{
					_observer = observer;
					_descriptor.AddValueChanged(_observer.Object, OnPropertyChanged);
				}
			}

			public void Unregister()
			{
				if (_observer != null)
				{
					_descriptor.RemoveValueChanged(_observer.Object, OnPropertyChanged);
					_observer = null;
				}
			}

			/// <summary>
			/// Forwards the descriptor's name, so the dependencies are updated by property name.
			/// </summary>
			private void OnPropertyChanged(object sender, EventArgs e)
			{
				_observer.NotifyPropertyChanged(_descriptor.Name);
			}
		}
		#endregion Nested Type: PropertyCallback

		#region Nested type: DependencyObjectTypeInfo
		/// <summary>
		/// Caches dependency property lookups by name for one type, including misses stored as
		/// null.
		/// </summary>
		private class DependencyObjectTypeInfo
		{
			private readonly Type _type;
			private readonly Dictionary<string, DependencyProperty> _dependencyPropertiesCache;

			public DependencyObjectTypeInfo(Type type)
			{
				_type = type;
				_dependencyPropertiesCache = new Dictionary<string, DependencyProperty>();
			}

			public DependencyProperty GetDependencyProperty(string name)
			{
				lock (this)
				{
					DependencyProperty property;
					if (_dependencyPropertiesCache.TryGetValue(name, out property))
					{
						return property;
					}

					// Searches public static fields, inherited ones included; for example the name
					// "Width" looks for a field named "WidthProperty".
					var fieldInfo = _type.GetField(name + "Property", System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetField);
					if (fieldInfo != null && fieldInfo.FieldType == typeof(DependencyProperty))
					{
						property = fieldInfo.GetValue(null) as DependencyProperty;
					}
					else
					{
						property = null;
					}
					// Misses are cached as null, so an absent property is not searched for again.
					_dependencyPropertiesCache.Add(name, property);
					return property;
				}
			}
		}
		#endregion Nested type: DependencyObjectTypeInfo
	}
}
