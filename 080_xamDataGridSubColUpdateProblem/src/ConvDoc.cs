using System;

/// <summary>
/// One document in a group. Type holds the picked type text.
/// </summary>
public class ConvDoc
{
    #region Member variables

    public string FileName { get; set; }
    public string Type { get; set; }

    #endregion
}
