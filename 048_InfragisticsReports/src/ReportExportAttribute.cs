/*
 * MEF export attributes that mark plugin classes with a contract and an optional
 * ReportSearchPattern metadata value; the two sealed attributes fix the contract type to
 * IFontLoader or IReportDataSourceProvider.
 */
using System;
using System.ComponentModel.Composition;

namespace Infragistics.Reports
{
    /// <summary>
    /// MetadataAttribute makes public properties such as ReportSearchPattern part of the export's
    /// MEF metadata; the three protected constructors pass the contract name, the contract type, or
    /// both straight to ExportAttribute.
    /// </summary>
    [MetadataAttribute, AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class ReportExportAttribute : ExportAttribute
    {
        protected ReportExportAttribute(string contractName)
            : base(contractName)
        {
        }

        protected ReportExportAttribute(Type contractType)
            : base(contractType)
        {
        }

        protected ReportExportAttribute(string contractName, Type contractType)
            : base(contractName, contractType)
        {
        }

        public string ReportSearchPattern { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false), MetadataAttribute]
    public sealed class FontLoaderAttribute : ReportExportAttribute
    {
        public FontLoaderAttribute()
            : base(typeof(IFontLoader))
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false), MetadataAttribute]
    public sealed class ReportDataSourceExportAttribute : ReportExportAttribute
    {
        public ReportDataSourceExportAttribute()
            : base(typeof(IReportDataSourceProvider))
        {
        }
    }
}
