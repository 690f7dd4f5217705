using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// Provides information about an item added to the diagram.
    /// </summary>
    public class DiagramItemAddedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after the item has been added. It cannot be cancelled.
        /// </summary>
        public DiagramItemAddedEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the item affected.
        /// </summary>
        /// <value>The <see cref="DiagramItem"/> affected.</value>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about an item removed from the diagram.
    /// </summary>
    public class DiagramItemRemovedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after the item has been removed. It cannot be cancelled.
        /// </summary>
        public DiagramItemRemovedEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the item affected.
        /// </summary>
        /// <value>The <see cref="DiagramItem"/> affected.</value>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about an item being added to the diagram.
    /// </summary>
    public class DiagramItemAddingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel stops the item from being added.
        /// </summary>
        public DiagramItemAddingEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the item affected.
        /// </summary>
        /// <value>The <see cref="DiagramItem"/> affected.</value>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about an item being removed from the diagram.
    /// </summary>
    public class DiagramItemRemovingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel stops the item from being removed.
        /// </summary>
        public DiagramItemRemovingEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the item affected.
        /// </summary>
        /// <value>The <see cref="DiagramItem"/> affected.</value>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides data for the selection changed event.
    /// </summary>
    public class DiagramSelectionChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Both arrays are stored as given, without a copy or a null check.
        /// </summary>
        public DiagramSelectionChangedEventArgs(DiagramItem[] removedItems, DiagramItem[] addedItems)
        {
            this.RemovedItems = removedItems;
            this.AddedItems = addedItems;
        }

        /// <summary>
        /// Gets the items that are removed from the current selection.
        /// </summary>
        /// <value>The removed items.</value>
        public DiagramItem[] RemovedItems { get; private set; }

        /// <summary>
        /// Gets the items that are added to the current selection.
        /// </summary>
        /// <value>The added items.</value>
        public DiagramItem[] AddedItems { get; private set; }
    }

    /// <summary>
    /// Provides information about the moving of a DiagramNode.
    /// </summary>
    public class DiagramNodeMovingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Raised before every step of a drag. Setting Cancel skips that step for this node only.
        /// </summary>
        public DiagramNodeMovingEventArgs(DiagramNode node, Point oldPosition, Point newPosition)
        {
            this.Node = node;
            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance which is being moved.
        /// </summary>
        public DiagramNode Node { get; private set; }

        /// <summary>
        /// Gets the position of the <see cref="DiagramNode"/> before the move operation.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the position of the <see cref="DiagramNode"/> after the move operation.
        /// </summary>
        public Point NewPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the moving of a DiagramNode.
    /// </summary>
    public class DiagramNodeMovedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised once when the drag ends. OldPosition is the position from before the first step,
        /// not from before the last one.
        /// </summary>
        public DiagramNodeMovedEventArgs(DiagramNode node, Point oldPosition, Point newPosition)
        {
            this.Node = node;
            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance which is being moved.
        /// </summary>
        public DiagramNode Node { get; private set; }

        /// <summary>
        /// Gets the position of the <see cref="DiagramNode"/> before the move operation.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the position of the <see cref="DiagramNode"/> after the move operation.
        /// </summary>
        public Point NewPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the moving of a <see cref="DiagramConnection"/>.
    /// </summary>
    public class DiagramConnectionMovingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// The parameter order here is old start, old end, new start, new end. It differs from the
        /// order in which the properties are assigned.
        /// </summary>
        public DiagramConnectionMovingEventArgs(DiagramConnection connection, Point oldStartPosition, Point oldEndPosition,  Point newStartPosition, Point newEndPosition)
        {
            this.Connection = connection;
            this.OldStartPosition = oldStartPosition;
            this.NewStartPosition = newStartPosition;
            this.OldEndPosition = oldEndPosition;
            this.NewEndPosition = newEndPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramConnection"/> instance which is being moved.
        /// </summary>
        public DiagramConnection Connection { get; private set; }

        /// <summary>
        /// Gets the position of the starting point of the <see cref="DiagramConnection"/> before the move operation.
        /// </summary>
        public Point OldStartPosition { get; private set; }

        /// <summary>
        /// Gets the position of the starting point of the <see cref="DiagramConnection"/> after the move operation.
        /// </summary>
        public Point NewStartPosition { get; private set; }

        /// <summary>
        /// Gets the position of the ending point of the <see cref="DiagramConnection"/> before the move operation.
        /// </summary>
        public Point OldEndPosition { get; private set; }

        /// <summary>
        /// Gets the position of the ending point of the <see cref="DiagramConnection"/> after the move operation.
        /// </summary>
        public Point NewEndPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the moving of a <see cref="DiagramConnection"/>.
    /// </summary>
    public class DiagramConnectionMovedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised once when the drag ends, with the end points from before the first step of the
        /// drag. The parameter order is old start, old end, new start, new end.
        /// </summary>
        public DiagramConnectionMovedEventArgs(DiagramConnection connection, Point oldStartPosition, Point oldEndPosition, Point newStartPosition, Point newEndPosition)
        {
            this.Connection = connection;
            this.OldStartPosition = oldStartPosition;
            this.NewStartPosition = newStartPosition;
            this.OldEndPosition = oldEndPosition;
            this.NewEndPosition = newEndPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramConnection"/> instance which is being moved.
        /// </summary>
        public DiagramConnection Connection { get; private set; }

        /// <summary>
        /// Gets the position of the starting point of the <see cref="DiagramConnection"/> before the move operation.
        /// </summary>
        public Point OldStartPosition { get; private set; }

        /// <summary>
        /// Gets the position of the starting point of the <see cref="DiagramConnection"/> after the move operation.
        /// </summary>
        public Point NewStartPosition { get; private set; }

        /// <summary>
        /// Gets the position of the ending point of the <see cref="DiagramConnection"/> before the move operation.
        /// </summary>
        public Point OldEndPosition { get; private set; }

        /// <summary>
        /// Gets the position of the ending point of the <see cref="DiagramConnection"/> after the move operation.
        /// </summary>
        public Point NewEndPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the resizing of a <see cref="DiagramNode"/>.
    /// </summary>
    public class DiagramNodeResizingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Raised for every resize step. The parameter order is node, old size, old position, new
        /// size, new position, which pairs size and position differently from the property order
        /// below.
        /// </summary>
        public DiagramNodeResizingEventArgs(DiagramNode node, Size oldSize, Point oldPosition, Size newSize, Point newPosition)
        {
            this.Node = node;
            this.OldSize = oldSize;
            this.NewSize = newSize;
            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance which is being resized.
        /// </summary>
        public DiagramNode Node { get; private set; }

        /// <summary>
        /// Gets the size of the current <see cref="DiagramNode"/>.
        /// </summary>
        public Size OldSize { get; private set; }

        /// <summary>
        /// Gets the size of the resizing <see cref="DiagramNode"/>.
        /// </summary>
        public Size NewSize { get; private set; }

        /// <summary>
        /// Gets the position of the current <see cref="DiagramNode"/>.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the position of the resizing <see cref="DiagramNode"/>.
        /// </summary>
        public Point NewPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the resizing of a <see cref="DiagramNode"/>.
    /// </summary>
    public class DiagramNodeResizedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised once when a resize drag ends. OldSize and OldPosition are from before the first
        /// step that was applied.
        /// </summary>
        public DiagramNodeResizedEventArgs(DiagramNode node, Size oldSize, Point oldPosition, Size newSize, Point newPosition)
        {
            this.Node = node;
            this.OldSize = oldSize;
            this.NewSize = newSize;
            this.OldPosition = oldPosition;
            this.NewPosition = newPosition;
        }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance which is being resized.
        /// </summary>
        public DiagramNode Node { get; private set; }

        /// <summary>
        /// Gets the size of the current <see cref="DiagramNode"/>.
        /// </summary>
        public Size OldSize { get; private set; }

        /// <summary>
        /// Gets the size of the resizing <see cref="DiagramNode"/>.
        /// </summary>
        public Size NewSize { get; private set; }

        /// <summary>
        /// Gets the position of the current <see cref="DiagramNode"/>.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the position of the resizing <see cref="DiagramNode"/>.
        /// </summary>
        public Point NewPosition { get; private set; }
    }

    /// <summary>
    /// Provides information about the connecting of a <see cref="DiagramConnection"/>.
    /// </summary>
    public class DiagramConnectionConnectingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel keeps the connection end where it was. The node and connection point name
        /// arguments are stored as given, so they may be null.
        /// </summary>
        public DiagramConnectionConnectingEventArgs(DiagramConnection connection, DiagramConnectionHandleType handleType, Point oldPosition, DiagramNode oldNode, string oldNodeConnectionPointName, Point newPosition, DiagramNode newNode, string newNodeConnectionPointName)
        {
            this.Connection = connection;
            this.ConnectionHandleType = handleType;
            this.OldPosition = oldPosition;
            this.OldNode = oldNode;
            this.OldNodeConnectionPointName = oldNodeConnectionPointName;
            this.NewPosition = newPosition;
            this.NewNode = newNode;
            this.NewNodeConnectionPointName = newNodeConnectionPointName;
        }

        /// <summary>
        /// Gets the <see cref="DiagramConnection"/> instance which is being connected.
        /// </summary>
        public DiagramConnection Connection { get; private set; }

        /// <summary>
        /// Gets the specifing start or end of the <see cref="DiagramConnection"/> connection.
        /// </summary>
        public DiagramConnectionHandleType ConnectionHandleType { get; private set; }

        /// <summary>
        /// Gets the position of the current of <see cref="DiagramNode"/> start or end connection point.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance being connected.
        /// </summary>
        public DiagramNode OldNode { get; private set; }
        
        /// <summary>
        /// Gets the name of a connection point of the old node that is being connected.
        /// </summary>
        public string OldNodeConnectionPointName { get; private set; }

        /// <summary>
        /// Gets the position of the resizing <see cref="DiagramNode"/> start or end conenction point.
        /// </summary>
        public Point NewPosition { get; private set; }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance being connected.
        /// </summary>
        public DiagramNode NewNode { get; private set; }

        /// <summary>
        /// Gets the name of a connection point of the new node that is being connected.
        /// </summary>
        public string NewNodeConnectionPointName { get; private set; }
    }

    /// <summary>
    /// Provides information about the connecting of a <see cref="DiagramConnection"/>.
    /// </summary>
    public class DiagramConnectionConnectedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after one end of the connection has been attached. Same argument order as the
        /// connecting event.
        /// </summary>
        public DiagramConnectionConnectedEventArgs(DiagramConnection connection, DiagramConnectionHandleType handleType, Point oldPosition, DiagramNode oldNode, string oldNodeConnectionPointName, Point newPosition, DiagramNode newNode, string newNodeConnectionPointName)
        {
            this.Connection = connection;
            this.ConnectionHandleType = handleType;
            this.OldPosition = oldPosition;
            this.OldNode = oldNode;
            this.OldNodeConnectionPointName = oldNodeConnectionPointName;
            this.NewPosition = newPosition;
            this.NewNode = newNode;
            this.NewNodeConnectionPointName = newNodeConnectionPointName;
        }

        /// <summary>
        /// Gets the <see cref="DiagramConnection"/> instance which is being connected.
        /// </summary>
        public DiagramConnection Connection { get; private set; }

        /// <summary>
        /// Gets the specifing start or end of the <see cref="DiagramConnection"/> connection.
        /// </summary>
        public DiagramConnectionHandleType ConnectionHandleType { get; private set; }

        /// <summary>
        /// Gets the position of the current <see cref="DiagramNode"/> start or end connection point.
        /// </summary>
        public Point OldPosition { get; private set; }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance being connected. 
        /// </summary>
        public DiagramNode OldNode { get; private set; }

        /// <summary>
        /// Gets the name of a connection point of the old node that is being connected.
        /// </summary>
        public string OldNodeConnectionPointName { get; private set; }

        /// <summary>
        /// Gets the position of the resizing <see cref="DiagramNode"/> start or end connection point.
        /// </summary>
        public Point NewPosition { get; private set; }

        /// <summary>
        /// Gets the <see cref="DiagramNode"/> instance being connected.
        /// </summary>
        public DiagramNode NewNode { get; private set; }

        /// <summary>
        /// Gets the name of a connection point of the new node that is being connected.
        /// </summary>
        public string NewNodeConnectionPointName { get; private set; }
    }

    /// <summary>
    /// Provides information about the entering of the edit mode of a <see cref="DiagramItem"/> instance.
    /// </summary>
    public class DiagramEditModeEnteringEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel stops the item from entering edit mode.
        /// </summary>
        public DiagramEditModeEnteringEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the <see cref="DiagramItem"/> instance which is entering its edit mode.
        /// </summary>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about the entering of the edit mode of a <see cref="DiagramItem"/> instance.
    /// </summary>
    public class DiagramEditModeEnteredEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after the item has entered edit mode. It cannot be cancelled.
        /// </summary>
        public DiagramEditModeEnteredEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the <see cref="DiagramItem"/> instance which is entered its edit mode.
        /// </summary>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about the exiting of the edit mode of a <see cref="DiagramItem"/> instance.
    /// </summary>
    public class DiagramEditModeExitingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel keeps the item in edit mode.
        /// </summary>
        public DiagramEditModeExitingEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the <see cref="DiagramItem"/> instance which is exiting its edit mode.
        /// </summary>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about the exiting the edit mode of a <see cref="DiagramItem"/> instance.
    /// </summary>
    public class DiagramEditModeExitedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after the item has left edit mode. It cannot be cancelled.
        /// </summary>
        public DiagramEditModeExitedEventArgs(DiagramItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the <see cref="DiagramItem"/> instance which is already exited its edit mode.
        /// </summary>
        public DiagramItem Item { get; private set; }
    }

    /// <summary>
    /// Provides information about the executing of a command on a diagram component.
    /// </summary>
    public class DiagramCommandExecutingEventArgs : CancelableRoutedEventArgs
    {
        /// <summary>
        /// Setting Cancel stops the command from running. The parameter is stored as given and may
        /// be null.
        /// </summary>
        public DiagramCommandExecutingEventArgs(RoutedCommand command, object commandParameter)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;
        }

        /// <summary>
        /// Gets the <see cref="RoutedCommand"/> instance which is being executed.
        /// </summary>
        public RoutedCommand Command { get; private set; }

        /// <summary>
        /// Gets the command parameter of the <see cref="Command"/> which is being executed.
        /// </summary>
        public object CommandParameter { get; private set; }
    }

    /// <summary>
    /// Provides information about the execution of a command on a diagram component.
    /// </summary>
    public class DiagramCommandExecutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Raised after the command has run. It cannot be cancelled.
        /// </summary>
        public DiagramCommandExecutedEventArgs(RoutedCommand command, object commandParameter)
        {
            this.Command = command;
            this.CommandParameter = commandParameter;
        }

        /// <summary>
        /// Gets the <see cref="RoutedCommand"/> instance which is being executed.
        /// </summary>
        public RoutedCommand Command { get; private set; }

        /// <summary>
        /// Gets the command parameter of the <see cref="Command"/> which is being executed.
        /// </summary>
        public object CommandParameter { get; private set; }
    }
}
