using System.Windows;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Edits a session's schedule; OK closes it only when the server accepts the schedule.
    /// </summary>
    public partial class ScheduleDialog : Window
    {
        private readonly ScheduleVM _scheduleVM;

        public ScheduleDialog(ScheduleVM scheduleVM)
        {
            InitializeComponent();
            _scheduleVM = scheduleVM;
            DataContext = _scheduleVM;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_scheduleVM.Verify())
                DialogResult = true;
        }
    }
}
