/*
 * Branch node in the tree: reports IsMenu true and IsPermission false, and keeps a settable child
 * list that starts null.
 */
using System.Collections.Generic;

namespace FolderStructureWithXamDataTree
{
    public class clsItem : INode
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool? IsSelected { get; set; }

        public List<INode> ChildItems { get; set; }
        
        public bool IsMenu { get { return true; } }

        public bool IsPermission { get { return false; } }


    }
}
