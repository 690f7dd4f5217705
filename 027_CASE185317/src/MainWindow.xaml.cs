/*
 * Hosts a window whose diagram handler blocks every item from being added and writes to debug
 * output how many outgoing connections the diagram's second item has.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Controls.Events;
using System.Diagnostics;

namespace CASE_185317
{
    public partial class App : Application {}

    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void diagram_ItemAdding(object sender, DiagramItemAddingEventArgs e)
        {
            e.Cancel = true;
            // The diagram needs at least two items, and the second must be a DiagramNode, or this
            // line throws.
            var node = (DiagramNode)((XamDiagram)sender).Items[1];
            Debug.WriteLine(node.OutgoingConnections.Count());
        }
    }
}
