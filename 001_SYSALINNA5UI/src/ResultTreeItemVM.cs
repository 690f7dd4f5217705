using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    public class ResultTreeItemVM : VMBase
    {
        private string _value;
        private IEnumerable<XmlNode> _siblings;
        private Queue<string> _order;
        private string _name;
        private static TrinityMap<Brush> _colorMapper;

        /// <summary>
        /// Every real node starts with one placeholder child so the tree shows an expander before
        /// anything is loaded. The placeholder passes addDummy false, which stops it from creating
        /// a placeholder of its own.
        /// </summary>
        public ResultTreeItemVM(string value, IEnumerable<XmlNode> siblings, Queue<string> order, string name, bool addDummy = true)
        {
            _value = value;
            _siblings = siblings;
            _order = order;
            _name = name;
            if (addDummy)
                _children.Add(new DummyResultTreeItemVM());
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        public int Count
        {
            get
            {
                if (_siblings != null)
                    return _siblings.Count();
                else
                    return 0;
            }
        }

        public ObservableCollection<ResultTreeItemVM> Children
        {
            get
            {
                return _children;
            }
        }
        private ObservableCollection<ResultTreeItemVM> _children = new ObservableCollection<ResultTreeItemVM>();

        public Brush Color
        {
            get
            {
                // The lookup uses the grouping field name and this node's value. Nodes without a
                // matching entry, including the placeholder with null name and value, are shown in
                // black.
                var brush = ColorMapper.Find(_name, _value);
                return brush ?? Brushes.Black;
            }
        }

        public string RiskFactor
        {
            get
            {
                // The first level in RiskFactorOrderArray found among the items is returned. For
                // example, items with Medium and Low give "Medium". Values outside the array are
                // ignored, and "No" is returned when nothing matches.
                if (_siblings != null)
                {
                    foreach (var riskFactor in RiskFactorOrderArray)
                    {
                        var count = _siblings.Count(p =>
                            p.SelectSingleNode("risk_factor") != null && p.SelectSingleNode("risk_factor").InnerText == riskFactor);
                        if (count > 0)
                        {
                            return riskFactor;
                        }
                    }
                    return "No";
                }
                else
                {
                    return "No";
                }
            }
        }

        public static string[] RiskFactorOrderArray = new string[]
        {
            "Critical",
            "High",
            "Medium",
            "Low",
            "None"
        };

        private static TrinityMap<Brush> ColorMapper
        {
            get
            {
                // The default colours are added once, on first access. AddToColorMapper can later
                // replace them or add new ones.
                if (_colorMapper == null)
                {
                    _colorMapper = new TrinityMap<Brush>();
                    _colorMapper.Add("risk_factor", "High", Brushes.Red);
                    _colorMapper.Add("risk_factor", "Medium", Brushes.Orange);
                    _colorMapper.Add("risk_factor", "None", Brushes.Green);
                }
                return _colorMapper;
            }
        }

        public static void AddToColorMapper(string name, string value, Brush brush)
        {
            ColorMapper.Add(name, value, brush);
        }


        private bool _isExpanded;

        /// <summary>
        /// WPF specific, tags the node's expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }

            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    // Children are loaded before the change is raised, so they are already in
                    // place when the view reacts. Collapsing the node keeps the loaded children.
                    if (_isExpanded)
                        TryLoadChildren();
                    OnPropetyChanged("IsExpanded");
                }
            }
        }

        private enum NameLocation
        {
            ParentAttribute,
            ParentTag,
            Attribute,
            Child,
            NoFound
        }

        /// <summary>
        /// The first match wins, checked in this order: parent attribute, parent HostProperties
        /// tag, item attribute, child element. Every tag under HostProperties must have a name
        /// attribute.
        /// </summary>
        private static NameLocation LocateName(string name, XmlNode reportItemNode)
        {
            
            XmlNode parentNode = reportItemNode.ParentNode;

            if (parentNode.Attributes[name] != null)
            {
                return NameLocation.ParentAttribute;
            }

            XmlNode hostProperties = parentNode.SelectSingleNode("HostProperties");

            if (hostProperties != null)
            {
                foreach (var tagNode in hostProperties.SelectNodes("tag"))
                {
                    if (((XmlNode)tagNode).Attributes["name"].Value == name)
                    {
                        return NameLocation.ParentTag;
                    }
                }
            }

            if (reportItemNode.Attributes[name] != null)
            {
                return NameLocation.Attribute;
            }

            if (reportItemNode.SelectSingleNode(name) != null)
            {
                return NameLocation.Child;
            }

            return NameLocation.NoFound;
        }

        private static string GetValueByName(string name, NameLocation location, XmlNode reportItemNode)
        {
            if (location == NameLocation.ParentAttribute)
            {
                return reportItemNode.ParentNode.Attributes[name].Value;
            }
            else if (location == NameLocation.ParentTag)
            {
                foreach (var tagNode in reportItemNode.ParentNode.SelectSingleNode("HostProperties").SelectNodes("tag"))
                {
                    if (((XmlNode)tagNode).Attributes["name"].Value == name)
                    {
                        return ((XmlNode)tagNode).InnerText;
                    }
                }
                return null;
            }
            else if (location == NameLocation.Attribute)
            {
                return reportItemNode.Attributes[name].Value;
            }
            else if (location == NameLocation.Child)
            {
                return reportItemNode.SelectSingleNode(name).InnerText;
            }
            return null;
        }

        public static string GetValueByName(string name, XmlNode reportItemNode)
        {
            NameLocation location = LocateName(name, reportItemNode);
            if (location == NameLocation.NoFound)
            {
                return null;
            }
            else
            {
                return GetValueByName(name, location, reportItemNode);
            }
        }

        private IEnumerable<IGrouping<string, XmlNode>> GroupReportItemNodesByName(string name, IEnumerable<XmlNode> reportItemNodes)
        {
            return reportItemNodes.GroupBy(reportItemNode =>
                {
                    // The location is found again for each item, because items can hold the same
                    // field in different places. Items where the field is not found all fall into
                    // one group with a null key.
                    NameLocation location = ResultTreeItemVM.LocateName(name, reportItemNode);
                    return GetValueByName(name, location, reportItemNode);
                });
        }

        private void TryLoadChildren()
        {
            // Loading runs only while the placeholder is the sole child, so it happens once. The
            // placeholder is removed first, so an empty order or empty item set leaves the node
            // with no children.
            if(_children.Count == 1 && _children[0] is DummyResultTreeItemVM)
            {
                _children.Clear();

                if (_order == null || _order.Count() == 0)
                {
                    return;
                }

                if (_siblings == null || _siblings.Count() == 0)
                {
                    return;
                }

                // Dequeue changes this node's queue. Each child then gets its own copy of what
                // remains. For example, the order Host, Plugin groups by Host here, and each child
                // keeps only Plugin.
                string name = _order.Dequeue();
                var groupItems = GroupReportItemNodesByName(name, this._siblings);
                foreach(var group in groupItems)
                {
                    var child = new ResultTreeItemVM(
                        group.Key,
                        group,
                        new Queue<string>(_order),
                        name);

                    _children.Add(child);
                }
            }
        }

        public IEnumerable<XmlNode> GetSiblings()
        {
            return _siblings.ToList();
        }
    }

    class TrinityMap<T>
        where T : class
    {
        List<TrinityMapItem<T>> _map = new List<TrinityMapItem<T>>();
        public void Add(string key, string name, T value)
        {
            // Add never creates a second entry for the same key and name pair, so SingleOrDefault
            // here and in Find sees at most one match.
            var existItem = _map.SingleOrDefault(p => p.Key == key && p.Name == name);
            if (existItem == null)
            {
                _map.Add(new TrinityMapItem<T>
                {
                    Key = key,
                    Name = name,
                    Value = value 
                });
            }
            else
            {
                existItem.Value = value;
            }
        }

        public T Find(string key, string name)
        {
            var pair = _map.SingleOrDefault(p => p.Key == key && p.Name == name);

            if (pair == null)
            {
                return null;
            }
            else
            {
                return pair.Value;
            }
        }
    }

    class TrinityMapItem<T>
        where T : class
    {
        public string Key
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public T Value
        {
            get;
            set;
        }
    }

    class DummyResultTreeItemVM:ResultTreeItemVM
    {
        public DummyResultTreeItemVM()
            :base(null, null, null, null, false)
        {

        }
    }
}
