// Plain stand-in for the dock manager control: the docked panes are laid out around the document
// area in a DockPanel; no floating, pinning or drag-docking.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]

namespace Infragistics.Windows.DockManager
{
    public enum InitialPaneLocation
    {
        DockedLeft,
        DockedTop,
        DockedRight,
        DockedBottom
    }

    [ContentProperty("Content")]
    public class XamDockManager : DockPanel
    {
        public static readonly DependencyProperty InitialLocationProperty = DependencyProperty.RegisterAttached(
            "InitialLocation", typeof(InitialPaneLocation), typeof(XamDockManager), new PropertyMetadata(InitialPaneLocation.DockedLeft));

        private readonly ObservableCollection<SplitPane> _panes = new ObservableCollection<SplitPane>();
        private UIElement _content;

        public XamDockManager()
        {
            _panes.CollectionChanged += OnPanesChanged;
        }

        public static InitialPaneLocation GetInitialLocation(DependencyObject d) { return (InitialPaneLocation)d.GetValue(InitialLocationProperty); }
        public static void SetInitialLocation(DependencyObject d, InitialPaneLocation value) { d.SetValue(InitialLocationProperty, value); }

        public ObservableCollection<SplitPane> Panes { get { return _panes; } }

        /// <summary>The document area; it fills what the docked panes leave.</summary>
        public UIElement Content
        {
            get { return _content; }
            set
            {
                if (_content != null)
                    Children.Remove(_content);
                _content = value;
                if (value != null)
                    Children.Add(value);
            }
        }

        private void OnPanesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (SplitPane pane in e.NewItems)
                {
                    switch (GetInitialLocation(pane))
                    {
                        case InitialPaneLocation.DockedTop: SetDock(pane, System.Windows.Controls.Dock.Top); break;
                        case InitialPaneLocation.DockedRight: SetDock(pane, System.Windows.Controls.Dock.Right); break;
                        case InitialPaneLocation.DockedBottom: SetDock(pane, System.Windows.Controls.Dock.Bottom); break;
                        default: SetDock(pane, System.Windows.Controls.Dock.Left); break;
                    }
                    // Docked panes go before the document area, which fills the rest.
                    Children.Insert(Children.Count - (_content != null ? 1 : 0), pane);
                }
            }
            if (e.OldItems != null)
            {
                foreach (SplitPane pane in e.OldItems)
                    Children.Remove(pane);
            }
        }
    }

    /// <summary>Stand-in: holds panes one beside another.</summary>
    public class SplitPane : StackPanel
    {
    }

    /// <summary>Stand-in: panes as tabs.</summary>
    public class TabGroupPane : TabControl
    {
    }

    /// <summary>Stand-in: one pane, shown as a tab with its header.</summary>
    public class ContentPane : TabItem
    {
    }

    /// <summary>Stand-in: the document area of the dock manager.</summary>
    public class DocumentContentHost : ContentControl
    {
    }
}
