using System.Windows;

namespace XamDataGridSample
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 메인 창 생성자 
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent creates xamDataGrid1 first; its DataSource binding then resolves
            // once DataContext is set below.
            InitializeComponent();

            // DataContext에 MainViewModel 등록
            this.DataContext = new MainViewModel();
        }
    }
}
