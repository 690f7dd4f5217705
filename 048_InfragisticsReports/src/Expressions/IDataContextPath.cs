/*
 * Describes a data-context path in three levels. The path lists elements; each element names a
 * data source and lists steps; and each step holds the data-context text, its parsed expression,
 * result and item types, an error flag and a processing scheme.
 */
using System.Collections.Generic;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
    internal interface IDataContextPath
    {
        IDataContextPathElement GetLastPathElement();

        IList<IDataContextPathElement> Path { get; }
    }

    internal interface IDataContextPathElement
    {
        string DataSourceName { get; }

        IList<IDataContextPathStep> Path { get; }
    }

    internal interface IDataContextPathStep
    {
        string DataContext { get; set; }

        Expression DataContextExpression { get; set; }

        bool HasErrors { get; set; }

        IType ResultType { get; set; }

        IType ItemType { get; set; }

        string DataSourceName { get; set; }

        IDataProcessingScheme DataProcessingScheme { get; set; }

        bool IsDataContextEqualsTo(IDataContextPathStep step);

        bool IsVariablesCurrentData();

        string GetFieldName();
    }
}
