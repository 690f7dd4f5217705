/*
 * Model item with a settable WPF border colour and border thickness.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Reports
{
    internal interface IBordered
    {
        Color BorderColor { get; set; }

        Thickness BorderThickness { get; set; }
    }
 }
