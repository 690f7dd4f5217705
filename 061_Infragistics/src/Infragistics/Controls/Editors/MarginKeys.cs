namespace Infragistics.Controls.Editors
{
    /// <summary>Keys that identify the built-in margins of a view.</summary>
    public static class MarginKeys
    {
        /// <summary>Identifies the horizontal ruler margin.</summary>
        public const string HorizontalRulerMargin = "###HorizontalRulerMargin";
        /// <summary>Identifies the vertical ruler margin.</summary>
        public const string VerticalRulerMargin = "###VerticalRulerMargin";
    }
}
