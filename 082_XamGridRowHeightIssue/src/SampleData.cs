/*
 * Builds ten sample rows for data binding: the view model fills an observable collection with
 * records whose two number columns hold random values.
 */
using System.Collections.ObjectModel;

namespace XamGridRowHeightIssue
{
    public class ViewModel
    {
        public ObservableCollection<SampleData> Data { get; set; }

        System.Random r = new System.Random();
        public ViewModel()
        {
            Data = new ObservableCollection<SampleData>();
            for (int x = 0; x < 10; x++)
            {
                // IDs run 0 to 9, and Next(1000) excludes its upper bound, so each number is from
                // 0 to 999.
                Data.Add(new SampleData() { ID = x, Number1 = r.Next(1000), Number2 = r.Next(1000) });
            }
        }
    }

    public class SampleData
    {
        public int ID { get; set; }

        public int Number1 { get; set; }

        public int Number2 { get; set; }
    }


}
