namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// The attributes and levels of an exercise.
    /// </summary>
    public class AttributeTable
    {
        /// <summary>
        /// Copy of source, or null when there is none.
        /// </summary>
        public static AttributeTable Create(AttributeTable source)
        {
            if (source == null)
                return null;
            return new AttributeTable();
        }
    }
}
