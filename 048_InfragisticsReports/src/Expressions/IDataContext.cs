/*
 * Contracts for walking nested data. Each IDataContext holds a collection, its current item and
 * index, enumeration flags, a parent link and an integer Path. It can fetch a field value and
 * cache values keyed by expression. IControlProcessorContext bundles an array of such contexts
 * with the Aditive flag.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
    internal interface IControlProcessorContext
    {
        IDataContext[] Context { get; }

        bool Aditive { get; }
    }

    internal interface IDataContext
    {
        IDataProcessingScheme DataPlan { get; set; }

        IEnumerable Collection { get; set; }

        int CurrentItemIndex { get; set; }

        object CurrentItem { get; set; }

        bool EnumerationStarted { get; set; }

        bool EnumerationFinished { get; set; }

        IDataContext Parent { get; set; }

        List<int> Path { get; }

        object GetValue(string fieldName, bool onParent, bool scaleUp);

        void AddCachedValue(object expression, object value);

        bool TryGetCachedValue(object expression, out object value);
    }

    /// <summary>
    /// Declares the same three members as IDataContext, but IDataContext does not inherit it, so an
    /// IDataContext cannot be passed where this type is expected.
    /// </summary>
    internal interface IReportDataSourceAccessor
    {
        object GetValue(string fieldName, bool onParent, bool scaleUp);

        void AddCachedValue(object expression, object value);

        bool TryGetCachedValue(object expression, out object value);
    }
}
