/*
 * Leaf node carrying an extra Code string; reports IsPermission true, and its ChildItems always
 * reads null while assignments are silently ignored.
 */
using System.Collections.Generic;
namespace FolderStructureWithXamDataTree
{
    public class clsSubItem : INode
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool? IsSelected { get; set; }

        public bool IsMenu { get { return false; } }

        public bool IsPermission { get { return true; } }

        public List<INode> ChildItems { get { return null; } set { } }
    }
}
