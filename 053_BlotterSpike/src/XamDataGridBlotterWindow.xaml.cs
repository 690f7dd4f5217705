/*
 * Window that only loads its markup-defined content through InitializeComponent.
 */
using System.Windows;

namespace BlotterSpike
{
    public partial class XamDataGridBlotterWindow : Window
    {
        public XamDataGridBlotterWindow()
        {
            InitializeComponent();
        }
    }
}
