namespace Infragistics.Controls.Editors
{
    /// <summary>Specifies the hidden symbol display mode.</summary>
    public enum HiddenSymbolDisplayMode
    {
        /// <summary>Do not display hidden symbols.</summary>
        DoNotDisplay,
        /// <summary>Display all hidden symbols.</summary>
        DisplayAllHiddenSymbols
    }
}
