namespace Hierchical.Model
{
    /// <summary>
    /// Enum for Employee type
    /// </summary>
    public enum EmployeType
    {
        /// <summary>
        /// Admin is the default value for a new EmployeType.
        /// </summary>
        Admin,
        Academic
    }
}
