namespace XamDataGridSample
{
    /// <summary>
    /// 표본 클래스
    /// </summary>
    public class Sample
    {
        /// <summary>
        /// 표본 ID 
        /// </summary>
        private int _ID;

        /// <summary>
        /// 표본 ID 접근자
        /// </summary>
        public int ID
        {
            // Set only in code; the five records use IDs 1 to 5, and nothing here checks that IDs
            // are unique.
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// 위치 X 
        /// </summary>
        private int _X;

        /// <summary>
        /// 위치 X 접근자
        /// </summary>
        public int X
        {
            // Each record's X steps by 100 per ID: X = (ID - 1) * 100 + 10, so ID 3 gives 210.
            get { return _X; }
            set { _X = value; }
        }

        /// <summary>
        /// 위치 Y 
        /// </summary>
        private int _Y;

        /// <summary>
        /// 위치 Y 접근자
        /// </summary>
        public int Y
        {
            // Y is always X + 10 in the five records, e.g. 220 for ID 3.
            get { return _Y; }
            set { _Y = value; }
        }

        /// <summary>
        /// 위치 Z 
        /// </summary>
        private int _Z;

        /// <summary>
        /// 위치 Z 접근자
        /// </summary>
        public int Z
        {
            // Z is always X + 20 in the five records, e.g. 430 for ID 5.
            get { return _Z; }
            set { _Z = value; }
        }

        /// <summary>
        /// 항목 A1 
        /// </summary>
        private string _A1;

        /// <summary>
        /// 항목 A1 접근자
        /// </summary>
        public string A1
        {
            // No change notice is raised, so a value set after loading does not refresh the grid.
            get { return _A1; }
            set { _A1 = value; }
        }

        /// <summary>
        /// 항목 A2 
        /// </summary>
        private string _A2;

        /// <summary>
        /// 항목 A2 접근자
        /// </summary>
        public string A2
        {
            get { return _A2; }
            set { _A2 = value; }
        }

        /// <summary>
        /// 항목 B1 
        /// </summary>
        private string _B1;

        /// <summary>
        /// 항목 B1 접근자
        /// </summary>
        public string B1
        {
            get { return _B1; }
            set { _B1 = value; }
        }

        /// <summary>
        /// 항목 B2 
        /// </summary>
        private string _B2;

        /// <summary>
        /// 항목 B2 접근자
        /// </summary>
        public string B2
        {
            get { return _B2; }
            set { _B2 = value; }
        }

        /// <summary>
        /// 항목 C1 
        /// </summary>
        private string _C1;

        /// <summary>
        /// 항목 C1 접근자
        /// </summary>
        public string C1
        {
            // C1 holds the letter C and the ID, e.g. "C4" for ID 4; null is allowed and nothing
            // checks for it.
            get { return _C1; }
            set { _C1 = value; }
        }
    }
}
