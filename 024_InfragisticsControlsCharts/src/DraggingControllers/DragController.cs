/*
 * Moves the selected diagram items while the mouse is dragged with the left button, converting
 * screen deltas into diagram units by dividing by ZoomLevel. Movement starts only once the pointer
 * has travelled more than 5 diagram units on either axis from the press point. At that moment the
 * dragged item is selected and, when the base class asks for a copy, the selection is cloned and
 * the clones are moved instead. Each step raises a cancelable Moving event per node and
 * connection, and records the first old position in a MovingInfo object on the item. EndDrag reads
 * that record to raise one Moved event per item and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Charts.DraggingControllers
{
    internal class DragController : DragControllerBase
    {
        #region Fields

        /// <summary>
        /// Set by StartMoving once the drag threshold is crossed, and reset on left button up; it
        /// selects how offsets are measured and whether a plain click selects the item.
        /// </summary>
        private bool _wasMoved;
        /// <summary>
        /// Pointer position from the previous mouse move, used to compute incremental offsets once
        /// moving has started.
        /// </summary>
        private Point _lastMouseMovePoint;
        /// <summary>
        /// The item under the press; after a copy drag it is replaced by its clone, so later
        /// selection checks refer to the clone.
        /// </summary>
        private DiagramItem _diagramItem;

        #endregion

        #region Constructors

        public DragController(FrameworkElement rootElement, Control element, Point startDragLocation)
            : base(rootElement, element, startDragLocation)
        {
            _diagramItem = (DiagramItem)element;
        }

        #endregion

        #region Methods

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            double offsetX, offsetY;
            Point p = e.GetPosition(_rootElement);

            // Before moving starts, the offset is the total distance from the press point, so it
            // can be tested against the threshold. After that it is only the step since the last
            // move. For example, at zoom 2 a 14 pixel step gives an offset of 7.
            if (_wasMoved)
            {
                Mouse.OverrideCursor = Cursors.SizeAll;
                offsetX = (p.X - _lastMouseMovePoint.X) / _diagram.ZoomLevel;
                offsetY = (p.Y - _lastMouseMovePoint.Y) / _diagram.ZoomLevel;
            }
            else
            {
                offsetX = (p.X - _startDragLocation.X) / _diagram.ZoomLevel;
                offsetY = (p.Y - _startDragLocation.Y) / _diagram.ZoomLevel;
            }

            // The first step that crosses the threshold moves the items by the whole accumulated
            // offset, so they catch up with the pointer.
            if (_wasMoved || Math.Abs(offsetX) > 5 ||
                       Math.Abs(offsetY) > 5)
            {
                if (!_wasMoved)
                {
                    StartMoving();
                }

                // Items move only if the pressed item is part of the selection. StartMoving adds
                // it unless SelectionMode is None.
                if (_diagram.SelectedItems.Contains(_diagramItem))
                {
                    MoveSelectedDiagramItems(offsetX, offsetY);
                }
            }

            // Updated on every move, even below the threshold, so the first incremental step after
            // moving starts is measured from the latest point.
            _lastMouseMovePoint = p;
        }

        /// <summary>
        /// Applies one step to every selected item. Before the first step, each node or connection
        /// keeps its pre-drag position in MovingInfo. A canceled Moving event skips only that item
        /// for this step.
        /// </summary>
        private void MoveSelectedDiagramItems(double offsetX, double offsetY)
        {
            foreach (DiagramItem diagramItem in _diagram.SelectedItems)
            {
                DiagramNode diagramNode = diagramItem as DiagramNode;
                Point nodeOldPosition = new Point();
                Point nodeNewPosition = new Point();
                if (diagramNode != null)
                {
                    nodeOldPosition = diagramNode.Position;
                    nodeNewPosition = new Point(diagramNode.Position.X, diagramNode.Position.Y);
                    nodeNewPosition.Offset(offsetX, offsetY);

                    // Created once per drag, so OldPosition stays the position from before the
                    // first step, not from the latest one.
                    if (diagramNode.MovingInfo == null)
                    {
                        diagramNode.MovingInfo = new DiagramNodeMovingInfo
                        {
                            OldPosition = nodeOldPosition,
                            IsMoved = false
                        };
                    }

                    DiagramNodeMovingEventArgs nodeMovingEventArgs = new DiagramNodeMovingEventArgs(diagramNode, nodeOldPosition, nodeNewPosition);

                    _diagram.RaiseNodeMoving(nodeMovingEventArgs);
                    if (nodeMovingEventArgs.Cancel)
                    {
                        // Skips the Move call below, so this node stays where it is for this step
                        // while the other selected items still move.
                        continue;
                    }

                    // Marks that at least one step was accepted, which lets EndDrag raise
                    // NodeMoved for this node.
                    diagramNode.MovingInfo.IsMoved = true;
                }

                DiagramConnection diagramConnection = diagramItem as DiagramConnection;
                if (diagramConnection != null)
                {
                    Point connectionOldStartPoint, connectionOldEndPoint;
                    // Moving events are raised only when SimulateMove returns true. When it
                    // returns false, the connection still reaches the Move call below without an
                    // event.
                    if (diagramConnection.SimulateMove(offsetX, offsetY, out connectionOldStartPoint,
                                                       out connectionOldEndPoint))
                    {
                        if (diagramConnection.MovingInfo == null)
                        {
                            diagramConnection.MovingInfo = new DiagramConnectionMovingInfo
                            {
                                OldEndPoint = diagramConnection.EndPosition,
                                OldStartPoint = diagramConnection.StartPosition,
                                IsMoved = false
                            };
                        }

                        // The connection's current positions fill the old-position slots, and the
                        // two values from SimulateMove fill the new-position slots.
                        DiagramConnectionMovingEventArgs connectionMovingEventArgs = new DiagramConnectionMovingEventArgs(diagramConnection, diagramConnection.StartPosition, diagramConnection.EndPosition, connectionOldStartPoint, connectionOldEndPoint);

                        _diagram.RaiseConnectionMoving(connectionMovingEventArgs);
                        if (connectionMovingEventArgs.Cancel)
                        {
                            continue;
                        }
                        diagramConnection.MovingInfo.IsMoved = true;
                    }
                }

                // Also reached by selected items that are neither nodes nor connections; they move
                // with no event.
                diagramItem.Move(offsetX, offsetY);
            }
        }

        private void StartMoving()
        {
            _wasMoved = true;
            _diagram.IsDragging = true;
            // Asks WPF to re-evaluate command availability now that IsDragging has changed.
            CommandManager.InvalidateRequerySuggested();

            if (_diagramItem != null &&
               !_diagramItem.IsSelected &&
               _diagram.SelectionMode != SelectionMode.None)
            {
                _diagramItem.Diagram.SelectDiagramItem(_diagramItem, false);
            }

            // Copy drag. Clones are built in the same order as SelectedItems, so index i in both
            // lists refers to the same item. Both later loops depend on that pairing.
            if (_shouldCopy)
            {
                List<DiagramItem> clonedDiagramItems = new List<DiagramItem>();

                DiagramItem originalItem = _diagramItem;
                foreach (DiagramItem item in _diagram.SelectedItems)
                {
                    DiagramItem clone = item.Clone();

                    clonedDiagramItems.Add(clone);

                    if (item == _diagramItem)
                    {
                        _diagramItem = clone;
                    }
                }

                // Reconnects each cloned connection to the clones of its start and end nodes when
                // those nodes are selected. Ends on unselected nodes are left as Clone produced
                // them.
                for (int i = 0; i < _diagram.SelectedItems.Count; i++)
                {
                    if (_diagram.SelectedItems[i] is DiagramConnection)
                    {
                        DiagramConnection farenConnection = _diagram.SelectedItems[i] as DiagramConnection;
                        DiagramConnection cloneConnection = clonedDiagramItems[i] as DiagramConnection;
                        if (farenConnection.StartNode != null && farenConnection.StartNode.IsSelected)
                        {
                            int startNodeIndex = _diagram.SelectedItems.IndexOf(farenConnection.StartNode);
                            cloneConnection.StartNode = clonedDiagramItems[startNodeIndex] as DiagramNode;
                        }

                        if (farenConnection.EndNode != null && farenConnection.EndNode.IsSelected)
                        {
                            int endNodeIndex = _diagram.SelectedItems.IndexOf(farenConnection.EndNode);
                            cloneConnection.EndNode = clonedDiagramItems[endNodeIndex] as DiagramNode;
                        }
                    }
                }

                // Batches the selection change. The selection is cleared only after the first
                // clone is accepted by AddDiagramItem, so that if every add fails the original
                // selection is kept.
                _diagram.SelectedItems.BeginSelectionChange();
                {
                    bool hasAddedNewItem = false;
                    foreach (DiagramItem clone in clonedDiagramItems)
                    {
                        bool success = _diagram.AddDiagramItem(clone);

                        if (success)
                        {
                            if (!hasAddedNewItem)
                            {
                                hasAddedNewItem = true;
                                _diagram.SelectedItems.Clear();
                            }

                            _diagram.SelectedItems.Add(clone);
                        }
                    }

                    _diagram.SelectedItems.EndSelectionChange();

                    // No clone was added, so dragging falls back to moving the original item.
                    if (!hasAddedNewItem)
                    {
                        _diagramItem = originalItem;
                    }
                }
            }

            _diagram.HideOptionsPaneButton();
        }

        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release without movement counts as a click and selects the pressed item.
            base.OnMouseLeftButtonUp(sender, e);

            if (!_wasMoved &&
               _diagramItem != null &&
               _diagram.SelectionMode != SelectionMode.None)
            {
                _diagramItem.Diagram.SelectDiagramItem(_diagramItem, false);
            }

            _wasMoved = false;
        }

        protected override bool EndDrag(bool cancel)
        {
            // Moved events are raised only for an uncanceled drag that actually started moving,
            // and only for items whose IsMoved was set by an accepted Moving step. Each event
            // reports the position recorded before the first step and the current position.
            if (!cancel)
            {
                if (_wasMoved)
                {
                    foreach (DiagramItem diagramItem in _diagram.SelectedItems)
                    {
                        DiagramNode diagramNode = diagramItem as DiagramNode;
                        if (diagramNode != null)
                        {
                            DiagramNodeMovingInfo movingInfo = diagramNode.MovingInfo;
                            if (movingInfo != null && movingInfo.IsMoved)
                            {
                                DiagramNodeMovedEventArgs nodeMovedEventArgs = new DiagramNodeMovedEventArgs(diagramNode, movingInfo.OldPosition, diagramNode.Position);
                                _diagram.RaiseNodeMoved(nodeMovedEventArgs);
                            }

                            diagramNode.MovingInfo = null;
                        }

                        DiagramConnection diagramConnection = diagramItem as DiagramConnection;
                        if (diagramConnection != null && diagramConnection.MovingInfo != null)
                        {
                            DiagramConnectionMovingInfo connectionMovingInfo = diagramConnection.MovingInfo;
                            if (connectionMovingInfo.IsMoved)
                            {
                                DiagramConnectionMovedEventArgs connectionMovedEventArgs = new DiagramConnectionMovedEventArgs(diagramConnection, connectionMovingInfo.OldStartPoint, connectionMovingInfo.OldEndPoint, diagramConnection.StartPosition, diagramConnection.EndPosition);
                                _diagram.RaiseConnectionMoved(connectionMovedEventArgs);
                            }

                            diagramConnection.MovingInfo = null;
                        }
                    }
                }
            }

            return base.EndDrag(cancel);
        }
        #endregion
    }

    /// <summary>
    /// Per-node record of one drag gesture, created on the first step and set to null again in
    /// EndDrag.
    /// </summary>
    internal class DiagramNodeMovingInfo
    {
        public Point OldPosition { get; set; }

        /// <summary>
        /// Ensures that the Moved event is raised only once if the actual position is changed.
        /// </summary>
        public bool IsMoved { get; set; }
    }

    /// <summary>
    /// Per-connection record of one drag gesture, holding both end positions from before the first
    /// accepted step.
    /// </summary>
    internal class DiagramConnectionMovingInfo
    {
        public Point OldStartPoint { get; set; }

        public Point OldEndPoint { get; set; }

        /// <summary>
        /// Ensures that the Moved event is raised only once if the actual position is changed.
        /// </summary>
        public bool IsMoved { get; set; }
    }
}
