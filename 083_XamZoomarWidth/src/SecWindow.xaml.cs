/*
 * Keeps a zoombar and two date-time editors in step over the 390 minutes from 9:30 today to 16:00.
 * Zoombar range values are treated as fractions of that span: multiplying by 39 * 10 = 390 turns
 * them into minutes after 9:30, and the editor handlers divide by the same factors to go back. The
 * button resets the editors to the full span and binds freshly generated data as the window's data
 * context.
 */
using System;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Infragistics.Controls;
using System.Windows;

namespace XamZoomarWidth
{
    /// <summary>
    /// Interaction logic for SecWindow.xaml
    /// </summary>
    public partial class SecWindow : Window
    {
        ObservableCollection<ChartData> _data;

        public SecWindow()
        {
            InitializeComponent();
        }

        private void zoombar1_ZoomChanged_1(object sender, ZoomChangedEventArgs e)
        {
            XamZoombar zoombar = sender as XamZoombar;
            Range range = zoombar.Range;
            DateTime st = DateTime.Today.AddHours(9).AddMinutes(30);
            double dbstart = 0;
            double dbend = 0;
            dbstart = range.Minimum;
            dbend = range.Maximum;
            // A minimum of 0.5 gives 195 minutes, so the start editor shows 12:45.
            xamDateTimeEditor1.Value = st.AddMinutes((dbstart * 39 * 10));
            xamDateTimeEditor2.Value = st.AddMinutes((dbend * 39 * 10));
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            xamDateTimeEditor1.Value = DateTime.Today.AddHours(9).AddMinutes(30);
            xamDateTimeEditor2.Value = DateTime.Today.AddHours(16).AddMinutes(00);

            _data = ChartData.GenerateData();
            this.DataContext = _data;
        }

        private void StTimeChanged(object sender, RoutedEventArgs e)
        {
            double dbstart = 0;
            DateTime st = DateTime.Today.AddHours(9).AddMinutes(30);
            DateTime dbstarts = Convert.ToDateTime(xamDateTimeEditor1.Value);
            // Seconds are dropped, so 10:00:45 maps like 10:00, giving 30 / 390 ≈ 0.077.
            DateTime dbss = dbstarts.AddSeconds(-dbstarts.Second);
            dbstart = (dbss - st).TotalMinutes / 39 / 10;
            zoombar1.Range.Minimum = dbstart;
        }

        private void EndTimeChanged(object sender, RoutedEventArgs e)
        {
            double dbend = 0;
            DateTime st = DateTime.Today.AddHours(9).AddMinutes(30);
            DateTime dbends = Convert.ToDateTime(xamDateTimeEditor2.Value);
            DateTime dbes = dbends.AddSeconds(-dbends.Second);
            // 16:00 is 390 minutes past 9:30, so it maps to 1.
            dbend = (dbes - st).TotalMinutes / 39 / 10;
            zoombar1.Range.Maximum = dbend;
        }
    }
}
