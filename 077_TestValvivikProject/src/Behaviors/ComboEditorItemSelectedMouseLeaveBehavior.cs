/*
 * Defines an attached boolean property for Infragistics combo editor items. When the property's
 * value changes on a ComboEditorItemControl, its change callback subscribes a handler to that
 * item's MouseLeave event. The static getter and setter read and write the value through the
 * registered property.
 */
using System.Windows;
using System.Windows.Input;
using Infragistics.Controls.Editors;

namespace TestValvivikProject.Behaviors
{
    public class ComboEditorItemSelectedMouseLeaveBehavior
    {
        public static bool GetSelectedItemMouseLeave(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectedItemMouseLeaveProperty);
        }

        public static void SetSelectedItemMouseLeave(
          DependencyObject obj,
          bool value)
        {
            obj.SetValue(SelectedItemMouseLeaveProperty, value);
        }

        /// <summary>
        /// Registered with a default of false. WPF calls OnItemMouseLeave only when the effective
        /// value actually changes, such as when XAML sets it to true on an item.
        /// </summary>
        public static readonly DependencyProperty SelectedItemMouseLeaveProperty =
            DependencyProperty.RegisterAttached("SelectedItemMouseLeave",
        typeof(bool), typeof(ComboEditorItemSelectedMouseLeaveBehavior),
        new PropertyMetadata(false, OnItemMouseLeave));

        private static void OnItemMouseLeave(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboeditoritem = d as ComboEditorItemControl;
            // Elements of any other type are ignored, so setting the property on them has no
            // effect beyond storing the value.
            if (comboeditoritem != null)
            {
                var itemControl = comboeditoritem;
                itemControl.MouseLeave += new MouseEventHandler(itemControl_MouseLeave);
            }
        }
        private static void itemControl_MouseLeave(object sender, MouseEventArgs e)
        {
            var d = sender as ComboEditorItemControl;
        }
    }
}
