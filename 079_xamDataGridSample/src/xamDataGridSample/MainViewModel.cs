/*
 * Builds a fixed list of five Sample rows and exposes it for data binding. MainWindow creates one
 * instance as its DataContext, so the list is already filled when the window reads it. Row n gets
 * ID n and X = 100(n−1)+10, with Y and Z at +10 and +20; row 3, for example, has X=210, Y=220,
 * Z=230. Its text fields combine a column letter with the row number, as in "A31" and "C3".
 */
using System.Collections.ObjectModel;

namespace XamDataGridSample
{ 
    /// <summary>
    /// Main ViewModel. 
    /// </summary>
    public class MainViewModel
    {
        /// <summary>
        /// 표본 목록 속성변수
        /// </summary>
        private ObservableCollection<Sample> _SampleCollection;

        /// <summary>
        /// 표본 목록 속성변수 접근자
        /// </summary>
        public ObservableCollection<Sample> SampleCollection
        {
            // Returns the instance the constructor filled. Items added to or removed from it reach
            // bound views through ObservableCollection's change events.
            get { return _SampleCollection; }
            // Only stores the reference and raises no property-change notice. A view already bound
            // keeps the old collection, so change its items rather than replacing it.
            set { _SampleCollection = value; }
        }

        /// <summary>
        /// 메인 ViewModel 생성
        /// </summary>
        public MainViewModel()
        {
            //표본 목록 초기화
            SampleCollection = new ObservableCollection<Sample>();

            //표본 목록에 데이터 추가
            SampleCollection.Add(new Sample()
            {
                ID = 1,
                X = 10,
                Y = 20,
                Z = 30,
                A1 = "A11",
                A2 = "A12",
                B1 = "B11",
                B2 = "B12",
                C1 = "C1"
            });

            //표본 목록에 데이터 추가
            SampleCollection.Add(new Sample()
            {
                ID = 2,
                X = 110,
                Y = 120,
                Z = 130,
                A1 = "A21",
                A2 = "A22",
                B1 = "B21",
                B2 = "B22",
                C1 = "C2"
            });

            //표본 목록에 데이터 추가
            SampleCollection.Add(new Sample()
            {
                ID = 3,
                X = 210,
                Y = 220,
                Z = 230,
                A1 = "A31",
                A2 = "A32",
                B1 = "B31",
                B2 = "B32",
                C1 = "C3"
            });

            //표본 목록에 데이터 추가
            SampleCollection.Add(new Sample()
            {
                ID = 4,
                X = 310,
                Y = 320,
                Z = 330,
                A1 = "A41",
                A2 = "A42",
                B1 = "B41",
                B2 = "B42",
                C1 = "C4"
            });

            //표본 목록에 데이터 추가
            SampleCollection.Add(new Sample()
            {
                ID = 5,
                X = 410,
                Y = 420,
                Z = 430,
                A1 = "A51",
                A2 = "A52",
                B1 = "B51",
                B2 = "B52",
                C1 = "C5"
            });
        }
    }
}
