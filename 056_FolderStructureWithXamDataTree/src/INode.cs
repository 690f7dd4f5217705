/*
 * Tree-node contract: id, name, nullable selection state, child list, and two flags telling node
 * kinds apart.
 */
using System.Collections.Generic;
namespace FolderStructureWithXamDataTree
{
    public interface INode
    {
        int Id { get; set; }

        string Name { get; set; }

        bool IsMenu { get; }

        bool IsPermission { get; }

        bool? IsSelected { get; set; }

        List<INode> ChildItems { get; set; }
    }
}
