// Stands in for the Models.Data dependency tracking (DataDependency, DataDependencyList,
// DataDependencyManager, the evaluation interfaces, IDataUnbindable, converters) that no file of
// the first commit holds; written for real from the binding engine that calls it.
using System;
using System.Collections.Generic;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Evaluation
{
	/// <summary>Something an evaluation depends on; it forgets the sources when a binding re-evaluates or unbinds.</summary>
	public interface IEvaluationDependency : IDataUnbindable
	{
		void UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2);
	}

	/// <summary>What is updated when a dependency changes (a binding or its update-source side).</summary>
	public interface IEvaluationSource
	{
		void Update();
	}

	/// <summary>Observes the members of one object for evaluations.</summary>
	public interface IEvaluationObserver : IEvaluationDependency
	{
		object Object { get; }
		bool RegisterDependency(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source);
		bool RegisterBoundProperty(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source);
	}

	/// <summary>An observer with its own change tracking, registered as a whole.</summary>
	public interface IEvaluationCustomObserver : IEvaluationDependency, IDataUnbindable
	{
		void RegisterDependency(IEvaluationSource source);
	}
}

namespace Infragistics.Models.Data.Bindings
{
	public interface IDataUnbindable
	{
		void Unbind();
	}

	/// <summary>Context handed to converters (the running evaluation).</summary>
	public interface IConvertContext
	{
		void Bind(object source, object target, DataBindingDefinition[] bindingDefinitions);
		T RegisterDependency<T>(T obj, string propertyName);
	}

	public interface IDataConverter
	{
		object Convert(object value, IConvertContext context);
		object ConvertBack(object value, IConvertContext context);
		void NotifyConvertBindingApplied(object value, object result, IConvertContext context);
		void NotifyConvertBackBindingApplied(object value, object result, IConvertContext context);
	}

	/// <summary>An object created by a binding group that is told its source object.</summary>
	public interface IDataBindingSource
	{
		object DataSource { get; set; }
	}

	public static class DataConverterCatalog
	{
		private static readonly Dictionary<KeyValuePair<Type, Type>, IDataConverter> _Converters = new Dictionary<KeyValuePair<Type, Type>, IDataConverter>();

		private static readonly Dictionary<Type, IDataConverter> _Instances = new Dictionary<Type, IDataConverter>();

		/// <summary>The shared instance of a converter type.</summary>
		public static IDataConverter GetConverterInstance(Type converterType)
		{
			lock (_Instances)
			{
				IDataConverter converter;
				if (!_Instances.TryGetValue(converterType, out converter))
					_Instances.Add(converterType, converter = (IDataConverter)Activator.CreateInstance(converterType));
				return converter;
			}
		}

		/// <summary>The registered converter between the value types, or null.</summary>
		public static IDataConverter GetConverter<TFrom, TTo>()
		{
			return GetConverter(typeof(TFrom), typeof(TTo));
		}

		/// <summary>The converter between the item types of two collections, or null.</summary>
		public static IDataConverter GetItemConverter(System.Collections.IEnumerable sourceCollection, System.Collections.IList targetCollection)
		{
			Type sourceItemType = GetItemType(sourceCollection);
			Type targetItemType = GetItemType(targetCollection);
			if (sourceItemType == null || targetItemType == null || targetItemType.IsAssignableFrom(sourceItemType))
				return null;
			return GetConverter(sourceItemType, targetItemType);
		}

		private static IDataConverter GetConverter(Type from, Type to)
		{
			IDataConverter converter;
			lock (_Converters)
				return _Converters.TryGetValue(new KeyValuePair<Type, Type>(from, to), out converter) ? converter : null;
		}

		private static Type GetItemType(object collection)
		{
			var dataCollection = collection as IDataCollection;
			if (dataCollection != null)
				return dataCollection.ItemType.InstanceType;
			foreach (Type intf in collection.GetType().GetInterfaces())
			{
				if (intf.IsGenericType && intf.GetGenericTypeDefinition() == typeof(IEnumerable<>))
					return intf.GetGenericArguments()[0];
			}
			return null;
		}

		/// <summary>Returns the converter typed for the value types, wrapping an untyped one.</summary>
		public static DataConverter<TFrom, TTo> GetConcreteConverter<TFrom, TTo>(IDataConverter converter)
		{
			return converter as DataConverter<TFrom, TTo> ?? new UntypedConverter<TFrom, TTo>(converter);
		}

		private class UntypedConverter<TFrom, TTo> : DataConverter<TFrom, TTo>
		{
			private readonly IDataConverter _converter;

			public UntypedConverter(IDataConverter converter)
			{
				_converter = converter;
			}

			public override TTo Convert(TFrom value, IConvertContext context) { return (TTo)_converter.Convert(value, context); }
			public override TFrom ConvertBack(TTo value, IConvertContext context) { return (TFrom)_converter.ConvertBack(value, context); }
			public override void NotifyConvertBindingApplied(object value, object result, IConvertContext context) { _converter.NotifyConvertBindingApplied(value, result, context); }
			public override void NotifyConvertBackBindingApplied(object value, object result, IConvertContext context) { _converter.NotifyConvertBackBindingApplied(value, result, context); }
		}
	}
}

namespace Infragistics.Models.Data
{
	/// <summary>One registration: a member name whose change updates a source, or a collection handler.</summary>
	internal class DataDependency
	{
		public string MemberName;
		public IEvaluationSource Source;
		public bool IsBoundProperty;
		public DataCollectionChangedHandler CollectionHandler;

		public static bool HasDependencies(DataDependencyList list)
		{
			return list != null && list.Count > 0;
		}
	}

	internal class DataDependencyList : List<DataDependency>
	{
		public bool HasCollectionHandlers
		{
			get
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].CollectionHandler != null)
						return true;
				}
				return false;
			}
		}

		public bool HasDependency(string memberName)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].MemberName == memberName)
					return true;
			}
			return false;
		}

		public bool HasBoundProperty(string memberName)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].IsBoundProperty && this[i].MemberName == memberName)
					return true;
			}
			return false;
		}

		public static void UpdateCollectionDependencies(DataDependency[] dependencies, int count, IDataCollection collection,
			DataCollectionChangedAction action, object oldItem, int oldStartingIndex, bool oldItemArray, object newItem, int newStartingIndex, bool newItemArray)
		{
			for (int i = 0; i < count; i++)
			{
				var handler = dependencies[i].CollectionHandler;
				if (handler != null)
					handler(collection, action, oldItem, oldStartingIndex, oldItemArray, newItem, newStartingIndex, newItemArray);
			}
		}
	}

	internal static class DataDependencyManager
	{
		public static void RegisterDependency(string memberName, IEvaluationSource source, ref DataDependencyList list)
		{
			Add(new DataDependency { MemberName = memberName, Source = source }, ref list);
		}

		public static void RegisterBoundProperty(Type ownerType, string memberName, IEvaluationSource source, ref DataDependencyList list)
		{
			Add(new DataDependency { MemberName = memberName, Source = source, IsBoundProperty = true }, ref list);
		}

		public static void RegisterCollectionHandler(DataCollectionChangedHandler handler, ref DataDependencyList list)
		{
			Add(new DataDependency { CollectionHandler = handler }, ref list);
		}

		public static void UnregisterCollectionHandler(DataCollectionChangedHandler handler, DataDependencyList list)
		{
			if (list == null)
				return;
			lock (list)
			{
				int index = list.FindIndex(d => d.CollectionHandler != null && d.CollectionHandler.Equals(handler));
				if (index >= 0)
					list.RemoveAt(index);
			}
		}

		/// <summary>Removes the registrations made for either source.</summary>
		public static void UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2, DataDependencyList list)
		{
			if (list == null)
				return;
			lock (list)
			{
				list.RemoveAll(d => d.Source != null && (ReferenceEquals(d.Source, source1) || (source2 != null && ReferenceEquals(d.Source, source2))));
			}
		}

		/// <summary>Removes every member registration (collection handlers stay).</summary>
		public static void UnregisterDependencies(DataDependencyList list)
		{
			if (list == null)
				return;
			lock (list)
			{
				list.RemoveAll(d => d.Source != null);
			}
		}

		/// <summary>Takes a snapshot of the registrations; changes made while updating do not affect it.</summary>
		public static DataDependency[] BeginUpdateDependencies(DataDependencyList list, out int count)
		{
			if (list == null || list.Count == 0)
			{
				count = 0;
				return null;
			}
			lock (list)
			{
				count = list.Count;
				return list.ToArray();
			}
		}

		public static void UpdateDependencies(DataDependency[] dependencies, int count, string memberName)
		{
			if (dependencies == null)
				return;
			for (int i = 0; i < count; i++)
			{
				var dependency = dependencies[i];
				if (dependency.Source != null && dependency.MemberName == memberName)
					dependency.Source.Update();
			}
		}

		public static void EndUpdateDependencies(DataDependency[] dependencies)
		{
		}

		private static void Add(DataDependency dependency, ref DataDependencyList list)
		{
			if (list == null)
				list = new DataDependencyList();
			lock (list)
			{
				list.Add(dependency);
			}
		}
	}
}
