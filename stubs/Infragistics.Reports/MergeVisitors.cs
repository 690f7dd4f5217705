// Stands in for the data-source merge visitors of the engine that no file of the first commit holds:
// after a page or fragment is post-processed, the data sources serialized for it are kept with it so
// that a client receiving the page also gets the data its items were bound to.
using System;
using System.Collections.Generic;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	/// <summary>The serialized data sources carried by a processed page or fragment.</summary>
	internal static class SerializedDataSources
	{
		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Engine", "SerializedDataSources", DataTypeKind.Class, typeof(SerializedDataSources), null, null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers);

		public static readonly DataProperty DataSourcesExtensionProperty = DataProperty.Create(DataTypeInstance, "DataSources", typeof(object), null, DataPropertyFlags.Extension | DataPropertyFlags.NotPersistent);

		public static IDictionary<Guid, byte[]> Get(DataObject obj)
		{
			return (IDictionary<Guid, byte[]>)DataSourcesExtensionProperty.GetValue(obj);
		}

		internal static void Merge(DataObject obj, IDictionary<Guid, byte[]> serializedDataSources)
		{
			if (serializedDataSources == null || serializedDataSources.Count == 0)
				return;
			var merged = Get(obj);
			if (merged == null)
				DataSourcesExtensionProperty.SetValue(obj, merged = new Dictionary<Guid, byte[]>());
			foreach (var pair in serializedDataSources)
				merged[pair.Key] = pair.Value;
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Add(DataSourcesExtensionProperty);
		}
	}

	internal class DataSourceMergeVisitor
	{
		private readonly Page _page;
		private readonly IDictionary<Guid, byte[]> _serializedDataSources;

		public DataSourceMergeVisitor(Page page, IDictionary<Guid, byte[]> serializedDataSources)
		{
			_page = page;
			_serializedDataSources = serializedDataSources;
		}

		public void VisitEnter()
		{
			SerializedDataSources.Merge(_page, _serializedDataSources);
		}
	}

	internal class FragmentDataSourceMergeVisitor
	{
		private readonly Fragment _fragment;
		private readonly IDictionary<Guid, byte[]> _serializedDataSources;

		public FragmentDataSourceMergeVisitor(Fragment fragment, IDictionary<Guid, byte[]> serializedDataSources)
		{
			_fragment = fragment;
			_serializedDataSources = serializedDataSources;
		}

		public void VisitEnter()
		{
			SerializedDataSources.Merge(_fragment, _serializedDataSources);
		}
	}
}
