namespace Infragistics.Windows.Ime
{
    /// <summary>Specifies the ClauseAdornmentStyle a to an IME composition string.</summary>
    internal enum ImeClauseAdornmentStyle
    {
        /// <summary>Indicates no adornment, however the text will still have a background to indicate the selected clause.</summary>
        None,
        /// <summary>Indicates a solid line under the clause.</summary>
        SolidLine,
        /// <summary>Indicates a solid thick line under the clause.</summary>
        SolidThickLine,
        /// <summary>Indicates a dotted line under the clause.</summary>
        DottedLine,
        /// <summary>Indicates a wavy line under the clause.</summary>
        WavyLine
    }
}
