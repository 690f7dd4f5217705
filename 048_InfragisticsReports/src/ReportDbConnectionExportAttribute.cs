/*
 * A MEF metadata attribute, allowed once per class, that passes IReportDbConnectionProvider as the
 * type to the ReportExportAttribute base constructor.
 */
namespace Infragistics.Reports
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ReportDbConnectionExportAttribute : ReportExportAttribute
    {
        public ReportDbConnectionExportAttribute()
            : base(typeof(IReportDbConnectionProvider)) { }
    }
}
