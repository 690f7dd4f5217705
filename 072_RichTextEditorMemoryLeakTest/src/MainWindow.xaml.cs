/*
 * Opens a new editor window per button click, keeps a field on the latest one, and drops that
 * field and the Closed subscription when a window closes.
 */
using System;
using System.Windows;

namespace RichTextEditor_MemoryLeakTest
{
    public partial class MainWindow : Window
    {
        private RichTextEditorWindow richTextWindow;
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            richTextWindow = new RichTextEditorWindow();
            richTextWindow.Show();
            richTextWindow.Closed += richTextWindow_Closed;
        }

        void richTextWindow_Closed(object sender, EventArgs e)
        {
            var window = (RichTextEditorWindow)sender;
            window.Closed -= richTextWindow_Closed;
            // Clicking twice replaces the field, so only the latest window's closing clears it.
            if (richTextWindow == window)
                richTextWindow = null;
        }
    }
}
