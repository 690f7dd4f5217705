/*
 * Adds drop-down handling to a VALVIVIKXamComboEditor. Wiring is deferred until the editor's
 * Loaded event. At that point the behavior finds the editor's inner SpecializedTextBox, hooks its
 * text and focus events, and binds its Text two-way to the editor's SelectedPanelistValue. The
 * drop-down opens while the box is focused or edited with empty text. It closes when the box loses
 * focus or a non-null item is selected. OnDetaching removes the same handlers.
 */
using Infragistics.Controls.Editors.Primitives;
using Infragistics.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using TestValvivikProject.CustomControls;

namespace TestValvivikProject.Behaviors
{
    public class XamEditComboValueBehaviour : Behavior<VALVIVIKXamComboEditor>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // The text box sits in the editor's templated visual tree, which normally exists only
            // once the control has loaded, so the lookup waits for Loaded.
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            var tb = (SpecializedTextBox)Utilities.GetDescendantFromType((DependencyObject)this.AssociatedObject, typeof(SpecializedTextBox), false);
            if (tb != null)
            {
                tb.TextChanged -= this.tb_TextChanged;
                tb.GotFocus -= this.tb_GotFoccused;
                tb.LostFocus -= this.tb_LostFocus;
            }
            this.AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes this a one-time setup even if the editor is loaded again,
            // which avoids duplicate handlers and bindings.
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            this.AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            var tb = (SpecializedTextBox)Utilities.GetDescendantFromType((DependencyObject)this.AssociatedObject, typeof(SpecializedTextBox), false);
            if (tb != null)
            {
                tb.TextChanged += this.tb_TextChanged;
                tb.GotFocus += this.tb_GotFoccused;
                tb.LostFocus += this.tb_LostFocus;
                // PropertyChanged trigger pushes every keystroke into SelectedPanelistValue
                // immediately instead of waiting for focus loss. TwoWay also lets code that sets
                // the property change the visible text.
                var myBinding = new Binding
                {
                    Path = new PropertyPath("SelectedPanelistValue"),
                    Source = this.AssociatedObject,
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                BindingOperations.SetBinding(tb, TextBox.TextProperty, myBinding);
            }
            base.OnDetaching();
        }

        private void AssociatedObject_SelectionChanged(object sender, Infragistics.Controls.Editors.SelectionChangedEventArgs e)
        {
            // A selection change that leaves nothing selected (null) keeps the drop-down as it is.
            if(AssociatedObject.SelectedItem != null)
            {
                AssociatedObject.IsDropDownOpen = false;
            }
        }

        private void tb_LostFocus(object sender, RoutedEventArgs e)
        {
            this.AssociatedObject.IsDropDownOpen = false;
        }

        private void tb_GotFoccused(object sender, RoutedEventArgs e)
        {
            var tb = (SpecializedTextBox)Utilities.GetDescendantFromType((DependencyObject)this.AssociatedObject, typeof(SpecializedTextBox), false);
            // Entering an empty box shows the full list; a box that already has text keeps the
            // drop-down closed.
            if (string.IsNullOrEmpty(tb.Text))
                this.AssociatedObject.IsDropDownOpen = true;
        }

        private void tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as SpecializedTextBox;
            // Clearing the text, for example by deleting the last character, reopens the list;
            // non-empty text leaves its state unchanged.
            if (string.IsNullOrEmpty(tb.Text))
                this.AssociatedObject.IsDropDownOpen = true;
        }
    }
}
