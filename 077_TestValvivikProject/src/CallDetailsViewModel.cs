namespace TestValvivikProject
{
    /// <summary>
    /// Details of one call; MainViewModel.CallDetails holds these and nothing fills it yet.
    /// </summary>
    public class CallDetailsViewModel : BaseNotifyPropertyChanged
    {
    }
}
