// Stands in for the OLAP core's cube interface, which no folder of the first commit holds.
using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
    public interface ICube : IOlapElement
    {
        string Description { get; }
        OlapElementCollection<IMeasure> Measures { get; }
        OlapElementCollection<IDimension> Dimensions { get; }
        OlapElementCollection<IMeasureGroup> MeasureGroups { get; }
        Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions { get; }
    }
}
