/*
 * Holds one document's file name and type; only changes to Type notify listeners.
 */
using System;

public class ConvDoc : BaseModel
{
    #region Member variables

    private string _Type;

    public string FileName { get; set; }
    public string Type
    {
        get { return _Type; }
        set { _Type = value; NotifyPropertyChanged("Type"); }
    }

    #endregion
}
