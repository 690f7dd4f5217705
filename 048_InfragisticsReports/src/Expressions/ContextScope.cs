/*
 * Three expression enums: context scopes, function categories and function kinds. Each starts at
 * 0, so an unset field reads as DataSources, Other or BuiltIn respectively.
 */
using System;

namespace Infragistics.Reports.Expressions
{
    internal enum ContextScope
    {
        DataSources,
        Fields,
        Parent,
        Parameters,
        Global,
        Variables,
        Current,
        Report,
        CurrentMember,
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
    }

    internal enum FunctionType
    {
        BuiltIn,
        UserDefined,
        Internal,
    }
}
