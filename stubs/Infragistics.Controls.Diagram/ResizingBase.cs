// Resize arithmetic of the diagram: moves the dragged edges of a node to the mouse, keeping the
// opposite edges in place and, with Shift or MaintainAspectRatio, the node's width/height ratio.
using System;
using System.Windows;
using Infragistics.Controls.Charts.Primitives;

namespace Infragistics.Controls.Charts.DraggingControllers
{
    internal class ResizingBase
    {
        /// <summary>True while Shift is held: keep the aspect ratio.</summary>
        public bool ModifierKey { get; set; }

        /// <summary>The node has no width (a vertical line): only its height changes.</summary>
        public bool IsOnlyWidthZero { get; set; }

        /// <summary>The node has no height (a horizontal line): only its width changes.</summary>
        public bool IsOnlyHeightZero { get; set; }

        /// <summary>
        /// Resizes <paramref name="node"/> so the handle's edges follow the mouse at
        /// (<paramref name="mouseX"/>, <paramref name="mouseY"/>) in world units; an edge never
        /// passes the opposite one.
        /// </summary>
        public void Resize(DiagramResizeHandleBase handle, DiagramNode node, Rect windowRect, double mouseX, double mouseY, double offsetX, double offsetY)
        {
            Rect bounds = node.Bounds;
            double left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom;
            EdgeType edges = handle.HandlePosition;

            if (!IsOnlyWidthZero)
            {
                if ((edges & EdgeType.Left) != 0)
                    left = Math.Min(mouseX, right);
                if ((edges & EdgeType.Right) != 0)
                    right = Math.Max(mouseX, left);
            }

            if (!IsOnlyHeightZero)
            {
                if ((edges & EdgeType.Top) != 0)
                    top = Math.Min(mouseY, bottom);
                if ((edges & EdgeType.Bottom) != 0)
                    bottom = Math.Max(mouseY, top);
            }

            double width = right - left;
            double height = bottom - top;

            bool isCorner = ((edges & (EdgeType.Left | EdgeType.Right)) != 0) && ((edges & (EdgeType.Top | EdgeType.Bottom)) != 0);
            if ((ModifierKey || node.MaintainAspectRatio) && isCorner && node.ResizeRatio > 0 && width > 0 && height > 0)
            {
                if (width / height > node.ResizeRatio)
                    width = height * node.ResizeRatio;
                else
                    height = width / node.ResizeRatio;

                if ((edges & EdgeType.Left) != 0)
                    left = right - width;
                if ((edges & EdgeType.Top) != 0)
                    top = bottom - height;
            }

            node.Position = new Point(left, top);
            node.Width = width;
            node.Height = height;
        }
    }
}
