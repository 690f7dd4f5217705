/*
 * Supplies the data the window binds to: two groups, each holding three documents whose types
 * start empty, plus a list of type choices. The constructor fills the groups through ConvDocs.
 * Assigning a new collection to ConvDocs raises a change notification under that name.
 */
using System;
using System.Collections.ObjectModel;

public class TestVM : BaseModel
{
    // VM essential member
    private ObservableCollection<ConvGroupedDocs> _ConvDocs = new ObservableCollection<ConvGroupedDocs>();

    #region VM C'tor

    public TestVM()
    {
        ConvGroupedDocs DocA = new ConvGroupedDocs() { DocType = "Type A", Type = "", Docs = new ObservableCollection<ConvDoc>() };
        DocA.Docs.Add(new ConvDoc() { FileName = "File A1", Type = "" });
        DocA.Docs.Add(new ConvDoc() { FileName = "File A2", Type = "" });
        DocA.Docs.Add(new ConvDoc() { FileName = "File A3", Type = "" });
        ConvDocs.Add(DocA);

        ConvGroupedDocs DocB = new ConvGroupedDocs() { DocType = "Type B", Type = "", Docs = new ObservableCollection<ConvDoc>() };
        DocB.Docs.Add(new ConvDoc() { FileName = "File B1", Type = "" });
        DocB.Docs.Add(new ConvDoc() { FileName = "File B2", Type = "" });
        DocB.Docs.Add(new ConvDoc() { FileName = "File B3", Type = "" });
        ConvDocs.Add(DocB);

        // This fires before any listener can subscribe, because the constructor has not returned
        // yet.
        NotifyPropertyChanged("ConvDocs");
    }

    #endregion

    #region Main VM Member variables

    public ObservableCollection<ConvGroupedDocs> ConvDocs
    {
        get
        { 
            return _ConvDocs;
        }
        set
        {
            _ConvDocs = value;
            NotifyPropertyChanged("ConvDocs");
        }
    }

    public ObservableCollection<string> SynergyTypeList
    {
        get
        {
            // Each read builds a new three-item collection, so separate callers never share one
            // instance.
            ObservableCollection<string> synergyTypes = new ObservableCollection<string>();
            synergyTypes.Add("A");
            synergyTypes.Add("B");
            synergyTypes.Add("C");
            return synergyTypes;
        }
    }
    #endregion
}
