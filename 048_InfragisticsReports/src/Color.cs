/*
 * Holds one color as a text string in an immutable value type. Input that contains a space is
 * replaced by "Transparent". Equality, hashing and ToString all work from that stored string.
 */
namespace Infragistics.Reports
{
    using Infragistics.Models.Data;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    
    
    [TypeConverter(typeof(ColorConverter))]
    internal struct Color
    {
        public Color(string value)
        {
            DataContract.NotNull(value, nameof(value));
            // "Light Blue" splits into two parts and becomes "Transparent", while "Black" splits
            // into one part and is kept as given.
            string[] splits = value.Split(' ');
            if (splits.Length != 1)
            {
                _value = "Transparent";
            }
            else
            {
                _value = value;
            }
        }
        
        private readonly string _value;
        
        public string Value
        {
            get
            {
                return _value;
            }
        }
        
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "..")]
        public static Color Empty = new Color();
        
        public static bool operator ==(Color first, Color second)
        {
            return (first.Value == second.Value);
        }
        
        public static bool operator !=(Color first, Color second)
        {
            return (first.Value != second.Value);
        }

        #region Methods

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // Only a boxed Color can match; any other type returns false before the strings are
            // compared.
            if (obj.GetType() != typeof(Color))
            {
                return false;
            }
            return this == (Color)obj;
        }
        
        public override string ToString()
        {
            return _value != null ? _value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }
        #endregion Methods
    }
}
