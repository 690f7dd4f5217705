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

        /// <summary>
        /// Gets or sets whether the source member becomes a dimension or a measure of the cube.
        /// </summary>
        public DimensionType DimensionType { get; set; }

        /// <summary>
        /// Gets the hierarchies that organize the members of this dimension; their levels are read from the whole item.
        /// </summary>
        public System.Collections.Generic.List<HierarchyDescriptor> HierarchyDescriptors
        {
            get { return _hierarchyDescriptors ?? (_hierarchyDescriptors = new System.Collections.Generic.List<HierarchyDescriptor>()); }
        }

        private System.Collections.Generic.List<HierarchyDescriptor> _hierarchyDescriptors;

        #endregion // Public
        #endregion // Properties
    }
}
