/*
 * Binary persistence engine service for DataObject instances within a DataDocument: Save and Load
 * work on streams, Clone copies within a document, and Write and Read work on binary writers and
 * readers, Read taking an explicit item type.
 */
using System;
using System.IO;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Models.Data;

	internal interface IDragonBinarySerializer : IEngineService
	{
		#region Methods

		void Save(Stream stream, DataDocument doc, DataObject obj);

		T Load<T>(Stream stream, DataDocument doc) where T : DataObject;

		T Clone<T>(DataDocument doc, T obj) where T : DataObject;

		void Write(BinaryWriter writer, DataDocument doc, DataObject obj);

		T Read<T>(BinaryReader reader, DataDocument doc, Type itemType) where T : DataObject;

		#endregion
	}
}
