using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a prefiltered member with the selected navigation paths to it.
    /// </summary>
    public class PrefilteredMemberInfo
    {
        /// <summary>
        /// Gets or sets the unique path of the member.
        /// </summary>
        /// <value>The unique path of the member.</value>
        public string UniqueName
        { get; set; }

        /// <summary>
        /// Gets or sets a value specifying whether the member is selected.
        /// </summary>
        /// <value><c>true</c> if the member is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        { get; set; }

        /// <summary>
        /// Gets or sets the child member.
        /// </summary>
        /// <value>The child member.</value>
        public PrefilteredMemberInfo Child
        { get; set; }

        /// <summary>
        /// Gets or sets the parent member.
        /// </summary>
        /// <value>The parent member.</value>
        public PrefilteredMemberInfo Parent
        { get; set; }
    }
}
