/*
 * Visitor and post-processing contracts for report items. IReportItemVisitor gets enter and leave
 * calls for ten item types, parameterless overloads and a cancellation provider; a variant adds
 * TotalPages. IPostProcessor handles items one at a time and exposes serialized data sources keyed
 * by Guid.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Reports.Instance
{
    /// <summary>
    /// IVisitor here resolves to Infragistics.Reports.Instance.IVisitor, whose T must be a
    /// ReportItem, not the Expressions visitor.
    /// </summary>
    internal interface IReportItemVisitor : IVisitor<Fragment>, IVisitor<Page>, IVisitor<Section>,
                                            IVisitor<Label>, IVisitor<Table>, IVisitor<TableRecord>,
                                            IVisitor<TableRecordField>, IVisitor<Image>, IVisitor<HorizontalLine>, IVisitor<Chart>
    {
        void VisitEnter();
        void VisitLeave();

        ICancelationProvider CancelationProvider { get; set; }
    }

    internal interface IReportItemVisitorWithTotalPages : IReportItemVisitor
    {
        int TotalPages { get; set; }
    }

    internal interface IPostProcessableElement
    {
        void Process(IPostProcessor visitor);
    }

    internal interface IPostProcessor
    {
        void PostProcessReportItem(ReportItem reportItem);

        IDictionary<Guid, byte[]> SerializedDataSources { get; }

        bool PostProcessingRequired { get; }
    }
    

}
