/*
 * Defines a trade row that holds each attribute as a Near/Far pair, and a control that binds four
 * sample rows to a grid. When the user drags a column, the handler moves that column's counterpart
 * to the same column: Near fields go on row 0 and Far fields on row 1, so each pair stays stacked.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;

namespace BlotterSpike
{
    /// <summary>
    /// Each Near property has a Far partner whose name differs only in that prefix. The field-move
    /// handler relies on this to find a column's partner.
    /// </summary>
    public class DataModel
    {
        public string NearSubRootId { get; set; }
        public string FarSubRootId { get; set; }
        
        public string NearRef { get; set; }
        public string FarRef { get; set; }


        public string NearName { get; set; }
        public string FarName { get; set; }

        public string NearCurrency1 { get; set; }
        public string FarCurrency1 { get; set; }

        public string NearCurrency2 { get; set; }
        public string FarCurrency2 { get; set; }

        public decimal NearAmount1 { get; set; }
        public decimal FarAmount1 { get; set; }

        /// <summary>
        /// These have no setter and are never assigned, so they read as 0 in every row.
        /// </summary>
        public decimal NearAmount2 { get; }
        public decimal FarAmount2 { get; }
    }
    public partial class TheXamDataGridBlotter : UserControl
    {
        /// <summary>
        /// Holds the rows bound to the grid. Because it is an ObservableCollection, later additions
        /// or removals notify the grid.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DataModel> tradeData;
        public TheXamDataGridBlotter()
        {
            InitializeComponent();
            tradeData = new System.Collections.ObjectModel.ObservableCollection<DataModel>();
            var row1 = new DataModel
            {
                NearRef = "ABC",
                NearAmount1 = 10,
                NearSubRootId = "1",
                
                FarRef = "DEF",
                FarAmount1 = 10,
                FarSubRootId = "1",

                NearName = "NearNameABC",
                FarName = "FarNameABC",

                NearCurrency1 = "GBP",
                FarCurrency1 = "EUR"
            };
            var row2 = new DataModel
            {
                NearRef = "GHI",
                NearAmount1 = 20,
                NearSubRootId = "2",
                
                FarRef = "JKL",
                FarAmount1 = 10,
                FarSubRootId = "2",

                NearName = "NearNameGHI",
                FarName = "FarNameGHI",

                NearCurrency1 = "USD",
                FarCurrency1 = "JPY"
            };
            // This row sets only Near values, so its Far strings stay null and FarAmount1 stays 0.
            var row3 = new DataModel
            {
                NearRef = "MNO",
                NearAmount1 = 20,
                NearSubRootId = "3",


                NearName = "NearNameMNO",

                NearCurrency1 = "CZK",
            };
            var row4 = new DataModel
            {
                NearRef = "PQR",
                NearAmount1 = 30,
                NearSubRootId = "4",
                
                FarRef = "STU",
                FarAmount1 = 10,
                FarSubRootId = "4",

                NearName = "NearNamePQR",
                FarName = "FarNamePQR",

                NearCurrency1 = "CHF",
                FarCurrency1 = "NZD"
            };
            tradeData.Add(row1);
            tradeData.Add(row2);
            tradeData.Add(row3);
            tradeData.Add(row4);
            XamDataGrid1.DataSource = tradeData;
        }

        private void TheXamDataGridBlotter_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void XamDataGrid1_OnFieldPositionChanged(object sender, FieldPositionChangedEventArgs e)
        {
            // Swapping the prefix gives the partner's name, so NearRef gives FarRef and FarName
            // gives NearName. A name without "Near" has "Far" replaced.
            var mirrorFieldName = e.Field.Name.Contains("Near") ? e.Field.Name.Replace("Near", "Far") : e.Field.Name.Replace("Far", "Near");
            var mirrorField = XamDataGrid1.FieldLayouts[0].Fields[mirrorFieldName];

            // Returns without moving anything when the lookup yields no field of that name.
            if (mirrorField == null) return;

            // For example, dragging NearRef to column 3 puts FarRef at column 3, row 1, with the
            // dragged field's spans.
            var columnRow = mirrorField.Name.Contains("Near") ? 0 : 1;
            
            mirrorField.ActualPosition = new Infragistics.Windows.DataPresenter.FieldPosition(e.Field.ActualPosition.Column, columnRow, e.Field.ActualPosition.ColumnSpan, e.Field.ActualPosition.RowSpan);
            // Called after the move so the layout can resolve any field that now shares a position
            // with the moved partner.
            XamDataGrid1.FieldLayouts[0].EnsureUniqueFieldPositions();
        }
    }
}
