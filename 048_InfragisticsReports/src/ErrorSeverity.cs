namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Describes the severity of the error. A 'Fatal' Error would stop the report build process. Otherwise, it is considered a warning and the report build process continues.
    /// </summary>
    [global::System.Serializable()]
    public enum ErrorSeverity {
        
        /// <summary>
        /// Fatal stops the report build, and Warning lets it continue.
        /// </summary>
        Fatal,
        
        Warning,
        Error,
        ReportGenerationFailed,
    }
}
