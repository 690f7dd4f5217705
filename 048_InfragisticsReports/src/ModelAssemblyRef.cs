/// <summary>
/// Holds the base assembly description text as a compile-time constant.
/// </summary>
internal static class ModelAssemblyRef
{
    internal const string AssemblyDescriptionBase = "Reporting Core Library for WPF";
}
