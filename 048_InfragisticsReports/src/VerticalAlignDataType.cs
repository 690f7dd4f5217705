namespace Infragistics.Reports
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class VerticalAlignDataType // Infragistics.Reports.VerticalAlign
    {
        /// <summary>
        /// The data enum type instance.
        /// </summary>
        public static readonly Infragistics.Models.Data.DataEnumType Instance;

        /// <summary>
        /// Called when the class is initialized.
        /// </summary>
        static VerticalAlignDataType()
        {
            Instance = new Infragistics.Models.Data.DataEnumType("Infragistics.Reports", "VerticalAlign", typeof(VerticalAlign), (t) => (object)VerticalAlign.Top, false);
            Instance.Values.Capacity = 3;
            Instance.Values.Add(new Infragistics.Models.Data.DataEnumValue("Top", (int)VerticalAlign.Top));
            Instance.Values.Add(new Infragistics.Models.Data.DataEnumValue("Middle", (int)VerticalAlign.Middle));
            Instance.Values.Add(new Infragistics.Models.Data.DataEnumValue("Bottom", (int)VerticalAlign.Bottom));
        }
    }
}
