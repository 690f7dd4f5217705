/*
 * Builds a random walk of chart rows. The first row gets random whole-number starting values, and
 * each later row starts from the previous row's values and nudges them by a random fraction, with
 * dates one day apart.
 */
using System;
using System.Collections.ObjectModel;

namespace XamDataChart
{
    /// <summary>
    /// ChartData class.
    /// </summary>
    public class ChartData
    {
        #region public properties

        public DateTime Date { get; set; }

        public double Value1 { get; set; }

        public double Value2 { get; set; }

        public double Value3 { get; set; }

        public string Title { get; set; }

        #endregion

        /// <summary>
        /// Generate data. 
        /// </summary>
        /// <param name="count">count of rows</param>
        public static ObservableCollection<ChartData> GenerateData(int count)
        {
            var datatable = new ObservableCollection<ChartData>();

            Random rnd = new Random();

            // Next's upper bound is exclusive, so Value1 starts at 20 to 39, Value2 at 5 to 419,
            // and Value3 at 10 to 3999.
            var first = new ChartData()
            {
                Date = DateTime.Now,
                Value1 = rnd.Next(20, 40),
                Value2 = rnd.Next(5, 420),
                Value3 = rnd.Next(10, 4000)
            };

            datatable.Add(first);

            // Starts at 1 because row 0 was added above, so a count of zero or one still yields
            // one row.
            for (int i = 1; i < count; i++)
            {
                var last = new ChartData()
                {
                    Date = DateTime.Now.AddDays(i)
                };

                // On the "up" branch all three values rise by less than 1. On the other branch,
                // Value1 and Value3 fall by less than 1, while Value2 still rises by i plus a
                // fraction (at i = 3, by 3 to 4).
                if (rnd.NextDouble() > 0.5)
                {
                    last.Value1 = datatable[i - 1].Value1 + rnd.NextDouble();
                    last.Value2 = datatable[i - 1].Value2 + rnd.NextDouble();
                    last.Value3 = datatable[i - 1].Value3 + rnd.NextDouble();
                    last.Title = "Title " + i;
                }
                else
                {
                    last.Value1 = datatable[i - 1].Value1 - rnd.NextDouble();
                    last.Value2 = datatable[i - 1].Value2 + i + rnd.NextDouble();
                    last.Value3 = datatable[i - 1].Value3 - rnd.NextDouble();
                    last.Title = "Title " + i;
                }

                datatable.Add(last);
            }


            return datatable;
        }

    }
}
