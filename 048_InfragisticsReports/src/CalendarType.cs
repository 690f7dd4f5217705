namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the type of the calendar system
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum CalendarType {
        
        /// <summary>
        /// The members below with no comment go by their names only. The list order sets their
        /// numeric values, so new members must be added at the end to keep stored values valid.
        /// </summary>
        Default,
        
        Gregorian,
        
        /// <summary>
        /// 'Arabic' version of the Gregorian calendar.
        /// </summary>
        GregorianArabic,
        
        /// <summary>
        /// 'Middle East French' version of the Gregorian calendar.
        /// </summary>
        GregorianMiddleEastFrench,
        
        /// <summary>
        /// 'Transliterated English' version of the Gregorian calendar.
        /// </summary>
        GregorianTransliteratedEnglish,
        
        /// <summary>
        /// 'Transliterated French' version of the Gregorian calendar.
        /// </summary>
        GregorianTransliteratedFrench,
        
        /// <summary>
        /// 'US English' version of the Gregorian calendar.
        /// </summary>
        GregorianUsEnglish,
        
        /// <summary>
        /// The Hebrew, Japanese, Korean and ThaiBuddist members have no further meaning set here.
        /// </summary>
        Hebrew,
        
        /// <summary>
        ///  Hijri calendar.
        /// </summary>
        Hijri,
        
        Japanese,
        
        Korean,
        
        ThaiBuddist,
    }
}
