// Rect helper of the diagram (Infragistics.Controls.Charts.Util) that HandlesManager calls.
using System.Windows;

namespace Infragistics.Controls.Charts.Util
{
    internal static class RectUtil
    {
        /// <summary>
        /// Returns the rectangle grown by <paramref name="amount"/> on every side.
        /// </summary>
        public static Rect Inflate(this Rect rect, double amount)
        {
            if (rect.IsEmpty)
                return rect;

            return new Rect(rect.X - amount, rect.Y - amount, rect.Width + 2 * amount, rect.Height + 2 * amount);
        }
    }
}
