namespace SYSALIN.NA5.UI
{
    /// <summary>The help subsystem's view model; no screen reads from it yet.</summary>
    public class HelpSubsystemVM : VMBase
    {
    }
}
