namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Which members of the items become dimensions and measures of a flat-data cube.
    /// </summary>
    public enum DimensionsGenerationMode
    {
        /// <summary>
        /// Every public property of the item type.
        /// </summary>
        Property,

        /// <summary>
        /// Only the members named in the cube's <see cref="DimensionMetadata"/> settings.
        /// </summary>
        Metadata,

        /// <summary>
        /// The properties and the members named in the metadata (dynamic members included).
        /// </summary>
        Mixed,

        /// <summary>
        /// The same as <see cref="Mixed"/>.
        /// </summary>
        All = Mixed
    }

    /// <summary>
    /// What a member named in a <see cref="DimensionMetadata"/> becomes.
    /// </summary>
    public enum DimensionType
    {
        Dimension,
        Measure
    }
}
