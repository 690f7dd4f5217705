namespace Misc
{
    public enum FixingState
    {
        Unknown,
        InProgress,
        Fixed,
        CanNotBeFixed
    }

    public enum FixingPriority
    {
        High,
        Medium,
        Low
    }

    /// <summary>Where the knowledge-base entry for a fix comes from.</summary>
    public enum KBType
    {
        None,
        VelteNix,
        User,
        System
    }
}
