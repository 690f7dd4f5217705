namespace SYSALIN.Toolkit
{
    /// <summary>The ways a target range is written; see IPRangeFormatter.</summary>
    public enum IPRangeType
    {
        Single,
        FromTo,
        Mask,
        CIDR,
        Wildcard,
        URL
    }
}
