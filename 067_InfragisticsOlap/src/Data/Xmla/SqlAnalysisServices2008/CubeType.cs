namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Kind of the cube object; Unknown covers values not otherwise mapped.
    /// </summary>
    public enum CubeType
    {
        /// <summary>
        /// Cube type
        /// </summary>
        Cube,

        /// <summary>
        /// Dimension type
        /// </summary>
        Dimension,

        /// <summary>
        /// Unknown or undetermined CubeType
        /// </summary>
        Unknown,

        /// <summary>
        /// Linked cube type
        /// </summary>
        LinkCube
    }
}
