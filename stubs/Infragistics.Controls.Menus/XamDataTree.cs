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
		public XamDataTree()
		{
			// Every node passes the selector on to its own child nodes.
			this.ItemTemplateSelector = new NodeTemplateSelector();
		}

		/// <summary>
		/// A node's template: its item's first text property as header, its item's first collection
		/// property (a string is neither a child list nor split into one) as child items.
		/// </summary>
		private class NodeTemplateSelector : DataTemplateSelector
		{
			public override DataTemplate SelectTemplate(object item, DependencyObject container)
			{
				if (item == null || item is string)
					return null;

				PropertyInfo[] properties = item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToArray();
				PropertyInfo text = properties.FirstOrDefault(p => p.PropertyType == typeof(string));
				PropertyInfo children = properties.FirstOrDefault(p => p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType));
				FrameworkElementFactory header = new FrameworkElementFactory(typeof(TextBlock));
				header.SetBinding(TextBlock.TextProperty, text != null ? new Binding(text.Name) : new Binding());
				return new HierarchicalDataTemplate { VisualTree = header, ItemsSource = children != null ? new Binding(children.Name) : null };
			}
		}
	}
}
