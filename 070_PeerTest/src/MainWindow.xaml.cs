/*
 * Shows a window that binds to itself, exposes a list of cars grouped by make, and expands a grid
 * element through UI Automation when a button is clicked. The CarViewSource getter creates its
 * view source once, but assigns a new list and refreshes the view on every read. The click handler
 * walks the automation tree of MyDataGrid by fixed child positions and expands the element it
 * reaches.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Data;
using Infragistics.Windows.DataPresenter;

namespace PeerTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private CollectionViewSource _carViewSource;

        public MainWindow()
        {
            InitializeComponent();
            // Making the window its own DataContext lets bindings reach CarViewSource directly.
            DataContext = this;
        }

        /// <summary>
        /// Gets the CarViewSource.
        /// </summary>
        public CollectionViewSource CarViewSource
        {
            get
            {
                // The view source and its Make grouping are created only on the first read and
                // kept after that.
                if (_carViewSource == null)
                {
                    _carViewSource = new CollectionViewSource();

                    _carViewSource.GroupDescriptions.Clear();
                    // With the list below, this gives three groups: Toyota with three cars, and
                    // Subaru and Chevy with two each.
                    var groupDescription = new PropertyGroupDescription("Make");
                    _carViewSource.GroupDescriptions.Add(groupDescription);
                }

                // This runs on every read, so each read replaces the previous list with a new one.
                _carViewSource.Source = new List<Car>
                {
                    new Car
                    {
                        Make = "Toyota",
                        Model = "Corrolla",
                        Year = 1999
                    },
                    new Car
                    {
                        Make = "Toyota",
                        Model = "Prius",
                        Year = 2004
                    },
                    new Car
                    {
                        Make = "Toyota",
                        Model = "Camry",
                        Year = 2009
                    },
                    new Car
                    {
                        Make = "Subaru",
                        Model = "Outback",
                        Year = 2006
                    },
                    new Car
                    {
                        Make = "Subaru",
                        Model = "Forrester",
                        Year = 2013
                    },
                    new Car
                    {
                        Make = "Chevy",
                        Model = "Impala",
                        Year = 2004
                    },
                    new Car
                    {
                        Make = "Chevy",
                        Model = "Corvette",
                        Year = 2006
                    }
                };

                _carViewSource.View.Refresh();

                return _carViewSource;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var peer = UIElementAutomationPeer.CreatePeerForElement(MyDataGrid);
            // Fixed positions are used here: the peer's first child, then that child's second
            // child. Indexing throws if the tree has fewer children.
            var child = peer.GetChildren()[0];
            var grandChild = child.GetChildren()[1];

            // The cast gives null if the element does not support ExpandCollapse.
            var provider = grandChild.GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;
            provider.Expand();
        }
    }
}
