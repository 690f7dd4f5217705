using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Infragistics.Reports.Engine.Data
{
    /// <summary>
    /// Used to identify the set of properties for a dynamic type
    /// </summary>
    internal class DynamicTypeSignature
    {
#region Members

        private readonly IDictionary<string, PropertySignature> _properties;

#endregion Members

#region Constructor

        /// <summary>
        /// Builds a signature based on the specified schema
        /// </summary>
        /// <param name="schema"></param>
        internal DynamicTypeSignature(IEnumerable<DataRow> schema)
        {
            // Escaped names are collected by this helper across all columns, so two raw column
            // names that escape to the same property name are reported once the loop ends.
            PropertyNameHelper escapedHelper = new PropertyNameHelper();

            _properties = new Dictionary<string, PropertySignature>();

            foreach (var row in schema)
            {
                // The escaped name, not the raw column name, is the dictionary key and the
                // property name; a column whose escaped name is null or empty aborts the whole
                // signature.
                string propertyName = escapedHelper.GetEscapedName((string)row["ColumnName"]);

                if (String.IsNullOrEmpty(propertyName))
                {
                    throw new InvalidOperationException(Infragistics.Reports.Engine.SR.InvalidFieldNameErrorMsg);
                }

                var columnType = (Type)row["DataType"];
                bool allowNull = (bool)row["AllowDbNull"];

                // Nullable value columns become Nullable<T>, so an int column that allows DBNull
                // yields a Nullable<int> property; reference types stay as they are since they
                // already accept null.
                var propertyType = (allowNull && columnType.IsValueType)
                                   ? typeof(Nullable<>).MakeGenericType(new[] { columnType })
                                   : columnType;

                // The indexer assignment overwrites rather than throws, so a repeated escaped name
                // keeps the last column's type until the helper check below rejects the set.
                _properties[propertyName] = new PropertySignature
                                                {
                                                    Name = propertyName,
                                                    Type = propertyType
                                                };
            }

            string escapedHelperName;
            // Runs after every column has been escaped, because a clash can only be seen once all
            // names are known.
            if (!escapedHelper.IsValidPropertySet(out escapedHelperName))
            {
                throw new DuplicateNameException(Infragistics.Reports.SR.DuplicateEscapedFieldsErrorMsg(escapedHelperName));
            }
        }

#endregion Constructor

#region Properties

        /// <summary>
        /// Gets the list of properties in the signature
        /// </summary>
        internal IEnumerable<PropertySignature> Properties
        {
            get { return _properties.Values; }
        }

#endregion Properties

#region Methods

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR ignores order, so two signatures with the same properties in a different column
            // order hash alike, matching Equals, which also ignores order; an empty signature
            // hashes to 0.
            return Enumerable.Aggregate(Properties, 0, (r, p) => r ^ p.GetHashCode());
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            var other = obj as DynamicTypeSignature;

            // Passes a DynamicTypeSignature, so the internal typed overload below is chosen, not
            // this one again.
            return other != null && Equals(other);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Describes this object
        /// </summary>
        /// <returns>The string description. Example: {Name: System.String, Price: System.Decimal}</returns>
        public override string ToString()
        {
            // The first property is written without a separator and later ones get ", " before
            // them; an empty signature gives "{}".
            return "{" + Enumerable.Aggregate(Properties, string.Empty, (r, p) =>
                                                                        String.IsNullOrEmpty(r)
                                                                        ? p.ToString()
                                                                        : r + ", " + p) + "}";
        }

#endregion Overrides

#region Private Members

        /// <summary>
        /// Implements IEquatable on the specified signature
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        internal bool Equals(DynamicTypeSignature other)
        {
            // Make sure that all of the properties in the object
            // are present and are of the same type
            return _properties.Count == other._properties.Count &&
                   Enumerable.All(Properties, propertySignatrure => other._properties.ContainsKey(propertySignatrure.Name) &&
                                               propertySignatrure.Equals(other._properties[propertySignatrure.Name]));
        }

#endregion Private Members
    }
}
