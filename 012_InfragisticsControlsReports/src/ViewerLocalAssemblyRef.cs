/// <summary>
/// Holds one constant: the base text of the viewer assembly's description.
/// </summary>
internal static class ViewerLocalAssemblyRef
{
    internal const string AssemblyDescriptionBase = "Reporting Viewer Control for .NET";
}
