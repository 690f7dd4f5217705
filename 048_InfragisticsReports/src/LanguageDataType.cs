/*
 * Maps Language values to and from strings for the data model: reading wraps the raw string in a
 * new Language, writing emits its Value rather than the DisplayValue the converter shows.
 */
namespace Infragistics.Reports
{
    using Infragistics.Models.Data;


    internal sealed class LanguageDataType : DataPrimitiveType<Language>
    {
        /// <summary>
        /// Shared instance, built without a default language, that Label's LanguageProperty uses as
        /// its data type.
        /// </summary>
        internal static readonly LanguageDataType Instance = new LanguageDataType();

        internal LanguageDataType() { }

        internal LanguageDataType( Language defaultLanguage )
            : base( defaultLanguage )
        {
        }

        protected override Language ValueFromString( string str )
        {
            DataContract.NotNull( str, "str" );

            return new Language( str );
        }

        protected override string ValueToString( Language value )
        {
            return value.Value;
        }
    }
}
