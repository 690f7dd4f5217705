using System;
using Infragistics.Models.Data;

namespace Infragistics.Models.Presentation
{
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// This object holds the attributes used when rendering a <see cref="DataObject"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public class RenderMetadata : DataObject
    {
        
        #region Properties
        
            // BEGIN: IsViewContainer (Core)
            
		    /// <summary>
		    /// Gets a boolean value which indicates if the specified instance is a view container.
		    /// </summary>
            public bool IsViewContainer { get; set; }

            // END: IsViewContainer (Core)
        
        #endregion // Properties
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderMetadata"/>.
        /// </summary>
		public RenderMetadata()
            : 
                base()
        {
        }
        
        /// <summary>
        /// Gets the data type information for this instance.
        /// </summary>
        /// <returns>An instance of <see cref="DataType"/>.</returns>
        public override DataType GetDataType()
        {
            return RenderMetadata.DataTypeInstance;
        }
        
        #region DataType
        
        /// <summary>
        /// Defines metadata for the <see cref="RenderMetadata"/> type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Presentation", 
            "RenderMetadata", 
            DataTypeKind.Object, 
            typeof(RenderMetadata), 
            typeof(DataObject), 
            (Type[])null, 
            (DataType t) => new RenderMetadata(), 
            null,
            null);
        
        #endregion // DataType
    }
}
