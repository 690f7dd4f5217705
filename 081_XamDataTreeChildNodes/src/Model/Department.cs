/*
 * A department record holding an identifier and a display name as plain strings.
 */
namespace XamDataTreeChildNodes.Model
{
    public class Department
    {
        public string DepId { get; set; }
        public string DepName { get; set; }
    }
}
