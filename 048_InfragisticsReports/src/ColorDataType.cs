/*
 * Converts Color values to and from strings for the data model. ValueFromString goes through the
 * Color constructor, so text with a space becomes "Transparent". ValueToString uses
 * Color.ToString, which gives empty text for a default Color.
 */
namespace Infragistics.Reports
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    
    
    internal class ColorDataType : DataPrimitiveType<Color>
    {
        #region Constructors

        public ColorDataType()
        {
        }

        public ColorDataType(Color defaultValue)
            : base(defaultValue)
        {
        }

        #endregion // Constructors    
        
        /// <summary>
        /// Shared instance passed as the type of the color properties on Cell, Chart and
        /// ChartLegend.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification="Is immutable")]
        public static readonly ColorDataType Instance = new ColorDataType();

        #region Methods

        protected override Color ValueFromString(string str)
        {
            DataContract.NotNull(str, nameof(str));
            return new Color(str);
        }

        protected override string ValueToString(Color value)
        {
            return value.ToString();
        }
        #endregion // Methods
    }
}
