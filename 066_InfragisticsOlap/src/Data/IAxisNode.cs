using System.Collections.Generic;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents an axis node.
	/// </summary>
	public interface IAxisNode
	{
		/// <summary>
		/// Gets the parent node.
		/// </summary>
		IAxisNode ParentNode { get; }

		/// <summary>
		/// Gets a collection of children.
		/// </summary>
		IList<IAxisNode> Children { get; }

		/// <summary>
		/// Gets or sets the member.
		/// </summary>
		IMember Member { get; set; }

		/// <summary>
		/// Gets/sets tuple index.
		/// </summary>
		int TupleIndex { get; set; }

		/// <summary>
		/// Sets parent node for current node while inserting it at the specified position.
		/// </summary>
		void SetParent(IAxisNode parentNode, bool postOrder);
	}
}
