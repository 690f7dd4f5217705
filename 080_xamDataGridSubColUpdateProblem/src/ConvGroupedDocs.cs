/*
 * Groups documents under one type label; its own properties raise no change notifications.
 */
using System;
using System.Collections.ObjectModel;

public class ConvGroupedDocs
{
    #region Member variables

    public string DocType { get; set; }
    public string Type { get; set; }
    public ObservableCollection<ConvDoc> Docs { get; set; }

    #endregion
}
