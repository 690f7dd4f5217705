using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Infragistics.Collections;
using Infragistics.Controls.Grids;

namespace AddRemoveColumn
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One column instance and one group instance live for the window's lifetime, so Add and
        /// Remove always act on the same objects rather than on new copies.
        /// </summary>
        TextColumn newCol = new TextColumn();
        GroupColumn virtualSection = new GroupColumn();
      
        public MainWindow()
        {
            InitializeComponent();
            // Create data source.
            List<Security> data = new List<Security>();
           
            // Add default rows
            data.Add(new Security { SecurityName = "Microsoft", IndustryName = "IT", Price = "30", Ticker = "MSFT", NewAttribute = "123" });
            data.Add(new Security { SecurityName = "Fidelity", IndustryName = "Finance", Price = "65", Ticker = "FIL", NewAttribute = "555" });
            data.Add(new Security { SecurityName = "Facebook", IndustryName = "IT", Price = "50", Ticker = "FB", NewAttribute = "925" });
            data.Add(new Security { SecurityName = "Indial Oil", IndustryName = "Energy", Price = "20", Ticker = "IO", NewAttribute = "855" });

            // Bind data source.
            this.xamGrid1.ItemsSource = data;

        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // While the group is in the grid, Add does nothing: adding the same instances again
            // would put a second column with the same key into the grid.
            if (xamGrid1.Columns.Contains(virtualSection))
                return;

            newCol.Key = "NewAttribute";
            newCol.HeaderText = "New Attribute";
            newCol.Width = new ColumnWidth(100, false);
            virtualSection.Key = "Virtual";
            virtualSection.HeaderText = "Virtual"; 

            // The column goes into the group before the group joins the grid, so it appears under
            // the "Virtual" grouped header.
            virtualSection.Columns.Add(newCol);
            xamGrid1.Columns.Add(virtualSection); 
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            // Removal reverses the add order: the column leaves the group first, then the group
            // leaves the grid.
            virtualSection.Columns.Remove(newCol); 
            xamGrid1.Columns.Remove(virtualSection); 
        }

    }

    public class Security { 
	#region public properties
		public string SecurityName { get; set; }
		public string Ticker { get; set; }
		public string IndustryName { get; set; }
		public string Price { get; set; }
		/// <summary>
		/// Rows carry NewAttribute from the start, so the key bound on Add already has values to
		/// show.
		/// </summary>
		public string NewAttribute { get; set; }
	#endregion

	#region constructor
		public Security() {}
		public Security(string securityName, string ticker, string industry, string price, string newAttribute) {
			this.SecurityName = securityName;
			this.Ticker = ticker;
			this.IndustryName = industry;
			this.Price = price;
			this.NewAttribute = newAttribute;
		}
	#endregion
    }
}
