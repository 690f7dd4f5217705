using System;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// These are the places an identifier can be resolved from, and GetContextScopes returns the
    /// ones that match a name.
    /// </summary>
    internal enum ContextScope
    {
        DataSources,
        Fields,
        Parent,
        Parameters,
        Global,
        Variables
    }

    internal enum FunctionCategory
    {
        Other,
        Math,
        Date,
        String,
        Aggregate
    }

    internal enum FunctionType
    {
        BuiltIn,
        UserDefined
    }
}
