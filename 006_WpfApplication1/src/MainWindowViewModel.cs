/*
 * Fills a five-column, fifteen-row table with short random text when constructed and exposes its
 * default view as GridItems. Replacing GridItems raises PropertyChanged so bound controls reload.
 */
using System.Data;
using System;
using System.ComponentModel;

namespace WpfApplication1
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private DataView _gridItems;

        public MainWindowViewModel()
        {
            // Assigning through the property raises the change notification, but no handler is
            // attached yet at construction.
            GridItems = CreateTable(5, 15).DefaultView;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            // The event is null until something subscribes.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private DataTable CreateTable(Int32 columns, Int32 rows)
        {
            DataTable table = new DataTable();

            Random random = new Random();

            for (Int32 i = 0; i < columns; i++)
            {
                // Names run "Column 0" to "Column 4", and the cell writes below must build the
                // same names.
                table.Columns.Add(new DataColumn("Column " + i, typeof(string)));
            }

            for (Int32 i = 0; i < rows; i++)
            {
                DataRow row = table.NewRow();

                for (Int32 j = 0; j < columns; j++)
                {
                    // Each cell gets the first four hex characters of a new GUID's text.
                    row["Column " + j] = Guid.NewGuid().ToString().Substring(0, 4); // Random string.
                }

                table.Rows.Add(row);
            }

            return table;
        }

        public DataView GridItems
        {
            get
            {
                return _gridItems;
            }

            set
            {
                _gridItems = value;
                // This string must match the property name exactly, or bindings won't refresh.
                NotifyPropertyChanged("GridItems");
            }
        }
    }
}
