/*
 * Keeps serialized data sources as byte arrays, added and fetched by a Guid identifier.
 */
using Infragistics.Reports.Instance;
using System;
using System.Linq.Expressions;

namespace Infragistics.Reports.Engine
{
    internal interface ISerializedDataSourcesManager : IEngineService
    {
        void AddDataSource(Guid dataSourceId, byte[] serializedDataSource);
        byte[] GetDataSource(Guid dataSourceId);
    }
}
