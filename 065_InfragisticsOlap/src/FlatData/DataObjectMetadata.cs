using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Provides an implementation for a model that is the container for the analysis that is being performed.
    /// </summary>
    public class DataObjectMetadata
    {
        #region Fields
        /// <summary>
        /// Created once and never replaced. Names are added through MemberNames.
        /// </summary>
        private readonly List<string> _memberNames = new List<string>();
        #endregion 

        #region Properties

        #region Public
        /// <summary>
        /// Gets or sets a <see cref="dynamic"/> type object that supports <see cref="ICube"/>.
        /// </summary>
        public object DataObject { get; internal set; }

        /// <summary>
        /// Gets a lsit of member names.
        /// </summary>
        public List<string> MemberNames
        {
            get
            {
                return _memberNames;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DimensionMetadata"/> supported by this <see cref="DataObjectMetadata"/>.
        /// </summary>
        public DimensionMetadata DimensionMetadata { get; internal set; }
        #endregion // Public
        #endregion // Properties
    }
}
