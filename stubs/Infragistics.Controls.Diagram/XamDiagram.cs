// Stand-in for the XamDiagram control: a canvas that shows its nodes and connections at their
// world positions (zoom 1, no scrolling or toolbox drops), keeps the selection, starts the first
// commit's drag/resize controllers and shows its handles through HandlesManager. An ItemsSource
// becomes one node per item (the item as its content, shown by its first text property) and one
// connection from each item to each item of its child collection, laid out in rows by depth and
// kept in step with those collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Infragistics.Controls.Charts.DraggingControllers;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]

namespace Infragistics.Controls.Charts
{
    [ContentProperty("Items")]
    public class XamDiagram : Canvas
    {
        internal static Cursor s_connectionDrawCursor = Cursors.Cross;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamDiagram), new PropertyMetadata(null, OnItemsSourceChanged));

        private readonly ObservableCollection<DiagramItem> _items = new ObservableCollection<DiagramItem>();
        private readonly Dictionary<object, DiagramNode> _sourceNodes = new Dictionary<object, DiagramNode>();
        private readonly List<DiagramConnection> _sourceConnections = new List<DiagramConnection>();
        private readonly List<INotifyCollectionChanged> _watchedCollections = new List<INotifyCollectionChanged>();
        private readonly List<INotifyPropertyChanged> _watchedItems = new List<INotifyPropertyChanged>();

        public XamDiagram()
        {
            Background = Brushes.Transparent;
            ClipToBounds = true;
            ZoomLevel = 1;
            WindowRect = new Rect(0, 0, 1, 1);
            SelectionMode = SelectionMode.Extended;
            SelectedItems = new DiagramSelectedItemsCollection(this);
            EditHelper = new DiagramEditHelper(this);

            View = new DiagramView();
            HandlesLayer = new Canvas();
            HandlesLayer.Children.Add(View.SelectionRectangle);
            Panel.SetZIndex(HandlesLayer, int.MaxValue);
            Children.Add(HandlesLayer);

            _items.CollectionChanged += OnItemsCollectionChanged;
        }

        #region Properties

        public ObservableCollection<DiagramItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// The items to show as nodes, with their child items below them.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DiagramSelectedItemsCollection SelectedItems { get; private set; }

        public SelectionMode SelectionMode { get; set; }

        public double ZoomLevel { get; set; }

        public Rect WindowRect { get; set; }

        internal bool IsDragging { get; set; }

        internal DiagramEditHelper EditHelper { get; private set; }

        internal DiagramView View { get; private set; }

        internal Canvas HandlesLayer { get; private set; }

        #endregion // Properties

        #region Events

        public event EventHandler<DiagramItemAddingEventArgs> ItemAdding;
        public event EventHandler<DiagramItemAddedEventArgs> ItemAdded;
        public event EventHandler<DiagramSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<DiagramNodeMovingEventArgs> NodeMoving;
        public event EventHandler<DiagramNodeMovedEventArgs> NodeMoved;
        public event EventHandler<DiagramConnectionMovingEventArgs> ConnectionMoving;
        public event EventHandler<DiagramConnectionMovedEventArgs> ConnectionMoved;
        public event EventHandler<DiagramNodeResizingEventArgs> NodeResizing;
        public event EventHandler<DiagramNodeResizedEventArgs> NodeResized;

        internal void RaiseNodeMoving(DiagramNodeMovingEventArgs args) { NodeMoving?.Invoke(this, args); }
        internal void RaiseNodeMoved(DiagramNodeMovedEventArgs args) { NodeMoved?.Invoke(this, args); }
        internal void RaiseConnectionMoving(DiagramConnectionMovingEventArgs args) { ConnectionMoving?.Invoke(this, args); }
        internal void RaiseConnectionMoved(DiagramConnectionMovedEventArgs args) { ConnectionMoved?.Invoke(this, args); }
        internal void RaiseNodeResizing(DiagramNodeResizingEventArgs args) { NodeResizing?.Invoke(this, args); }
        internal void RaiseNodeResized(DiagramNodeResizedEventArgs args) { NodeResized?.Invoke(this, args); }

        #endregion // Events

        #region Methods

        /// <summary>
        /// Adds an item the user creates (copy-drag, toolbox); ItemAdding can refuse it.
        /// </summary>
        internal bool AddDiagramItem(DiagramItem item)
        {
            DiagramItemAddingEventArgs adding = new DiagramItemAddingEventArgs(item);
            ItemAdding?.Invoke(this, adding);
            if (adding.Cancel)
                return false;

            _items.Add(item);
            ItemAdded?.Invoke(this, new DiagramItemAddedEventArgs(item));
            return true;
        }

        /// <summary>
        /// Selects an item, alone or added to the selection.
        /// </summary>
        internal void SelectDiagramItem(DiagramItem item, bool addToSelection)
        {
            if (SelectionMode == SelectionMode.None)
                return;

            SelectedItems.BeginSelectionChange();
            if (!addToSelection || SelectionMode == SelectionMode.Single)
                SelectedItems.Clear();
            if (!SelectedItems.Contains(item))
                SelectedItems.Add(item);
            SelectedItems.EndSelectionChange();
        }

        internal void HideOptionsPaneButton()
        {
        }

        public void RefreshLayout()
        {
            InvalidateMeasure();
            InvalidateArrange();
        }

        internal Point WorldToViewport(Point point)
        {
            return new Point(point.X * ZoomLevel, point.Y * ZoomLevel);
        }

        internal Rect WorldToViewport(Rect rect)
        {
            if (rect.IsEmpty)
                return rect;

            return new Rect(WorldToViewport(rect.TopLeft), WorldToViewport(rect.BottomRight));
        }

        internal void OnSelectionChanged(DiagramItem[] removedItems, DiagramItem[] addedItems)
        {
            UpdateHandles();
            SelectionChanged?.Invoke(this, new DiagramSelectionChangedEventArgs(removedItems, addedItems));
        }

        /// <summary>
        /// Called when an item moved or was resized, so its handles follow it.
        /// </summary>
        internal void OnItemBoundsChanged(DiagramItem item)
        {
            if (SelectedItems.Count == 1 && SelectedItems[0] == item)
            {
                if (item is DiagramConnection)
                    HandlesManager.UpdateConnectionHandles(HandlesLayer);
                else if (item.IsMeasureValid)
                    HandlesManager.MoveHandles(item, HandlesLayer);
            }
            else if (SelectedItems.Count > 1 && SelectedItems.Contains(item))
            {
                HandlesManager.PositionHandles(new List<DiagramItem>(SelectedItems), HandlesLayer);
            }
        }

        private void UpdateHandles()
        {
            HandlesManager.RemoveAllHandles(HandlesLayer);

            if (SelectedItems.Count == 1)
            {
                DiagramItem item = SelectedItems[0];
                if (item is DiagramConnection)
                    HandlesManager.AddConnectionResizeHandles(item, HandlesLayer);
                else
                    HandlesManager.AddResizeHandles(item, HandlesLayer);
            }
            else if (SelectedItems.Count > 1)
            {
                HandlesManager.AddBoundingRectangle(new List<DiagramItem>(SelectedItems), HandlesLayer);
            }
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (DiagramItem item in e.OldItems)
                {
                    SelectedItems.Remove(item);
                    Children.Remove(item);
                    item.Diagram = null;
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectedItems.Clear();
                for (int i = Children.Count - 1; i >= 0; i--)
                    if (Children[i] is DiagramItem)
                        Children.RemoveAt(i);
            }

            if (e.NewItems != null)
            {
                foreach (DiagramItem item in e.NewItems)
                {
                    item.Diagram = this;
                    Children.Add(item);
                    item.UpdateLocation();
                }
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (!e.Handled && e.OriginalSource == this)
                SelectedItems.Clear();
        }

        #endregion // Methods

        #region Items source

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamDiagram)d).SyncSourceItems();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncSourceItems();
        }

        private void OnSourceItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyInfo children = GetChildrenProperty(sender);
            if (children != null && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == children.Name))
                SyncSourceItems();
        }

        /// <summary>
        /// Makes the generated nodes and connections match the items source and the child
        /// collections below it (items reached twice keep one node), keeps the nodes of items
        /// still there, and lays the nodes out row by row by depth.
        /// </summary>
        private void SyncSourceItems()
        {
            foreach (INotifyCollectionChanged collection in _watchedCollections)
                collection.CollectionChanged -= OnSourceCollectionChanged;
            foreach (INotifyPropertyChanged item in _watchedItems)
                item.PropertyChanged -= OnSourceItemPropertyChanged;
            _watchedCollections.Clear();
            _watchedItems.Clear();

            List<List<object>> rows = new List<List<object>>();
            HashSet<object> reached = new HashSet<object>();
            List<Tuple<object, object>> links = new List<Tuple<object, object>>();
            List<object> row = new List<object>();
            AddSourceItems(ItemsSource, null, row, reached, links);
            while (row.Count > 0)
            {
                rows.Add(row);
                row = new List<object>();
                foreach (object parent in rows[rows.Count - 1])
                {
                    INotifyPropertyChanged notifier = parent as INotifyPropertyChanged;
                    if (notifier != null)
                    {
                        notifier.PropertyChanged += OnSourceItemPropertyChanged;
                        _watchedItems.Add(notifier);
                    }

                    PropertyInfo children = GetChildrenProperty(parent);
                    AddSourceItems(children != null ? children.GetValue(parent, null) as IEnumerable : null, parent, row, reached, links);
                }
            }

            foreach (DiagramConnection connection in _sourceConnections.ToList())
            {
                if (!links.Contains(Tuple.Create(connection.StartNode.Content, connection.EndNode.Content)))
                {
                    _sourceConnections.Remove(connection);
                    _items.Remove(connection);
                }
            }

            foreach (object item in _sourceNodes.Keys.Where(item => !reached.Contains(item)).ToList())
            {
                _items.Remove(_sourceNodes[item]);
                _sourceNodes.Remove(item);
            }

            for (int depth = 0; depth < rows.Count; depth++)
            {
                for (int column = 0; column < rows[depth].Count; column++)
                {
                    object item = rows[depth][column];
                    DiagramNode node;
                    if (!_sourceNodes.TryGetValue(item, out node))
                    {
                        node = new DiagramNode { Content = item, ContentTemplate = CreateTextTemplate(item), Width = 100, Height = 40 };
                        _sourceNodes.Add(item, node);
                        _items.Add(node);
                    }
                    node.Position = new Point(20 + column * 140, 20 + depth * 100);
                }
            }

            foreach (Tuple<object, object> link in links)
            {
                if (_sourceConnections.Any(c => c.StartNode.Content == link.Item1 && c.EndNode.Content == link.Item2))
                    continue;

                DiagramConnection connection = new DiagramConnection { StartNode = _sourceNodes[link.Item1], EndNode = _sourceNodes[link.Item2] };
                _sourceConnections.Add(connection);
                _items.Add(connection);
                connection.FollowNodes();
            }
        }

        /// <summary>
        /// Puts the items of <paramref name="items"/> not reached before into the next row and
        /// a link from <paramref name="parent"/> to each; watches the collection for changes.
        /// </summary>
        private void AddSourceItems(IEnumerable items, object parent, List<object> row, HashSet<object> reached, List<Tuple<object, object>> links)
        {
            if (items == null)
                return;

            INotifyCollectionChanged collection = items as INotifyCollectionChanged;
            if (collection != null)
            {
                collection.CollectionChanged += OnSourceCollectionChanged;
                _watchedCollections.Add(collection);
            }

            foreach (object item in items)
            {
                if (item == null)
                    continue;
                if (parent != null)
                    links.Add(Tuple.Create(parent, item));
                if (reached.Add(item))
                    row.Add(item);
            }
        }

        /// <summary>
        /// The item's first collection property (a string is none), which holds its child items.
        /// </summary>
        private static PropertyInfo GetChildrenProperty(object item)
        {
            return item.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 0
                && p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType));
        }

        /// <summary>
        /// Shows an item by its first text property; null (its ToString) when it has none.
        /// </summary>
        private static DataTemplate CreateTextTemplate(object item)
        {
            PropertyInfo text = item.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 0 && p.PropertyType == typeof(string));
            if (text == null)
                return null;

            FrameworkElementFactory block = new FrameworkElementFactory(typeof(TextBlock));
            block.SetBinding(TextBlock.TextProperty, new Binding(text.Name));
            return new DataTemplate { VisualTree = block };
        }

        #endregion // Items source
    }

    /// <summary>
    /// How many items can be selected.
    /// </summary>
    public enum SelectionMode
    {
        None,
        Single,
        Extended,
    }

    /// <summary>
    /// The visuals the diagram shares between its items: one selection rectangle.
    /// </summary>
    internal class DiagramView
    {
        public DiagramView()
        {
            SelectionRectangle = new Rectangle
            {
                Stroke = Brushes.DodgerBlue,
                StrokeDashArray = new DoubleCollection { 2, 2 },
                IsHitTestVisible = false,
                Visibility = Visibility.Collapsed,
            };
        }

        public Rectangle SelectionRectangle { get; private set; }
    }

    /// <summary>
    /// Runs one drag controller at a time.
    /// </summary>
    internal class DiagramEditHelper
    {
        private readonly XamDiagram _diagram;
        private DragControllerBase _controller;

        public DiagramEditHelper(XamDiagram diagram)
        {
            _diagram = diagram;
        }

        public bool IsDragging
        {
            get { return _diagram.IsDragging; }
        }

        public bool BeginDrag(bool copy, DragControllerBase controller)
        {
            if (_controller != null)
                return false;

            _controller = controller;
            if (controller.StartDrag(copy))
                return true;

            _controller = null;
            return false;
        }

        public void EndDrag(bool cancel)
        {
            DragControllerBase controller = _controller;
            _controller = null;
            if (controller != null)
                controller.StopDrag(cancel);
        }
    }

    /// <summary>
    /// The selected items; changes between BeginSelectionChange and EndSelectionChange raise one
    /// SelectionChanged.
    /// </summary>
    public class DiagramSelectedItemsCollection : Collection<DiagramItem>
    {
        private readonly XamDiagram _diagram;
        private int _changeDepth;
        private List<DiagramItem> _before;

        internal DiagramSelectedItemsCollection(XamDiagram diagram)
        {
            _diagram = diagram;
        }

        public void BeginSelectionChange()
        {
            if (_changeDepth++ == 0)
                _before = new List<DiagramItem>(this);
        }

        public void EndSelectionChange()
        {
            if (--_changeDepth > 0)
                return;

            List<DiagramItem> before = _before;
            _before = null;

            List<DiagramItem> removed = before.FindAll(i => !Contains(i));
            List<DiagramItem> added = new List<DiagramItem>(this).FindAll(i => !before.Contains(i));
            if (removed.Count > 0 || added.Count > 0)
                _diagram.OnSelectionChanged(removed.ToArray(), added.ToArray());
        }

        protected override void InsertItem(int index, DiagramItem item)
        {
            BeginSelectionChange();
            base.InsertItem(index, item);
            EndSelectionChange();
        }

        protected override void RemoveItem(int index)
        {
            BeginSelectionChange();
            base.RemoveItem(index);
            EndSelectionChange();
        }

        protected override void SetItem(int index, DiagramItem item)
        {
            BeginSelectionChange();
            base.SetItem(index, item);
            EndSelectionChange();
        }

        protected override void ClearItems()
        {
            BeginSelectionChange();
            base.ClearItems();
            EndSelectionChange();
        }
    }

    /// <summary>
    /// Stand-in for the diagram toolbox control (no shapes to drag).
    /// </summary>
    public class XamDiagramToolbox : Control
    {
    }
}
