/*
 * Adds two attached properties that keep a XamRibbon's selected tab and a RootTabs value in step.
 * Setting SelectedTabItem selects the tab whose Name equals the enum value's name. Enabling
 * EnableSelectedTabGetBinding subscribes to tab selection, so a user's click writes the matching
 * enum value back and the two-way binding works in both directions.
 */
using Infragistics.Windows.Ribbon;
using Infragistics.Windows.Ribbon.Events;
using System;
using System.Linq;
using System.Windows;

namespace SYSALIN.NA5.UI
{
    public class XamRibbonHelper
    {
        /// <summary>
        /// Defaults to SessionsTab, but a default value never raises the change callback, so the
        /// ribbon's tab is only set once a value is assigned.
        /// </summary>
        public static DependencyProperty SelectedTabItemProperty =
    DependencyProperty.RegisterAttached("SelectedTabItem", typeof(RootTabs), typeof(XamRibbonHelper),
        new FrameworkPropertyMetadata(RootTabs.SessionsTab,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTabChanged));

        static void OnSelectedTabChanged(
    DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue != null)
            {
                (sender as XamRibbon).SelectedTab = (sender as XamRibbon).Tabs.SingleOrDefault(p => p.Name == args.NewValue.ToString());
            }
        }

        public static void SetSelectedTabItem(XamRibbon sender, RootTabs value)
        {
            sender.SetValue(SelectedTabItemProperty, value);
        }

        public static RootTabs GetSelectedTabItem(XamRibbon sender)
        {
            return (RootTabs)sender.GetValue(SelectedTabItemProperty);
        }

        public static DependencyProperty EnableSelectedTabGetBindingProperty =
DependencyProperty.RegisterAttached("EnableSelectedTabGetBinding", typeof(bool), typeof(XamRibbonHelper),
    new FrameworkPropertyMetadata(OnEnableSelectedTabGetBindingChanged));

        static void OnEnableSelectedTabGetBindingChanged(
DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Unsubscribing for the old value first stops repeated toggling from attaching the
            // handler twice.
            if (args.OldValue != null && (bool)args.OldValue)
                (sender as XamRibbon).RibbonTabItemSelected -= XamRibbonHelper_RibbonTabItemSelected;

            if (args.NewValue != null && (bool)args.NewValue)
                (sender as XamRibbon).RibbonTabItemSelected += XamRibbonHelper_RibbonTabItemSelected;
        }

        public static void SetEnableSelectedTabGetBinding(XamRibbon sender, bool value)
        {
            sender.SetValue(EnableSelectedTabGetBindingProperty, value);
        }

        public static bool GetEnableSelectedTabGetBinding(XamRibbon sender)
        {
            return (bool)sender.GetValue(EnableSelectedTabGetBindingProperty);
        }

        static void XamRibbonHelper_RibbonTabItemSelected(object sender, RibbonTabItemSelectedEventArgs e)
        {
            if (e.NewSelectedRibbonTabItem != null)
            {
                if (!(sender is XamRibbon))
                    return;

                RootTabs selectedRibbonTabItem;
                // Tabs whose names are not RootTabs members are ignored; writing the value back
                // re-enters OnSelectedTabChanged, which selects the same tab again.
                if (Enum.TryParse<RootTabs>(e.NewSelectedRibbonTabItem.Name, out selectedRibbonTabItem))
                {
                    (sender as XamRibbon).SetValue(SelectedTabItemProperty, selectedRibbonTabItem);
                }
            }
        }
    }
}
