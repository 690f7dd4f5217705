// Plain stand-in for the control library's ribbon (XamRibbon and its tabs, groups and button
// tools): a tab strip whose tabs show their groups of buttons side by side.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.Ribbon.Events;

[assembly: XmlnsDefinition("http://infragistics.com/Ribbon", "Infragistics.Windows.Ribbon")]
[assembly: XmlnsDefinition("http://infragistics.com/Ribbon", "Infragistics.Windows.Ribbon.Events")]

namespace Infragistics.Windows.Ribbon
{
    [ContentProperty("Tabs")]
    public class XamRibbon : TabControl
    {
        private readonly ObservableCollection<RibbonTabItem> _tabs = new ObservableCollection<RibbonTabItem>();

        public XamRibbon()
        {
            ItemsSource = _tabs;
        }

        public ObservableCollection<RibbonTabItem> Tabs
        {
            get { return _tabs; }
        }

        public RibbonTabItem SelectedTab
        {
            get { return SelectedItem as RibbonTabItem; }
            set { SelectedItem = value; }
        }

        public event EventHandler<RibbonTabItemSelectedEventArgs> RibbonTabItemSelected;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (RibbonTabItemSelected != null)
                RibbonTabItemSelected(this, new RibbonTabItemSelectedEventArgs(SelectedTab));
        }
    }

    [ContentProperty("RibbonGroups")]
    public class RibbonTabItem : TabItem
    {
        private readonly ObservableCollection<RibbonGroup> _groups = new ObservableCollection<RibbonGroup>();

        public RibbonTabItem()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            Content = new ItemsControl { ItemsSource = _groups, ItemsPanel = new ItemsPanelTemplate(panel) };
        }

        public ObservableCollection<RibbonGroup> RibbonGroups
        {
            get { return _groups; }
        }
    }

    public class RibbonGroup : HeaderedItemsControl
    {
        public string Caption
        {
            get { return Header as string; }
            set { Header = value; }
        }
    }

    public class ButtonTool : Button
    {
        public string Caption
        {
            get { return Content as string; }
            set { Content = value; }
        }
    }
}

namespace Infragistics.Windows.Ribbon.Events
{
    public class RibbonTabItemSelectedEventArgs : RoutedEventArgs
    {
        public RibbonTabItemSelectedEventArgs(RibbonTabItem newSelectedRibbonTabItem)
        {
            NewSelectedRibbonTabItem = newSelectedRibbonTabItem;
        }

        public RibbonTabItem NewSelectedRibbonTabItem { get; private set; }
    }
}
