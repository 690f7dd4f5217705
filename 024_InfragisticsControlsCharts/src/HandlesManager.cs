/*
 * Manages the overlay of editing handles that a diagram draws on a handles canvas above its items.
 * Attached properties record on each item its corner handles, its edge lines and the selection
 * rectangle. The Add methods build these pieces, the Move, Update and Position methods place them
 * again after items change, and RemoveAllHandles clears them. The canvas is expected to hold the
 * selection rectangle as child 0 with every handle after it, since RemoveAllHandles and
 * PositionHandles read child 0 as that rectangle. Positions come from item bounds in world
 * coordinates, converted with the diagram's WorldToViewport before they are set on the canvas.
 */
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace Infragistics.Controls.Charts
{
    using System.Windows.Controls;
    using Infragistics.Controls.Charts.Primitives;
    using System;
    using Infragistics.Controls.Charts.Util;

    internal static class HandlesManager
    {
        #region Handles DependencyProperty Registration

        /// <summary>
        /// Attached property holding the four corner handles made for an item;
        /// AddCornerResizeHandles stores them in bottom-right, bottom-left, top-right, top-left
        /// order, and it stays null until then.
        /// </summary>
        public static readonly DependencyProperty HandlesProperty =
            DependencyProperty.RegisterAttached("Handles", typeof(List<DiagramResizeHandle>), typeof(HandlesManager), new PropertyMetadata(null));

        public static List<DiagramResizeHandle> GetHandles(DependencyObject obj)
        {
            return (List<DiagramResizeHandle>)obj.GetValue(HandlesProperty);
        }

        public static void SetHandles(DependencyObject obj, List<DiagramResizeHandle> value)
        {
            obj.SetValue(HandlesProperty, value);
        }

        #endregion // Handles DependencyProperty Registration

        #region HandleLines DependencyProperty Registration

        /// <summary>
        /// Attached property holding the four edge lines of an item, stored by AddResizeHandleLines
        /// as left, bottom, right, top.
        /// </summary>
        public static readonly DependencyProperty HandleLinesProperty =
            DependencyProperty.RegisterAttached("HandleLines", typeof(List<DiagramResizeHandleLine>), typeof(HandlesManager), new PropertyMetadata(null));

        public static List<DiagramResizeHandleLine> GetHandleLines(DependencyObject obj)
        {
            return (List<DiagramResizeHandleLine>)obj.GetValue(HandleLinesProperty);
        }

        public static void SetHandleLines(DependencyObject obj, List<DiagramResizeHandleLine> value)
        {
            obj.SetValue(HandleLinesProperty, value);
        }
        #endregion // HandleLines DependencyProperty Registration

        #region ResizeRectangle DependencyProperty Registration

        /// <summary>
        /// Attached property recording which Rectangle marks an item's bounds; AddResizingRectangle
        /// sets it to the view's SelectionRectangle, so several items can point at the same
        /// instance.
        /// </summary>
        public static readonly DependencyProperty ResizeRectangleProperty =
            DependencyProperty.RegisterAttached("ResizeRectangle", typeof(Rectangle), typeof(HandlesManager), new PropertyMetadata(null));

        public static Rectangle GetResizeRectangle(DependencyObject obj)
        {
            return (Rectangle)obj.GetValue(ResizeRectangleProperty);
        }

        public static void SetResizeRectangle(DependencyObject obj, Rectangle value)
        {
            obj.SetValue(ResizeRectangleProperty, value);
        }
        #endregion // ResizeRectangle DependencyProperty Registration

        #region AddResizeHandles
        /// <summary>
        /// Adds resize handles and lines for DiagramNode 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="handlesLayer"></param>
        internal static void AddResizeHandles(DiagramItem element, Canvas handlesLayer)
        {
            // A null item adds nothing and leaves the canvas as it was.
            if (element == null)
            {
                return;
            }

            // The rectangle is fitted first, and the lines go onto the canvas before the corner
            // handles, so at equal ZIndex the corners are drawn above the lines they overlap.
            AddResizingRectangle(element);
            AddResizeHandleLines(element, handlesLayer);
            AddCornerResizeHandles(element, handlesLayer);
        }
        #endregion // AddResizeHandles
	
        /// <summary>
        /// Adds the two endpoint handles of a connection. The handle constructor casts the item to
        /// DiagramConnection, so any other kind of item throws InvalidCastException; no attached
        /// list is kept for these handles, so later code finds them only by scanning the canvas.
        /// </summary>
        internal static void AddConnectionResizeHandles(DiagramItem element, Canvas handlesLayer)
        {
            if (element == null)
            {
                return;
            }

            // Each constructor places its handle on the connection's start or end point and sets
            // its cursor, so no separate positioning call follows.
            DiagramConnectionHandle startHandle = new DiagramConnectionHandle(element, DiagramConnectionHandleType.Start);
            DiagramConnectionHandle endHandle = new DiagramConnectionHandle(element, DiagramConnectionHandleType.End);

            handlesLayer.Children.Add(startHandle);
            handlesLayer.Children.Add(endHandle);
        }

        #region RemoveAllHandles
        /// <summary>
        /// Removes all handles and handle lines for all objects on the diagram.
        /// </summary>
        /// <param name="handlesLayer"></param>
        internal static void RemoveAllHandles(Canvas handlesLayer)
        {
            // Leaves only child 0, the selection rectangle, on the canvas and hides it rather than
            // removing it, so later Add calls can reuse it.
            if (handlesLayer != null)
            {
                UIElementCollection handles = handlesLayer.Children;

                // only remove the elements starting from the second one, cuz the first one is the resize reactangle
                int index = 1;
                // The index never changes: each RemoveAt(1) shifts the next child into slot 1, so
                // for five children the loop runs four times and stops when one is left.
                while (handles.Count > 1)
                {
                    UIElement resizable = handles[index];
                    // The Handles attached property is cleared on the removed child itself before
                    // it leaves the canvas.
                    SetHandles(resizable, null);
                    handles.RemoveAt(index);
                }

                // If child 0 is not a Rectangle the as-cast gives null and nothing is hidden.
                Rectangle resizeRect = handles[0] as Rectangle;
                if (resizeRect != null)
                    resizeRect.Visibility = Visibility.Collapsed;
            }
        }
        #endregion // RemoveAllHandles
	
        #region ReasignHandles
        /// <summary>
        /// Reasigns the resizable element to the handles, when the handles stop referring to a particular resizable.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="handlesLayer"></param>
        internal static void ReasignHandles(DiagramItem element, Canvas handlesLayer)
        {
            // Points every child of the canvas at a new item: the Rectangle is refitted to the
            // item's viewport bounds and each handle is retargeted through Reasign, which also
            // places it again. Any other child type raises ArgumentException, so the canvas must
            // hold only the rectangle and handle types.
            UIElementCollection handles = handlesLayer.Children;
                foreach (var h in handles)
                {
                    if (h is Rectangle)
                    {
                        Rectangle rect = h as Rectangle;

                        // The rectangle is copied from the item's bounds converted to viewport
                        // coordinates.
                        Rect boundsRect = element.Diagram.WorldToViewport(element.Bounds);
                        // An empty viewport rectangle leaves the Rectangle at its previous size
                        // and place.
                        if (boundsRect != Rect.Empty)
                        {
                            rect.Width = boundsRect.Width;
                            rect.Height = boundsRect.Height;
                            Canvas.SetLeft(rect, boundsRect.X);
                            Canvas.SetTop(rect, boundsRect.Y);
                        }
                    }
                    else if (h is DiagramResizeHandleBase)
                    {
                        (h as DiagramResizeHandleBase).Reasign(element);
                    }
                    else
                        throw new ArgumentException("Can't reasign handles to such object!");
                }
        }
        #endregion // ReasignHandles

        #region UpdateHandles

        /// <summary>
        /// Updates the handles' position.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="handlesLayer"></param>
        internal static void MoveHandles(DiagramItem item, Canvas handlesLayer)
        {
            // A null canvas does nothing. Otherwise the selection rectangle is refitted to item,
            // and every handle on the canvas, corner, edge or connection, recomputes its place
            // from the item it handles itself, not only the handles of item.
            if (handlesLayer != null)
            {
                AddResizingRectangle(item);

                foreach (object o in handlesLayer.Children)
                {
                    DiagramResizeHandleBase handle = o as DiagramResizeHandleBase;
                    if (handle != null)
                        handle.UpdatePosition();
                }
            }
        }
        #endregion // UpdateHandles

        #region PositionHandles
        /// <summary>
        /// Updates the whole resize/connection part when the user modifies a diagram object.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="handlesLayer"></param>
        internal static void PositionHandles(List<DiagramItem> items, Canvas handlesLayer)
        {
            // Fits the selection rectangle around all given items; the list needs at least one
            // item, because CalculateItemsBounds reads the first item's diagram.
            if (handlesLayer != null)
            {
                Rect itemBounds = CalculateItemsBounds(items);

                // An empty result leaves the rectangle untouched.
                if (itemBounds != Rect.Empty)
                {
                    // Child 0 is taken as the selection rectangle, the same slot RemoveAllHandles
                    // keeps; its visibility is not changed here.
                    Rectangle resizeRect = handlesLayer.Children[0] as Rectangle;

                    resizeRect.Width = itemBounds.Width;
                    resizeRect.Height = itemBounds.Height;
                    Canvas.SetTop(resizeRect, itemBounds.Y);
                    Canvas.SetLeft(resizeRect, itemBounds.X);
                }
            }
        }
        #endregion // PositionHandles

        #region AddResizeHandles
        /// <summary>
        /// Adds resize handles for the four corners of the resizable element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="handlesLayer"></param>
        private static void AddCornerResizeHandles(DiagramItem element, Canvas handlesLayer)
        {
            // Each handle gets a pair of edges naming its corner;
            // DiagramResizeHandle.UpdatePosition accepts only these four combinations and throws
            // for others.
            DiagramResizeHandle topLeft = new DiagramResizeHandle(element, EdgeType.Top | EdgeType.Left);
            DiagramResizeHandle topRight = new DiagramResizeHandle(element, EdgeType.Top | EdgeType.Right);
            DiagramResizeHandle bottomLeft = new DiagramResizeHandle(element, EdgeType.Left | EdgeType.Bottom);
            DiagramResizeHandle bottomRight = new DiagramResizeHandle(element, EdgeType.Bottom | EdgeType.Right);

            handlesLayer.Children.Add(bottomRight);
            handlesLayer.Children.Add(bottomLeft);
            handlesLayer.Children.Add(topRight);
            handlesLayer.Children.Add(topLeft);

            // The stored list keeps the same order in which the handles were added to the canvas.
            List<DiagramResizeHandle> result = new List<DiagramResizeHandle>(4) { bottomRight, bottomLeft, topRight, topLeft };
            SetHandles(element, result);
        }
        #endregion // AddResizeHandle

        #region AddResizeHandleLines
        /// <summary>
        /// Adds resize handle lines for the four sides of the resizable element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="handlesLayer"></param>
        private static void AddResizeHandleLines(DiagramItem element, Canvas handlesLayer)
        {
            // Single edges only; DiagramResizeHandleLine.UpdatePosition throws for combined
            // values.
            DiagramResizeHandleLine top = new DiagramResizeHandleLine(element, EdgeType.Top);
            DiagramResizeHandleLine right = new DiagramResizeHandleLine(element, EdgeType.Right);
            DiagramResizeHandleLine bottom = new DiagramResizeHandleLine(element, EdgeType.Bottom);
            DiagramResizeHandleLine left = new DiagramResizeHandleLine(element, EdgeType.Left);

            handlesLayer.Children.Add(bottom);
            handlesLayer.Children.Add(left);
            handlesLayer.Children.Add(right);
            handlesLayer.Children.Add(top);

            // The stored order (left, bottom, right, top) differs from the order added to the
            // canvas (bottom, left, right, top); code that reads this list by index sees the
            // stored order.
            List<DiagramResizeHandleLine> result = new List<DiagramResizeHandleLine>() { left, bottom, right, top };
            SetHandleLines(element, result);
        }
        #endregion // AddResizeHandleLines

        #region AddResizingRectangle
        /// <summary>
        /// Adds rectangle that serves as resizing rectangle to indicate the element that is being resized.
        /// </summary>
        /// <param name="element"></param>
        internal static void AddResizingRectangle(DiagramItem element)
        {
            // The rectangle is the view's single SelectionRectangle, shared by every item of that
            // diagram, so a call for a second item moves it away from the first.
            Rectangle resizeRect = element.Diagram.View.SelectionRectangle;
            Rect boundsRect = element.Diagram.WorldToViewport(element.Bounds);

            // With empty bounds the rectangle is neither resized, made visible nor recorded on the
            // item.
            if (boundsRect != Rect.Empty)
            {
                //sometimes insertion of this element in canvas could fail due to its empty bounds

                resizeRect.Width = boundsRect.Width;
                resizeRect.Height = boundsRect.Height;
                Canvas.SetLeft(resizeRect, boundsRect.X);
                Canvas.SetTop(resizeRect, boundsRect.Y);
                resizeRect.Visibility = Visibility.Visible;

                HandlesManager.SetResizeRectangle(element, resizeRect);
            }
        }
        #endregion //AddResizingRectangle

        internal static void UpdateConnectionHandles(Canvas handlesLayer)
        {
            // Places only the connection endpoint handles again; corner and edge handles fail the
            // as-cast and are skipped.
            foreach (object o in handlesLayer.Children)
            {
                DiagramConnectionHandle connectionHandle = o as DiagramConnectionHandle;

                if (connectionHandle != null)
                {
                    connectionHandle.UpdatePosition();
                }
            }
        }
        /// <summary>
        /// Adds bounding rectangle around the selected elements
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="handlesLayer"></param>
        internal static void AddBoundingRectangle(List<DiagramItem> elements, Canvas handlesLayer)
        {
            // PositionHandles sizes the rectangle from the combined bounds and this method then
            // makes it visible, which PositionHandles does not do; elements[0] supplies the
            // diagram, so the list must not be empty.
            PositionHandles(elements, handlesLayer);

            Rectangle resizeRect = elements[0].Diagram.View.SelectionRectangle;

            resizeRect.Visibility = Visibility.Visible;
        }

        // space from bounds of all items to the actual content of the bounding rectangle
        private static double MULTIPLE_ITEMS_OFFSET_THICKNESS = 5;

        /// <summary>
        /// Calculates the bounds for all items in the associated diagram
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        private static Rect CalculateItemsBounds(List<DiagramItem> elements)
        {
            // NaN marks a value not yet set, so the first item sets all four extremes whatever
            // their sign.
            double minX = double.NaN;
            double minY = double.NaN;
            double maxX = double.NaN;
            double maxY = double.NaN;

            // Example: items at (0, 0, 10, 10) and (20, 5, 10, 20) give minX 0, minY 0, maxX 30
            // and maxY 25, a union 30 wide and 25 tall in world units.
            foreach (DiagramItem item in elements)
            {
                Rect itemBounds = item.Bounds;

                if (double.IsNaN(minX) || itemBounds.X < minX)
                {
                    minX = itemBounds.X;
                }
                if (double.IsNaN(minY) || itemBounds.Y < minY)
                {
                    minY = itemBounds.Y;
                }
                if (double.IsNaN(maxX) || itemBounds.X + itemBounds.Width > maxX)
                {
                    maxX = itemBounds.X + itemBounds.Width;
                }
                if (double.IsNaN(maxY) || itemBounds.Y + itemBounds.Height > maxY)
                {
                    maxY = itemBounds.Y + itemBounds.Height;
                }
            }

            Rect rectBounds = new Rect(new Point(minX, minY), new Point(maxX, maxY));
            // The union is converted as a whole and the margin is applied afterwards, so
            // MULTIPLE_ITEMS_OFFSET_THICKNESS is measured in viewport units whatever the zoom.
            rectBounds = elements[0].Diagram.WorldToViewport(rectBounds);

            if (rectBounds != Rect.Empty)
            {
                // stretch rectangle a little bit if its not empty
                rectBounds = rectBounds.Inflate(MULTIPLE_ITEMS_OFFSET_THICKNESS);
            }
            return rectBounds;
        }
    }
}
