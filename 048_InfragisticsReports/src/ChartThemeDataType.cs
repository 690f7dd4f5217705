namespace Infragistics.Reports
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class ChartThemeDataType
    {
        public static readonly DataEnumType Instance = new DataEnumType(
            Namespace.Name,
            "ChartTheme",
            typeof(ChartTheme),
            t => { return ChartTheme.Aquarius; },
            false);
        
        static ChartThemeDataType()
        {
            Instance.Values.Capacity = 10;
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Aquarius), 0));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.LucidDream), 1));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Luminol), 2));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Nautilus), 3));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Neon), 4));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Peach), 5));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.Pumpkin), 6));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.RedPlanet), 7));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.RoyaleVelvet), 8));
            Instance.Values.Add(new DataEnumValue(nameof(ChartTheme.ThemePark), 9));
        }
    }
}
