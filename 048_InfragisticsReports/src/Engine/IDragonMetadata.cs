/*
 * Per-type metadata pairing a CLR Type with its DataType, creating instances and mapping between
 * properties and integer indexes.
 */
using System;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Models.Data;

	internal interface IDragonMetadata
	{
		Type Type { get; set; }

		DataType DataType { get; set; }

		T CreateInstance<T>() where T : DataObject;

		DataProperty GetProperty(int index);

		int GetPropertyIndex(DataProperty property);
	}
}
