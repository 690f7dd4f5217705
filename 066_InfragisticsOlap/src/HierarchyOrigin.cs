using System;

namespace Infragistics.Olap
{
    /// <summary>
    /// Flag values that can be combined, for example UserDefined | SystemInternal is 5;
    /// CubeAttribute and User are aliases of 2 and 1.
    /// </summary>
    [Flags]
    public enum HierarchyOrigin
    {
        UserDefined = 1,
        SystemEnabled = 2,
        SystemInternal = 4,
        CubeAttribute = SystemEnabled,
        User = UserDefined
    }
}
