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
        Variables,
        Current,
        Parameter,
        Report,
        CurrentMember,
        Field,
        Grandparent,
        Internal,
        Null,
        This,
    }

    internal enum FunctionCategory
    {
        Other,
        Math,
        Date,
        String,
        Aggregate,
        Culture,
        DateTime = Date,
    }

    internal enum FunctionType
    {
        BuiltIn,
        UserDefined,
        Internal,
    }
}
