namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides a way to define additional meta data for a dimension of a the OLAP cube.
    /// </summary>
    public class DimensionMetadata
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the name of the source property in the revenant items.
        /// </summary>
        public string SourcePropertyName { get; set; }

        /// <summary>
        /// Gets or sets the display name of this <see cref="DimensionMetadata"/>.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the display format of this <see cref="DimensionMetadata"/>.
        /// </summary>
        public string DisplayFormat { get; set; }

        #endregion // Public
        #endregion // Properties
    }
}
