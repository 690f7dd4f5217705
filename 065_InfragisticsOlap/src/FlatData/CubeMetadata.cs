using System.Collections.Generic;
using System.Windows.Markup;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Represents flat data <see cref="CubeMetadata"/> instance.
    /// </summary>
    [ContentProperty("DimensionSettings")]
    public class CubeMetadata
    {
        #region Fields
        /// <summary>
        /// Created on first read. Because there is no setter, the XAML content property adds items
        /// to this list instead of assigning a new one.
        /// </summary>
        private List<DimensionMetadata> _dimensionSettings;
        #endregion // Fields
        #region Ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="CubeMetadata"/> class with the specified cube, number of rows and number of columns.
        /// </summary>
        /// <param name="cube">Cube that will handle the <see cref="CubeMetadata"/>.</param>
        /// <param name="dataRowsCount">Number of rows in the report. This determines the heigh of the <see cref="MetadataObjects"/> two-dimensional array.</param>
        /// <param name="dataColumnsCount">Number of columns in the report. This determines the width of the <see cref="MetadataObjects"/> two-dimensional array.</param>
        public CubeMetadata(ICube cube, long dataRowsCount, int dataColumnsCount)
            :this()
        {
            // Allocates rows × columns slots, all starting null. For example, 1000 rows by 5
            // columns gives 5000 slots. A negative count throws OverflowException.
            Cube = cube;
            MetadataObjects = new DataObjectMetadata[dataRowsCount, dataColumnsCount];
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CubeMetadata"/> class;
        /// </summary>
        public CubeMetadata()
        {
            // Chained from the other constructor as well, so these lists are never null. Cube and
            // MetadataObjects stay null when this constructor is used alone.
            LoadedDimensions = new List<string>();
            LoadedMeasures = new List<string>();
            DimensionNames = new List<string>();
            DimensionIndexes = new Dictionary<string, int>();
        }
        #endregion // Ctors

        #region Properties

        #region Public
        /// <summary>
        /// Gets or sets an <see cref="ICube"/> instance that <see cref="CubeMetadata"/> will handle.
        /// </summary>
        public ICube Cube { get; internal set; }

        /// <summary>
        /// Gets or sets a two-dimensional array of <see cref="DataObjectMetadata"/> instances.
        /// </summary>
        public DataObjectMetadata[,] MetadataObjects { get; internal set; }

        /// <summary>
        /// Gets a list of names of dimensions in the meta data.
        /// </summary>
        public List<string> DimensionNames { get; private set; }

        /// <summary>
        /// Gets a dictionary with indexes of dimensions grouped by the dimenion names.
        /// </summary>
        public Dictionary<string, int> DimensionIndexes { get; private set; }

        /// <summary>
        /// Gets a list of dimensions that are already loaded.
        /// </summary>
        public List<string> LoadedDimensions { get; private set; }

        /// <summary>
        /// Gets the measures that have been loaded.
        /// </summary>
        public List<string> LoadedMeasures { get; private set; }

        /// <summary>
        /// Gets or sets the name that is to be displayed in the user interface (UI) for the <see cref="CubeMetadata"/>.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the full name of the collection type used in the data source.
        /// </summary>
        public string DataTypeFullName { get; set; }

        internal bool PreserveMembersOrder { get; set; } = true;

        internal IList<string> MemberNames { get; set; }

        /// <summary>
        /// Gets or sets a list of <see cref="DimensionMetadata"/> object that this <see cref="CubeMetadata"/> is based on.
        /// </summary>
        public List<DimensionMetadata> DimensionSettings
        {
            get
            {
                if (_dimensionSettings == null) {
                    _dimensionSettings = new List<DimensionMetadata>();
                }
                return _dimensionSettings;
            }
        }
        #endregion // Public
        #endregion // Properties
    }
}
