using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// The exclusion filters ("screened out" results). The server keeps none, so they are kept in
    /// a local file: &lt;filters&gt;&lt;filter&gt;&lt;name/&gt;&lt;es&gt;&lt;ReportItem pluginID port&gt;&lt;reason/&gt;...
    /// </summary>
    public class FiltersVM : VMBase
    {
        public static string FiltersFile
        {
            get { return Path.Combine(SafeConfigMan.ConfigFolder, "filters.xml"); }
        }

        private readonly XmlDocument _document = new XmlDocument();

        public FiltersVM()
        {
            if (File.Exists(FiltersFile))
                _document.Load(FiltersFile);
            else
                _document.AddChildNode("filters");

            Filters = new ObservableCollection<FilterVM>();
            foreach (XmlNode filterNode in _document.DocumentElement.SelectNodes("filter"))
                Filters.Add(new FilterVM(this, filterNode));
            if (Filters.Count == 0)
                Filters.Add(NewFilter("Default"));
            _selectedFilter = Filters.First();
        }

        public ObservableCollection<FilterVM> Filters { get; private set; }

        private FilterVM _selectedFilter;
        /// <summary>The filter the results are screened with; picking another re-screens them.</summary>
        public FilterVM SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                if (_selectedFilter != value)
                {
                    _selectedFilter = value;
                    OnPropetyChanged("SelectedFilter");
                    OnFilterChanged();
                }
            }
        }

        internal FilterVM NewFilter(string name)
        {
            XmlNode filterNode = _document.DocumentElement.AddChildNode("filter");
            filterNode.AddChildNode("name", name);
            filterNode.AddChildNode("es");
            return new FilterVM(this, filterNode);
        }

        internal void Remove(FilterVM filter)
        {
            filter.FilterNode.Delete();
            Filters.Remove(filter);
            if (Filters.Count == 0)
                Filters.Add(NewFilter("Default"));
            SelectedFilter = Filters.First();
            Save();
        }

        internal void Save()
        {
            _document.Save(FiltersFile);
        }

        /// <summary>Marks the open results again with the selected filter.</summary>
        internal void OnFilterChanged()
        {
            ResultVM resultVM = NAVM.Instance.ResultVM;
            if (resultVM != null && resultVM.Progress == 100)
                resultVM.RefreshWithNewFilter();
        }
    }

    /// <summary>One exclusion filter: the results it screens out, each with its reason.</summary>
    public class FilterVM : VMBase
    {
        private readonly FiltersVM _owner;

        internal FilterVM(FiltersVM owner, XmlNode filterNode)
        {
            _owner = owner;
            FilterNode = filterNode;
            Items = new ObservableCollection<XmlNode>(filterNode.SelectNodes("es/ReportItem").Cast<XmlNode>());
        }

        public XmlNode FilterNode { get; private set; }

        public string Name
        {
            get { return FilterNode.GetText("name"); }
        }

        /// <summary>The screened-out entries, for the edit dialog.</summary>
        public ObservableCollection<XmlNode> Items { get; private set; }

        public XmlNode SelectedItem { get; set; }

        /// <summary>True when the filter screens out nothing.</summary>
        public bool IsNull
        {
            get { return FilterNode.SelectSingleNode("es/ReportItem") == null; }
        }

        /// <summary>Adds a result (its plugin id, port and reason) to the entries screened out.</summary>
        public void Add(XmlNode reportItemNode)
        {
            XmlNode esNode = FilterNode.SelectSingleNode("es") ?? FilterNode.AddChildNode("es");
            XmlNode entry = esNode.AppendChild(FilterNode.OwnerDocument.ImportNode(reportItemNode, true));
            Items.Add(entry);
            _owner.Save();
            _owner.OnFilterChanged();
        }

        /// <summary>Takes the selected entry out of the filter.</summary>
        public void Remove()
        {
            if (SelectedItem == null) return;
            SelectedItem.Delete();
            Items.Remove(SelectedItem);
            SelectedItem = null;
            _owner.Save();
            _owner.OnFilterChanged();
        }

        /// <summary>Saves the entries as a new filter of that name, which becomes the selected one.</summary>
        public void Save(string name)
        {
            FilterVM copy = _owner.NewFilter(name);
            foreach (XmlNode entry in Items)
                copy.FilterNode.SelectSingleNode("es").AppendChild(entry.CloneNode(true));
            copy.Items = new ObservableCollection<XmlNode>(copy.FilterNode.SelectNodes("es/ReportItem").Cast<XmlNode>());
            _owner.Filters.Add(copy);
            _owner.Save();
            _owner.SelectedFilter = copy;
        }

        /// <summary>Deletes this filter; the first one left becomes the selected one.</summary>
        public void Delete()
        {
            _owner.Remove(this);
        }
    }
}
