/*
 * Lets derived models tell bound listeners that a named property changed.
 */
using System.ComponentModel;

public class BaseModel : INotifyPropertyChanged
{
    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    public void NotifyPropertyChanged(string info)
    {
        // With no subscribers the event is null, so nothing is raised.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    #endregion
}
