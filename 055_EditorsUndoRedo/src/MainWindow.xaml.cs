/*
 * Window code-behind that cancels the numeric editor's Undo and Redo commands by name and keeps a
 * routed command binding permanently unable to execute.
 */
using Infragistics.Windows.Editors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using Infragistics.Windows.Controls.Events;

namespace EditorsUndoRedo
{
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
		}

        private void NumericEditor_ExecutingCommand(object sender, Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            // Name comparison is exact and case-sensitive, so other spellings still run.
            if (e.Command.Name.Equals("Undo") || e.Command.Name.Equals("Redo"))
            {
                e.Cancel = true;
            }
        }

		private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
            int a = 1;
            ++a;
		}

		private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
            // False keeps the bound command disabled in the UI.
            e.CanExecute = false;
		}      
    }
}
