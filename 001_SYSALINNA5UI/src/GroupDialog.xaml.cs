/*
 * Lets the user choose and order grouping names. The tree holds the chosen names as a chain, each
 * node nested as the first child of the one before it, and the list box holds the rest of the full
 * set. Dragging moves names between the two or reorders the chain, and the shared ds field tells
 * each drop handler where the drag began. After each change tree_Changed rebuilds TreeItems from
 * the chain and refills the level combo, whose choice highlights that many nodes from the root. Ok
 * copies the chain into GroupVM.GroupList and keeps the chosen level.
 */
namespace SYSALIN.NA5.UI
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Media;

	#endregion Namespaces

	public partial class GroupDialog : Window
	{
		/// <summary>
		/// Every name on offer; the list box is rebuilt from it on load and on Reset.
		/// </summary>
		List<string> _fullGroup;
		/// <summary>
		/// Names that form the starting chain, in order, on load and on Reset.
		/// </summary>
		List<string> _defaultGroup;
		Point _OriginalPos;
		DataObject data;
		int _DragElement;

		/// <summary>
		/// Visual that follows the cursor during a drag; dragingrid_PreviewDragOver moves it.
		/// </summary>
		DragAdorner _Adorner;
		AdornerLayer _Layer;
		/// <summary>
		/// Deepest node of the chain; a name dropped from the list onto empty tree space is added
		/// beneath it.
		/// </summary>
		TreeViewItem _LastTreeViewItem;
		System.Collections.ObjectModel.ObservableCollection<string> listItems;
		ContextMenu TreeContextMenu;
		/// <summary>
		/// Headers of the chain from root to leaf, rebuilt by tree_Changed; SelectedItems and the
		/// delete limit both read it.
		/// </summary>
		List<string> TreeItems = new List<string>();

		public GroupVM GroupVM { get; set; }

		/// <summary>
		/// Takes FullGroupList as every available name and GroupList as the starting chain, and
		/// keeps the model so Ok can write the result back.
		/// </summary>
		public GroupDialog(GroupVM groupVM)
			: this(groupVM.FullGroupList, groupVM.GroupList)
		{
			GroupVM = groupVM;
		}

		public GroupDialog(IEnumerable<string> fullGroup, IEnumerable<string> defaultGroup)
		{
			// Both lists are copied, so edits in the dialog do not change the caller's sequences.
			_fullGroup = new List<string>(fullGroup);

			var copy = new List<string>(defaultGroup);
			copy.Remove("ID");
			_defaultGroup = new List<string>(defaultGroup);

			InitializeComponent();
		}

		private void InitContextMenu()
		{
			TreeContextMenu = new ContextMenu();
			MenuItem mi = new MenuItem();
			TreeContextMenu.Items.Add(mi);
			mi.Header = "_Delete";
			mi.Click += new RoutedEventHandler(DeleteMenu_Click);
			tree.ContextMenu = TreeContextMenu;
		}

		private void DeleteMenu_Click(object sender, RoutedEventArgs e)
		{
			Delete_From_Tree();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			InitTreeAndList();
			InitDragAndDrop();
			InitContextMenu();
		}

		/// <summary>
		/// Rebuilds both controls from the constructor's lists, so Reset discards every drag. Each
		/// default name found in the full set becomes a node and leaves the list. A default name
		/// missing from the full set, or repeated, is skipped because it is no longer in
		/// listItemsList. Example: full [a,b,c,d] and default [c,a,x] give the chain c→a and the
		/// list [b,d].
		/// </summary>
		private void InitTreeAndList()
		{
			List<String> listItemsList = new List<string>(_fullGroup);

			tree.Items.Clear();
			List<TreeViewItem> tviList = new List<TreeViewItem>();
			foreach (string header in _defaultGroup)
			{
				if (listItemsList.Contains(header))
				{
					listItemsList.Remove(header);
					TreeViewItem tmp = new TreeViewItem();
					tmp.IsExpanded = true;
					tmp.Header = header;
					tviList.Add(tmp);
				}
			}
			if (tviList.Count > 0)
			{
				// Nest each node under the one before it, so only the first node sits at the
				// tree's top level.
				for (int i = 0; i < tviList.Count - 1; i++)
				{
					tviList[i].Items.Add(tviList[i + 1]);
				}
				tree.Items.Add(tviList[0]);
			}

			// An ObservableCollection lets inserts and removals made during drops show in the list
			// box at once.
			listItems = new System.Collections.ObjectModel.ObservableCollection<string>(listItemsList);
			list.ItemsSource = listItems;

			if (tviList.Count > 0)
			{
				_LastTreeViewItem = tviList[tviList.Count - 1];
			}
			tree_Changed();
		}

		private void InitDragAndDrop()
		{
			list.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(list_PreviewMouseLeftButtonDown);
			list.PreviewMouseMove += new MouseEventHandler(list_PreviewMouseMove);
			tree.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(tree_PreviewMouseLeftButtonDown);
			tree.PreviewMouseMove += new MouseEventHandler(tree_PreviewMouseMove);
			tree.Drop += new DragEventHandler(tree_Drop);
			list.Drop += new DragEventHandler(list_Drop);
		}

		/// <summary>
		/// Accepts only drags that began in the tree. The node leaves the chain, subject to the
		/// two-level minimum, and its name goes back into the list, ahead of the item it was
		/// dropped on or else at the end.
		/// </summary>
		private void list_Drop(object sender, DragEventArgs e)
		{
			if (ds == DragSource.Tree)
			{
				TreeViewItem node = e.Data.GetData(typeof(TreeViewItem).ToString()) as TreeViewItem;
				if (Delete_From_Tree_Whitout_Add_To_List(node))
				{
					String header = node.Header.ToString();
					if (e.OriginalSource.GetType() == typeof(TextBlock))
					{
						TextBlock OriginalSource = e.OriginalSource as TextBlock;

						listItems.Insert(listItems.IndexOf(OriginalSource.Text), header);
					}
					else
					{
						listItems.Add(header);
					}
				}
			}
		}

		void tree_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			/* this is for TreeView mouse move, when the left button down and move the mouse then call StartDrag() */
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				StartDrag(e);
			}

		}

		void tree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			/* this is for TreeView mouse left button down, record the point (x,y) */
			_OriginalPos = e.GetPosition(null);
		}

		/// <summary>
		/// Returns a copy, so callers cannot alter TreeItems.
		/// </summary>
		public List<String> SelectedItems
		{
			/* get the items that the tree view have */
			get
			{
				return new List<string>(TreeItems);
			}
		}

		private int _levelToShow;
		/// <summary>
		/// Set only when Ok is pressed; until then it is zero.
		/// </summary>
		public int LevelToShow
		{
			/* get the int value from the combobox */
			get
			{
				return _levelToShow;
			}
		}

		/* if the action is drag event list to tree view,
		 * it will add a new node that value as listbox and
		 * it may have some child nodes, or remove the item from
		 * listbox  */
		private void tree_Drop(object sender, DragEventArgs e)
		{
			// A name from the list becomes a new node. Dropped on a node, it is spliced in above
			// that node; dropped elsewhere, it goes under the tail. Example: with a→b→c, dropping
			// x on b gives a→x→b→c.
			if (ds == DragSource.List)
			{
				TreeViewItem node = new TreeViewItem();
				node.IsExpanded = true;
				String value = e.Data.GetData(DataFormats.Text).ToString();
				node.Header = value;

				if (e.Source.GetType() == typeof(TreeViewItem))
				{
					TreeViewItem QueryITem = e.Source as TreeViewItem;
					if (QueryITem.Parent is TreeViewItem)
					{
						TreeViewItem Parent = QueryITem.Parent as TreeViewItem;
						Parent.Items.Remove(QueryITem);
						Parent.Items.Add(node);
						node.Items.Add(QueryITem);
					}
					else
					{
						tree.Items.Remove(QueryITem);
						tree.Items.Add(node);
						node.Items.Add(QueryITem);
					}
				}
				else
				{
					_LastTreeViewItem.Items.Add(node);
					_LastTreeViewItem = node;
				}
				// The name leaves the list, so it shows in only one place.
				listItems.Remove(value);
				node.IsSelected = true;
				tree_Changed();
			}
			else if (ds == DragSource.Tree)
			{
				// The dragged node takes the target's place and the target becomes its child. The
				// dragged node's own child moves up to fill the gap it left. Example: with
				// a→b→c→d, dragging d onto b gives a→d→b→c.
				TreeViewItem source = e.Data.GetData(typeof(TreeViewItem).ToString()) as TreeViewItem;

				if (e.Source.GetType() == typeof(TreeViewItem))
				{
					TreeViewItem target = e.Source as TreeViewItem;
					if (source == target)
					{
						return;
					}
					ItemsControl sourceParent = target.Parent as ItemsControl;
					// Despite its name, this is the dragged node's own parent.
					ItemsControl sourceParentParent = source.Parent as ItemsControl;
					TreeViewItem node = target.Items.Count > 0 ? target.Items[0] as TreeViewItem : null;
					TreeViewItem parentNode = source.Items.Count > 0 ? source.Items[0] as TreeViewItem : null;

					// The target is the dragged node's direct child, so nothing moves. Example:
					// with a→b→c, dragging b onto c.
					if (sourceParent == source)
					{
						return;
					}
					sourceParentParent.Items.Remove(source);

					if (parentNode != null)
					{
						source.Items.Remove(parentNode);
						sourceParentParent.Items.Add(parentNode);
					}

					sourceParent.Items.Remove(target); // Remove It
					sourceParent.Items.Add(source); // Add It

					source.Items.Add(target);
				}
				// Clears the selection left over from the drag.
				if (tree.SelectedItem != null)
				{
					(tree.SelectedItem as TreeViewItem).IsSelected = false;
				}
				tree_Changed();
			}
		}


		/* this is for ListBox mouse move, when the left button down and move the mouse then call StartDrag() */
		void list_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				StartDrag(e);
			}
		}

		/* the drag and drop moveing for the Tree and list */
		private void StartDrag(MouseEventArgs e)
		{
			/* ListBox */
			if (e.OriginalSource.GetType() == typeof(TextBlock) &&
					list.SelectedItem != null)
			{
				dragingrid.AllowDrop = true;
				TextBlock QueryTextBlock = e.OriginalSource as TextBlock;
				_DragElement = list.SelectedIndex;

				Brush originBackground = QueryTextBlock.Background;
				QueryTextBlock.Background = new SolidColorBrush(Colors.Blue);

				_Adorner = new DragAdorner(dragingrid, QueryTextBlock, true, 0.7);
				_Layer = AdornerLayer.GetAdornerLayer(dragingrid);
				_Layer.Add(_Adorner);

				dragingrid.PreviewDragOver += new DragEventHandler(dragingrid_PreviewDragOver);

				// The list drags the name as text, while the tree drags the node itself keyed by
				// its type name. ds is set before DoDragDrop, so the drop handlers know which
				// payload to read.
				data = new DataObject(DataFormats.Text.ToString(), list.SelectedItem.ToString());
				ds = DragSource.List;

				// DoDragDrop returns only when the drag ends, so the background and the adorner
				// are restored after the drop handler has run.
				DragDrop.DoDragDrop(list, data, DragDropEffects.Move);
				QueryTextBlock.Background = originBackground;
				_Layer.Remove(_Adorner);
			}
			/* TreeView */
			else if (e.Source.GetType() == typeof(TreeViewItem) && e.OriginalSource.GetType() == typeof(TextBlock))
			{
				TextBlock QueryTextBlock = e.OriginalSource as TextBlock;
				SolidColorBrush originBackground = QueryTextBlock.Background as SolidColorBrush;
				QueryTextBlock.Background = new SolidColorBrush(Colors.Blue);

				dragingrid.AllowDrop = true;
				TreeViewItem QueryITem = e.Source as TreeViewItem;
				_Adorner = new DragAdorner(dragingrid, QueryTextBlock, true, 0.7);
				_Layer = AdornerLayer.GetAdornerLayer(dragingrid);
				_Layer.Add(_Adorner);

				dragingrid.PreviewDragOver += new DragEventHandler(dragingrid_PreviewDragOver);

				data = new DataObject(typeof(TreeViewItem).ToString(), QueryITem);
				ds = DragSource.Tree;

				DragDrop.DoDragDrop(tree, data, DragDropEffects.Move);
				QueryTextBlock.Background = originBackground;
				_Layer.Remove(_Adorner);
			}
		}

		void dragingrid_PreviewDragOver(object sender, DragEventArgs e)
		{
			if (_Adorner != null)
			{
				// Positions are taken relative to dragingrid, the element the adorner layer came
				// from.
				_Adorner.LeftOffset = e.GetPosition(dragingrid).X;
				_Adorner.TopOffset = e.GetPosition(dragingrid).Y;
			}
		}

		/* for ListView drag and drop */
		void list_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			/* this is for ListBox mouse left button down, record the Point (x,y) */
			_OriginalPos = e.GetPosition(null);
		}

		void tree_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete removes the selected node and returns its name to the list.
			if (e.Key == Key.Delete)
			{
				Delete_From_Tree();
			}
		}

		enum DragSource { Tree, List, None }

		/// <summary>
		/// Set by StartDrag before each drag and read by both drop handlers.
		/// </summary>
		DragSource ds = DragSource.None;

		/* if TreeView change, do this */
		private void tree_Changed()
		{
			// Follows only the first child at each level, then makes the last node the tail and
			// offers levels 1 to n, selecting n. Example: a chain of three gives the combo items
			// 1, 2 and 3, with 3 selected.
			TreeItems.Clear();
			TreeViewItem node = tree.Items[0] as TreeViewItem;
			while (node.Items.Count > 0)
			{
				TreeItems.Add(node.Header.ToString());
				node = node.Items[0] as TreeViewItem;
			}
			TreeItems.Add(node.Header.ToString());
			_LastTreeViewItem = node;
			levelCombo.Items.Clear();
			for (int i = 1; i < TreeItems.Count + 1; i++)
			{
				levelCombo.Items.Add(i.ToString());
			}
			levelCombo.SelectedIndex = TreeItems.Count - 1;

		}

		private void Delete_From_Tree()
		{
			if (tree.SelectedItem != null)
			{
				TreeViewItem target = tree.SelectedItem as TreeViewItem;
				Delete_From_Tree(target);
			}
		}

		/// <summary>
		/// Takes the node out of the chain and, on success, adds its name to the end of the list.
		/// </summary>
		private bool Delete_From_Tree(TreeViewItem tvi)
		{
			bool result = Delete_From_Tree_Whitout_Add_To_List(tvi);
			if (result)
			{
				listItems.Add(tvi.Header.ToString());
			}
			return result;
		}

		private bool Delete_From_Tree_Whitout_Add_To_List(TreeViewItem tvi)
		{
			// Keeps at least two levels, refusing the delete when the chain has two nodes or
			// fewer. Example: TreeItems [a,b,c] allows it; [a,b] shows the message and returns
			// false.
			if (TreeItems.Count > 2)
			{
				ItemsControl p = tvi.Parent as ItemsControl;

				p.Items.Remove(tvi);

				// Lifts the removed node's child into its place so the chain stays joined:
				// deleting b from a→b→c gives a→c.
				if (tvi.Items.Count > 0)
				{
					TreeViewItem child = tvi.Items[0] as TreeViewItem;
					tvi.Items.Remove(child);
					p.Items.Add(child);
				}
				tree_Changed();
				if (_LastTreeViewItem == tvi)
				{
					_LastTreeViewItem = p as TreeViewItem;
				}
				return true;
			}
			else
			{
				MessageBox.Show("At least tow level in the trees", "Can not delete", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}
		}

		private void ResetButton_Click(object sender, RoutedEventArgs e)
		{
			InitTreeAndList();
		}

		private void Ok_Button_Click(object sender, RoutedEventArgs e)
		{
			// A first level of name or Bugtraq asks for confirmation, and No keeps the dialog
			// open.
			if (SelectedItems[0] == "name" || SelectedItems[0] == "Bugtraq")
			{
				if (MessageBox.Show("Letting \"Name\" or \"Bugtraq\" as first \nitem of the group will make the\n Re-grouping process take a long time ,\nAre you sure you want to do it?", "Taking long time", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
				{
					return;
				}
			}
			// The combo holds the strings "1" to "n", so parsing gives the number of levels to
			// show.
			_levelToShow = Int32.Parse(levelCombo.SelectedValue.ToString());
			// SelectedItems returns a fresh copy, so the model does not share the dialog's list.
			GroupVM.GroupList = SelectedItems;
			DialogResult = true;
			Close();
		}

		private void Cancel_Button_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			Close();
		}

		/// <summary>
		/// Paints the first level nodes of the chain yellow and the rest white, and returns early
		/// when no value is selected. Example: with a→b→c and level 2, a and b turn yellow and c
		/// turns white.
		/// </summary>
		private void levelCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (levelCombo.SelectedValue == null)
			{
				return;
			}
			int level = Int32.Parse(levelCombo.SelectedValue.ToString());
			TreeViewItem node = tree.Items[0] as TreeViewItem;
			while (node != null)
			{
				node.Background = new SolidColorBrush(Colors.White);

				if (level > 0)
				{
					node.Background = new SolidColorBrush(Colors.Yellow);
					if (node.Items.Count >= 1 && node.Items[0] != null)
					{
						node = node.Items[0] as TreeViewItem;
						level--;
						continue;
					}
					return;
				}

				node.Background = new SolidColorBrush(Colors.White);

				if (node.Items.Count >= 1 && node.Items[0] != null)
				{
					node = node.Items[0] as TreeViewItem;
					continue;
				}
				return;
			}
		}
	}
}
