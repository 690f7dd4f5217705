// Stand-in for the XamDataTree control (data-tree assembly): a plain tree view of the items of its
// ItemsSource. With no node layouts, each node shows its item's first text property (its
// ToString when it has none) and takes its child nodes from the item's first collection
// property. No expansion settings, check boxes, editing or drag.
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
	public class XamDataTree : TreeView
	{
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new XamDataTreeNode();
		}

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is XamDataTreeNode;
		}

		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);
			XamDataTreeNode.Show((XamDataTreeNode)element, item);
		}
	}

	/// <summary>
	/// One node of the tree: its item's text as header, its item's child items below it.
	/// </summary>
	internal class XamDataTreeNode : TreeViewItem
	{
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new XamDataTreeNode();
		}

		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			return item is XamDataTreeNode;
		}

		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			base.PrepareContainerForItemOverride(element, item);
			Show((XamDataTreeNode)element, item);
		}

		/// <summary>
		/// Binds the node's header to the item's first text property and its items to the item's
		/// first collection property (a string is neither a child list nor split into one).
		/// </summary>
		internal static void Show(XamDataTreeNode node, object item)
		{
			if (item == null || item is string)
				return;

			PropertyInfo[] properties = item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToArray();
			PropertyInfo text = properties.FirstOrDefault(p => p.PropertyType == typeof(string));
			PropertyInfo children = properties.FirstOrDefault(p => p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType));
			if (text != null)
				node.SetBinding(HeaderProperty, new Binding(text.Name) { Source = item });
			if (children != null)
				node.SetBinding(ItemsSourceProperty, new Binding(children.Name) { Source = item });
		}
	}
}
