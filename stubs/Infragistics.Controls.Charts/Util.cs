// Small helpers of the chart library (palette lookup, colour and brush maths, value
// interpolation, element detaching) that the chart sources call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics
{
    internal static class ArrayUtil
    {
        /// <summary>
        /// The item at index modulo the count; default when the list is null or empty.
        /// </summary>
        public static T GetModulus<T>(IList<T> items, int index)
        {
            if (items == null || items.Count == 0)
                return default(T);

            return items[((index % items.Count) + items.Count) % items.Count];
        }

        public static object GetModulusObject(IList items, int index)
        {
            if (items == null || items.Count == 0)
                return null;

            return items[((index % items.Count) + items.Count) % items.Count];
        }
    }

    internal static class ColorUtil
    {
        public static Color FromString(string value)
        {
            return (Color)ColorConverter.ConvertFromString(value);
        }

        /// <summary>
        /// The colour of a solid brush, or the first stop of a gradient; transparent otherwise.
        /// </summary>
        public static Color FromBrush(Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            if (solid != null)
                return solid.Color;

            GradientBrush gradient = brush as GradientBrush;
            if (gradient != null && gradient.GradientStops.Count > 0)
                return gradient.GradientStops[0].Color;

            return Colors.Transparent;
        }

        /// <summary>
        /// Moves each channel the fraction <paramref name="interpolation"/> towards white.
        /// </summary>
        public static Color GetLightened(Color color, double interpolation)
        {
            return Color.FromArgb(color.A,
                (byte)(color.R + (255 - color.R) * interpolation),
                (byte)(color.G + (255 - color.G) * interpolation),
                (byte)(color.B + (255 - color.B) * interpolation));
        }

        public static Color GetInterpolation(Color min, double p, Color max)
        {
            double q = 1 - p;
            return Color.FromArgb(
                (byte)(min.A * q + max.A * p),
                (byte)(min.R * q + max.R * p),
                (byte)(min.G * q + max.G * p),
                (byte)(min.B * q + max.B * p));
        }
    }

    internal static class BrushUtil
    {
        public static Brush GetLightened(Brush brush, double interpolation)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            if (solid == null)
                return brush;

            return new SolidColorBrush(ColorUtil.GetLightened(solid.Color, interpolation));
        }

        /// <summary>
        /// A brush between two brushes: solid colours blend in RGB; otherwise (or with
        /// NoInterpolation) the nearer brush is taken.
        /// </summary>
        public static Brush GetInterpolation(Brush min, double p, Brush max, InterpolationMode mode)
        {
            SolidColorBrush minSolid = min as SolidColorBrush;
            SolidColorBrush maxSolid = max as SolidColorBrush;
            if (mode == InterpolationMode.NoInterpolation || minSolid == null || maxSolid == null)
                return p < 0.5 ? (min ?? max) : (max ?? min);

            return new SolidColorBrush(ColorUtil.GetInterpolation(minSolid.Color, p, maxSolid.Color));
        }
    }

    internal static class BrushCollectionUtil
    {
        public static BrushCollection From(IEnumerable<Color> colors)
        {
            BrushCollection brushes = new BrushCollection();
            foreach (Color color in colors)
                brushes.Add(new SolidColorBrush(color));
            return brushes;
        }
    }

    internal static class InterpolationUtil
    {
        /// <summary>
        /// Fills <paramref name="target"/> with one value per slot of the longer of the two
        /// lists; a slot missing from one list is taken from <paramref name="create"/>.
        /// </summary>
        public static void InterpolateValues<T>(IList<T> target, double p, IList<T> min, IList<T> max, Func<T> create, Func<double, double, T, T, T> interpolate)
        {
            int count = Math.Max(min.Count, max.Count);
            double q = 1 - p;

            while (target.Count > count)
                target.RemoveAt(target.Count - 1);

            for (int i = 0; i < count; i++)
            {
                T minValue = i < min.Count ? min[i] : create();
                T maxValue = i < max.Count ? max[i] : create();
                T value = interpolate(p, q, minValue, maxValue);
                if (i < target.Count)
                    target[i] = value;
                else
                    target.Add(value);
            }
        }
    }
}

namespace Infragistics.Controls.Charts.Util
{
    internal static class Extensions
    {
        /// <summary>
        /// Removes an element from the panel or content control that holds it.
        /// </summary>
        public static void Detach(this FrameworkElement element)
        {
            if (element == null)
                return;

            Panel panel = element.Parent as Panel;
            if (panel != null)
            {
                panel.Children.Remove(element);
                return;
            }

            ContentControl content = element.Parent as ContentControl;
            if (content != null)
                content.Content = null;
        }

        public static Brush GetLightened(this Brush brush, double interpolation)
        {
            return BrushUtil.GetLightened(brush, interpolation);
        }

        public static DoubleCollection Duplicate(this DoubleCollection values)
        {
            return values == null ? null : new DoubleCollection(values);
        }
    }
}
