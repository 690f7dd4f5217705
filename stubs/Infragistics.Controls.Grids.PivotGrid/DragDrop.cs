// Stands in for the control library's drag-and-drop engine (Infragistics.DragDrop): a plain stand-in
// that keeps the drop-target settings a panel gives it and does no dragging.
using System.Windows;
using System.Windows.Media;

namespace Infragistics.DragDrop
{
    public class DropTarget
    {
        public bool IsDropTarget { get; set; }
        public Brush DropTargetMarkerBrush { get; set; }

        private readonly System.Collections.ObjectModel.ObservableCollection<string> _dropChannels = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// The channels whose drag sources may drop here.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> DropChannels
        {
            get { return _dropChannels; }
        }
    }

    public static class DragDropManager
    {
        public static readonly DependencyProperty DropTargetProperty =
            DependencyProperty.RegisterAttached("DropTarget", typeof(DropTarget), typeof(DragDropManager), new PropertyMetadata(null));

        public static void SetDropTarget(DependencyObject element, DropTarget value)
        {
            element.SetValue(DropTargetProperty, value);
        }
    }
}
