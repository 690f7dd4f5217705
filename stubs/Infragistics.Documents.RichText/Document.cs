// Written for the rich-text document model's missing document and node types (RichTextDocument, NodeBase,
// DocumentRootNode, BodyNode, ParagraphNode, NodeCollection) and the document/paragraph settings that 072 and 073
// build. The document is a tree of nodes under its root node, which also owns the styles.
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// A rich-text document.
	/// </summary>
	public class RichTextDocument
	{
		private static int _lastInstanceId;

		private readonly int _instanceId;
		private readonly DocumentRootNode _rootNode;
		private readonly KeyedCollectionChangeManager<RichTextStyleCollection, RichTextStyleBase> _stylesChangeManager = new KeyedCollectionChangeManager<RichTextStyleCollection, RichTextStyleBase>();

		public RichTextDocument()
		{
			_instanceId = Interlocked.Increment(ref _lastInstanceId);
			_rootNode = new DocumentRootNode(this);
		}

		/// <summary>
		/// Gets the root node of the document.
		/// </summary>
		public DocumentRootNode RootNode
		{
			get { return _rootNode; }
		}

		/// <summary>
		/// A number that no other document of this process has.
		/// </summary>
		internal int InstanceId
		{
			get { return _instanceId; }
		}

		/// <summary>
		/// Records the styles added to or removed from the document.
		/// </summary>
		internal ChangeManagerBase StylesChangeManager
		{
			get { return _stylesChangeManager; }
		}
	}

	/// <summary>
	/// A node of a document tree.
	/// </summary>
	public abstract class NodeBase
	{
		/// <summary>
		/// Gets the node that holds this one, or null.
		/// </summary>
		public NodeBase Parent { get; internal set; }

		/// <summary>
		/// Gets the root node above this node (or this node), or null when it is not in a document.
		/// </summary>
		public virtual DocumentRootNode RootNode
		{
			get { return this.Parent == null ? null : this.Parent.RootNode; }
		}
	}

	/// <summary>
	/// The child nodes of a node.
	/// </summary>
	public class NodeCollection : IEnumerable<NodeBase>
	{
		private readonly NodeBase _owner;
		private readonly List<NodeBase> _nodes = new List<NodeBase>();

		internal NodeCollection(NodeBase owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Adds a node that is in no other node yet.
		/// </summary>
		public void Add(NodeBase node)
		{
			CoreUtilities.ValidateNotNull(node, "node");
			if (node.Parent != null)
				throw new System.ArgumentException("The node is already a child of another node.", "node");

			_nodes.Add(node);
			node.Parent = _owner;
		}

		public IEnumerator<NodeBase> GetEnumerator()
		{
			return _nodes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _nodes.GetEnumerator();
		}
	}

	/// <summary>
	/// The root node of a document: its body, its settings and its styles.
	/// </summary>
	public class DocumentRootNode : NodeBase
	{
		private readonly RichTextDocument _document;
		private readonly BodyNode _body;
		private readonly RichTextStyleCollection _styles;

		/// <summary>
		/// Listeners of the styles of this document, by style id.
		/// </summary>
		internal readonly StyleListenersManager _styleListeners = new StyleListenersManager();

		internal DocumentRootNode(RichTextDocument document)
		{
			_document = document;
			_body = new BodyNode();
			_body.Parent = this;
			_styles = new RichTextStyleCollection();
			_styles.Owner = this;
		}

		public override DocumentRootNode RootNode
		{
			get { return this; }
		}

		public RichTextDocument Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Gets the node that holds the content of the document.
		/// </summary>
		public BodyNode Body
		{
			get { return _body; }
		}

		/// <summary>
		/// Gets or sets the settings of the document; null until one is set.
		/// </summary>
		public DocumentSettings Settings { get; set; }

		/// <summary>
		/// Gets the styles of the document.
		/// </summary>
		public RichTextStyleCollection Styles
		{
			get { return _styles; }
		}
	}

	/// <summary>
	/// The node that holds the paragraphs and tables of a document.
	/// </summary>
	public class BodyNode : NodeBase
	{
		private readonly NodeCollection _childNodes;

		public BodyNode()
		{
			_childNodes = new NodeCollection(this);
		}

		public NodeCollection ChildNodes
		{
			get { return _childNodes; }
		}
	}

	/// <summary>
	/// A paragraph.
	/// </summary>
	public class ParagraphNode : NodeBase
	{
		private string _text = string.Empty;

		/// <summary>
		/// Replaces the content of the paragraph with the text.
		/// </summary>
		public void SetText(string text)
		{
			_text = text ?? string.Empty;
		}

		/// <summary>
		/// The text of the paragraph.
		/// </summary>
		internal string Text
		{
			get { return _text; }
		}
	}

	/// <summary>
	/// Settings of a whole document.
	/// </summary>
	public class DocumentSettings
	{
		/// <summary>
		/// Gets or sets the paragraph settings that paragraphs use where they set nothing else.
		/// </summary>
		public ParagraphSettings DefaultParagraphSettings { get; set; }
	}

	/// <summary>
	/// Settings of paragraphs; a property left null is not set.
	/// </summary>
	public class ParagraphSettings
	{
		public ParagraphSpacingSettings Spacing { get; set; }

		public bool? WordWrap { get; set; }
	}

	/// <summary>
	/// Line spacing and the space before and after paragraphs; a property left null is not set.
	/// </summary>
	public class ParagraphSpacingSettings
	{
		public LineSpacing LineSpacing { get; set; }

		public ParagraphVerticalSpacing AfterParagraph { get; set; }

		public ParagraphVerticalSpacing BeforeParagraph { get; set; }
	}

	/// <summary>
	/// The height of the lines of a paragraph.
	/// </summary>
	public class LineSpacing
	{
		public LineSpacing(Extent height, ExtentRule rule)
		{
			this.Height = height;
			this.Rule = rule;
		}

		public Extent Height { get; private set; }

		public ExtentRule Rule { get; private set; }
	}

	/// <summary>
	/// The space before or after a paragraph.
	/// </summary>
	public class ParagraphVerticalSpacing
	{
		public ParagraphVerticalSpacing(Extent spacing)
		{
			this.Spacing = spacing;
		}

		public Extent Spacing { get; private set; }
	}
}
