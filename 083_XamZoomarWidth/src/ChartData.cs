/*
 * Generates sample chart points: 390 one-minute timestamps from 9:30 today, each with a flow that
 * rises linearly with its index.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;


namespace XamZoomarWidth
{
    public class ChartData
    {
        public DateTime TimeStamp { get; set; }
        public double Flow { get; set; }
        public static ObservableCollection<ChartData> GenerateData()
        {
            ObservableCollection<ChartData> cc = new ObservableCollection<ChartData>();
            DateTime dt = DateTime.Today.AddHours(9).AddMinutes(30);

            for (int i = 0; i < 390; i++)
            {
                // Flow is index times 1028266, so the last point (i = 389) reaches 399,995,474.
                ChartData cs = new ChartData { TimeStamp = dt, Flow = i * 1028266 };
                cc.Add(cs);
                dt = dt.AddMinutes(1);
            }

            // Points are already in time order, so the sort returns a new collection in the same
            // order.
            return new ObservableCollection<ChartData>(cc.OrderBy(x => x.TimeStamp).ToList());
        }

    }
}
