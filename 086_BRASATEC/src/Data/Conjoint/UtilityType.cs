namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// Kind of a utility run of an exercise. The archive types only carry the value across; no
    /// kind is named in the code base.
    /// </summary>
    public enum UtilityType
    {
    }
}
