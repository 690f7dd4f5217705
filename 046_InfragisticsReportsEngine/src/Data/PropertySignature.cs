using System;

namespace Infragistics.Reports.Engine.Data
{
    /// <summary>
    /// Property Signature
    /// </summary>
    internal class PropertySignature
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        internal string Name { get; set; }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        internal Type Type { get; set; }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Include the name and the type in the signature
            return Type == null || Type.FullName == null
                       ? Name.GetHashCode()
                       : Name.GetHashCode() ^ Type.FullName.GetHashCode();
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
            // Passes a PropertySignature, so the internal typed overload is chosen, not this one
            // again.
            var signature = obj as PropertySignature;

            return signature != null && Equals(signature);
        }

        #region Overrides

        /// <summary>
        /// Describes this PropertySignature
        /// </summary>
        /// <returns>An example: "Price: System.Decimal"</returns>
        public override string ToString()
        {
            // Throws if Type is null, unlike GetHashCode, which tolerates a null Type.
            return Name + ": " + Type.FullName;
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// equals operator
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        internal bool Equals(PropertySignature other)
        {
            // Types are compared by reference, while GetHashCode uses Type.FullName; equal objects
            // therefore still hash alike.
            return Name == other.Name && Type == other.Type;
        }
    }
}
#endregion
