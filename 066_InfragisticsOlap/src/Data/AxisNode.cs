using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents a member in a hierarchy.
    /// </summary>
    public class AxisNode : IAxisNode
    {
        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="AxisNode"/> class.</summary>
        public AxisNode()
        {
            // Children starts empty and is never replaced, so it is never null. SetParent edits it
            // through other nodes.
            this.Children = new List<IAxisNode>();
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets the parent element of this member in a hierarchy.
        /// </summary>
        public IAxisNode ParentNode
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns all child members of this element in a hierarchy.
        /// </summary>
        public IList<IAxisNode> Children
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the <see cref="IMember"/> of the node.
        /// </summary>
        public IMember Member
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the index of a tuple in the <see cref="IMember"/> of the node.
        /// </summary>
        public int TupleIndex
        {
            get;
            set;
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Sets the parent for this node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="postOrder">Indicates whether the node should be inserted at the beginning of the collection.</param>
        public void SetParent(IAxisNode parentNode, bool postOrder)
        {
            // Reference comparison: calling again with the current parent does nothing, even with
            // a different postOrder, so the node keeps its position.
            if (this.ParentNode != parentNode)
            {
                if (this.ParentNode != null)
                {                    
                    // The node is detached from the old parent first, so it is never in two
                    // Children lists.
                    this.ParentNode.Children.Remove(this);
                }

                this.ParentNode = parentNode;

                if (postOrder)
                {
                    // Inserting at the front reverses arrival order: attaching A then B with
                    // postOrder true gives [B, A]. parentNode must not be null here.
                    this.ParentNode.Children.Insert(0, this);
                }
                else
                {
                    this.ParentNode.Children.Add(this);
                }
            }
        }

        #endregion // Methods
    }
}
