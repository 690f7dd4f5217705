/*
 * Entry points for turning a report data source into a serialized stream and back. Each entry
 * point hands the work to a new EnumerableDataSourceSerializer. Data can be read back from a byte
 * array or from a file, and GetDataSourceAsArray reads a whole file into memory as an array that
 * suits the byte-array overload.
 */
using System.Collections.Generic;
using System.IO;

namespace Infragistics.Reports.Engine.Data
{
	internal static class DataSourceSerializerHelper
	{
		public static void Serialize(Stream targetStream, IReportDataSource reportDataSource, ICollection<string> requiredFields)
		{
			DataContract.NotNull(targetStream, "targetStream");
			DataContract.NotNull(reportDataSource, "reportDataSource");

			var serializer = new EnumerableDataSourceSerializer();
			serializer.Serialize(targetStream, reportDataSource, requiredFields);
		}

		public static System.Collections.IEnumerable Deserialize(byte[] serializedDataSource)
		{
			DataContract.NotNull(serializedDataSource, "serializedDataSource");
			
			var serializer = new EnumerableDataSourceSerializer();
			using (var stream = new MemoryStream(serializedDataSource))
			{
				return serializer.Deserialize(stream);
			}
		}

		public static System.Collections.IEnumerable Deserialize(string dataSourceFileName)
		{
			DataContract.NotNull(dataSourceFileName, "dataSourceFileName");

			var serializer = new EnumerableDataSourceSerializer();
			// The file is opened read-only and shared for reading. It is closed once Deserialize
			// has loaded the whole document and built the list.
			using (var stream = new FileStream(dataSourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return serializer.Deserialize(stream);
			}
		}

		public static byte[] GetDataSourceAsArray(string dataSourceFileName)
		{
			 DataContract.NotNull(dataSourceFileName, "dataSourceFileName");

			using (var sourceStream = new FileStream(dataSourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// Copies in 16 KB chunks until Read returns 0, so a file of any length ends up as
				// one array.
				byte[] buffer = new byte[1024 * 16];
				using (var memStream = new MemoryStream())
				{
					int cnt;
					while ((cnt = sourceStream.Read( buffer, 0, buffer.Length)) > 0)
					{
						memStream.Write(buffer, 0, cnt);
					}

					return memStream.ToArray();
				}
			}
		}
	}
}
