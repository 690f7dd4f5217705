namespace Infragistics.Reports
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class ChartTypeDataType
    {
        public static readonly DataEnumType Instance = new DataEnumType(
            Namespace.Name,
            "ChartType",
            typeof(ChartType),
            t => { return ChartType.Column; },
            false);
        
        static ChartTypeDataType()
        {
            Instance.Values.Capacity = 5;
            Instance.Values.Add(new DataEnumValue(nameof(ChartType.Column), 0));
            Instance.Values.Add(new DataEnumValue(nameof(ChartType.Area), 1));
            Instance.Values.Add(new DataEnumValue(nameof(ChartType.Line), 2));
            Instance.Values.Add(new DataEnumValue(nameof(ChartType.FinancialOHLC), 3));
            Instance.Values.Add(new DataEnumValue(nameof(ChartType.FinancialCandlestick), 4));
        }
    }
}
