/*
 * Backs a view for editing a scan policy held as XML. Reading PluginFamiliesNode fetches the
 * family list from the server, copies each family's status from the policy's FamilySelection,
 * gives every family one empty placeholder plugin and listens for changes to that document. The
 * commands only write status or is_expanded text on tree nodes, and the change handler does the
 * rest. It loads plugins on expand, pushes a family status to its plugins, recounts a family from
 * its plugins and writes choices back into the policy node. SelectedPluginDetail fetches one
 * plugin's details as a two-column FlowDocument table.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;

namespace SYSALIN.NA5.UI
{
    internal class NessusPolicyVM : VMBase
    {
        #region construct

        /// <summary>
        /// The node is kept by reference, so every change the handler makes to FamilySelection and
        /// IndividualPluginSelection lands directly in the caller's policy XML.
        /// </summary>
        public NessusPolicyVM(XmlNode nessusPolicyNode)
        {
            _nessusPolicyNode = nessusPolicyNode;
        }

        public void Init()
        {
        }

        #endregion construct

        #region common policy

        /// <summary>
        /// Static, so it is shared by all instances and replaced on every read of
        /// PluginFamiliesNode. It stays null until the first read, and CheckAllCommand and
        /// UnCheckAllCommand need it set.
        /// </summary>
        private static XmlNode CommonPluginFamiliesNode = null;

        private XmlNode _nessusPolicyNode;

        public XmlNode NessusPolicyNode
        {
            get { return _nessusPolicyNode; }
        }

        public XmlNode CredentialsNode
        {
            // The XPath picks the first node two levels below Policy/credentials/add, whatever its
            // names, or null when there is none.
            get { return _nessusPolicyNode.SelectSingleNode("Policy/credentials/add/*/*"); }
        }

        private XmlNode _selectedCredentialsNode;
        public XmlNode SelectedCredentialsNode
        {
            get { return _selectedCredentialsNode; }
            set
            {
                if (this._selectedCredentialsNode != value)
                {
                    this._selectedCredentialsNode = value;
                    this.OnPropetyChanged("SelectedCredentialsNode");
                }
            }
        }

        /// <summary>
        /// Each read posts to the server, builds a new document and attaches another handler. Edits
        /// through an older copy still reach the policy via that copy's handler, but the check-all
        /// commands act only on the newest copy.
        /// </summary>
        public XmlNode PluginFamiliesNode
        {
            get
            {
                CommonPluginFamiliesNode = XmlNodeHelper.AddChildNode(new XmlDocument(), "families");
                CommonPluginFamiliesNode.InnerXml = Post("nessus/families");

                XmlNodeList fs = _nessusPolicyNode.SelectNodes("Policy/FamilySelection/FamilyItem");
                foreach (XmlNode cp in CommonPluginFamiliesNode.SelectNodes("family"))
                {
                    string cpName = XmlNodeHelper.GetText(cp, "name");
                    foreach (XmlNode nfsf in fs)
                    {
                        // Families with no matching FamilyItem keep the status the server sent; if
                        // several items match, the last one written wins.
                        if (XmlNodeHelper.GetText(nfsf, "FamilyName") == cpName)
                            XmlNodeHelper.SetText(cp, "status", XmlNodeHelper.GetText(nfsf, "Status"));
                    }
                    // These edits happen before the handler is attached, so they do not trigger
                    // it. The single empty plugin marks a family whose plugins are not loaded yet,
                    // and the handler reads a count of one as that marker.
                    XmlNodeHelper.SetText(cp, "is_expanded", "no");
                    XmlNodeHelper.AddChildNode(XmlNodeHelper.AddChildNode(cp, "pluginList"), "plugin");
                }

                CommonPluginFamiliesNode.OwnerDocument.NodeChanged += new XmlNodeChangedEventHandler(
                    pluginTreeNodeChanged);

                return CommonPluginFamiliesNode;
            }
        }

        /// <summary>
        /// Guards against re-entry: the handler edits the same document, which raises NodeChanged
        /// again, and those nested events return at once. If an exception escapes between setting
        /// and clearing the flag, it stays set and later edits are ignored.
        /// </summary>
        private bool _isDisableNodeChangedHandle = false;
        private void pluginTreeNodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            if (_isDisableNodeChangedHandle)
                return;
            // For text edits NewParent is the changed text node's parent element, so its name
            // tells which field changed. Writing the same value again does nothing.
            if (e.NewValue == e.OldValue)
                return;

            _isDisableNodeChangedHandle = true;

            // Any change to is_expanded, whether expanding or collapsing, lands here. A family
            // still holding only the placeholder has its plugin list replaced by the server's list
            // for its id.
            if (e.NewParent.Name == "is_expanded")
            {
                XmlNode family = e.NewParent.ParentNode;
                if (family.SelectNodes("pluginList/plugin").Count == 1)
                    family.SelectSingleNode("pluginList").InnerXml = Post("nessus/family_plugin_infos", XmlNodeHelper.GetText(family, "id"));

                string newFamilyStatus = XmlNodeHelper.GetText(family, "status");
                // A plain status is copied onto every plugin. For mixed, each plugin takes its own
                // stored PluginItem status if it has one, else the family's LastStatus. With
                // LastStatus "enabled" and a stored "disabled" entry for plugin 42, plugin 42
                // shows disabled and the rest enabled.
                if (newFamilyStatus != "mixed")
                {
                    foreach (XmlNode individualPlugin in family.SelectNodes("pluginList/plugin"))
                        XmlNodeHelper.SetText(individualPlugin, "status", newFamilyStatus);
                }
                else
                {
                    string lastFamilyStatus = GetFamilyLastStatus(XmlNodeHelper.GetText(family, "name"));
                    foreach (XmlNode individualPlugin in family.SelectNodes("pluginList/plugin"))
                    {
                        if (GetIndividualPluginStatus(XmlNodeHelper.GetText(individualPlugin, "pluginid")) != null)
                            XmlNodeHelper.SetText(individualPlugin, "status",
                                GetIndividualPluginStatus(XmlNodeHelper.GetText(individualPlugin, "pluginid")));
                        else
                            XmlNodeHelper.SetText(individualPlugin, "status", lastFamilyStatus);
                    }
                }
            }
            else if (e.NewParent.Name == "status")
            {
                XmlNode changedNode = e.NewParent.ParentNode;

                // The new family status reaches the plugins only when there is more than the
                // single placeholder; it is then recorded in FamilySelection.
                if (changedNode.Name == "family")
                {
                    XmlNodeList individualPlugins = changedNode.SelectNodes("pluginList/plugin");
                    if (individualPlugins.Count > 1)
                    {
                        string familyStatus = XmlNodeHelper.GetText(changedNode, "status");
                        foreach (XmlNode individualPlugin in individualPlugins)
                            XmlNodeHelper.SetText(individualPlugin, "status", familyStatus);
                    }

                    SetFamilyStatus(XmlNodeHelper.GetText(changedNode, "name"), XmlNodeHelper.GetText(changedNode, "status"));
                }
                else if (changedNode.Name == "plugin")
                {
                    // A plugin sits under pluginList, which sits under family, so the grandparent
                    // is its family.
                    XmlNode family = changedNode.ParentNode.ParentNode;

                    if (family != null && family.Name == "family")
                    {
                        XmlNodeList individualPlugins = family.SelectNodes("pluginList/plugin");
                        int individualPluginCount = individualPlugins.Count;
                        int enabledCount = 0;
                        foreach (XmlNode individualPlugin in individualPlugins)
                        {
                            if (XmlNodeHelper.GetText(individualPlugin, "status") == "enabled")
                                enabledCount++;
                        }

                        {
                            // Only the text "enabled" counts: with 10 plugins, 10 enabled gives
                            // enabled, 0 gives disabled and 3 gives mixed. The guard suppresses
                            // the event from writing the family's text, so the status is also
                            // written to FamilySelection here.
                            string status = null;
                            if (enabledCount == individualPluginCount)
                                status = "enabled";
                            else if (enabledCount == 0)
                                status = "disabled";
                            else
                                status = "mixed";
                            XmlNodeHelper.SetText(family, "status", status);
                            SetFamilyStatus(XmlNodeHelper.GetText(family, "name"), status);
                        }
                    }

                    // Runs after SetFamilyStatus. When the family has just changed to enabled or
                    // disabled, its PluginItem entries are already cleared, so this toggle adds a
                    // fresh entry for the plugin just changed.
                    SetIndividualPluginStatus(XmlNodeHelper.GetText(changedNode, "pluginid"),
                        XmlNodeHelper.GetText(changedNode, "pluginname"),
                        XmlNodeHelper.GetText(changedNode, "pluginfamily"),
                        XmlNodeHelper.GetText(changedNode, "status"));
                }
            }

            _isDisableNodeChangedHandle = false;
        }

        private void ClearAllIndividualPluginsByFamily(string familyName)
        {
            if (familyName == null)
                return;

            foreach (XmlNode plugin in _nessusPolicyNode.SelectNodes("Policy/IndividualPluginSelection/PluginItem"))
                if (familyName == XmlNodeHelper.GetText(plugin, "Family"))
                    XmlNodeHelper.Delete(plugin);
        }

        /// <summary>
        /// Acts as a toggle: an existing PluginItem with the same id is removed whatever its
        /// status; otherwise a new one with the four fields is appended. Returning right after the
        /// delete stops the loop over the list just changed. Without an IndividualPluginSelection
        /// element nothing is recorded.
        /// </summary>
        private void SetIndividualPluginStatus(string id, string name, string family, string status)
        {
            XmlNode ips = _nessusPolicyNode.SelectSingleNode("Policy/IndividualPluginSelection");
            if (ips == null)
                return;

            foreach (XmlNode plugin in ips.ChildNodes)
            {
                if (id == XmlNodeHelper.GetText(plugin, "PluginId"))
                {
                    XmlNodeHelper.Delete(plugin);
                    return;
                }
            }

            XmlNode ipNode = XmlNodeHelper.AddChildNode(ips, "PluginItem");
            XmlNodeHelper.SetText(ipNode, "PluginId", id);
            XmlNodeHelper.SetText(ipNode, "PluginName", name);
            XmlNodeHelper.SetText(ipNode, "Family", family);
            XmlNodeHelper.SetText(ipNode, "Status", status);
        }

        /// <summary>
        /// Returns the Status of the first PluginItem with this id, or null when none exists, which
        /// the handler reads as no per-plugin choice.
        /// </summary>
        private string GetIndividualPluginStatus(string id)
        {
            foreach (XmlNode plugin in _nessusPolicyNode.SelectNodes("Policy/IndividualPluginSelection/PluginItem"))
                if (id == XmlNodeHelper.GetText(plugin, "PluginId"))
                    return XmlNodeHelper.GetText(plugin, "Status");
            return null;
        }

        /// <summary>
        /// Only the first FamilyItem with this name is changed; nothing happens when no item
        /// matches or its status is already the same. The old Status is saved to LastStatus first,
        /// which the handler's mixed branch reads. Moving to enabled or disabled also removes every
        /// PluginItem of that family.
        /// </summary>
        private void SetFamilyStatus(string name, string status)
        {
            foreach (XmlNode familyItemNode in _nessusPolicyNode.SelectNodes("Policy/FamilySelection/FamilyItem"))
            {
                if (name == XmlNodeHelper.GetText(familyItemNode, "FamilyName"))
                {
                    if (XmlNodeHelper.GetText(familyItemNode, "Status") == status)
                        return;
                    XmlNodeHelper.SetText(familyItemNode, "LastStatus", XmlNodeHelper.GetText(familyItemNode, "Status"));
                    XmlNodeHelper.SetText(familyItemNode, "Status", status);
                    if (status == "enabled" || status == "disabled")
                        ClearAllIndividualPluginsByFamily(name);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the Status of the first FamilyItem with this name, or null when none matches.
        /// </summary>
        private string GetFamilyStatus(string name)
        {
            foreach (XmlNode familyItemNode in _nessusPolicyNode.SelectNodes("Policy/FamilySelection/FamilyItem"))
                if (name == XmlNodeHelper.GetText(familyItemNode, "FamilyName"))
                    return XmlNodeHelper.GetText(familyItemNode, "Status");
            return null;
        }

        /// <summary>
        /// Same lookup as GetFamilyStatus, but reads LastStatus, the value SetFamilyStatus saved
        /// before its last change.
        /// </summary>
        private string GetFamilyLastStatus(string name)
        {
            foreach (XmlNode familyItemNode in _nessusPolicyNode.SelectNodes("Policy/FamilySelection/FamilyItem"))
                if (name == XmlNodeHelper.GetText(familyItemNode, "FamilyName"))
                    return XmlNodeHelper.GetText(familyItemNode, "LastStatus");
            return null;
        }

        private XmlNode _selectedPluginTreeNode;
        /// <summary>
        /// Besides the selection itself, the setter announces SelectedPluginDetail so the detail is
        /// rebuilt. It also re-evaluates the four commands whose CanExecute depends on the
        /// selection.
        /// </summary>
        public XmlNode SelectedPluginTreeNode
        {
            get { return _selectedPluginTreeNode; }
            set
            {
                if (this._selectedPluginTreeNode != value)
                {
                    this._selectedPluginTreeNode = value;
                    this.OnPropetyChanged("SelectedPluginTreeNode");
                    this.OnPropetyChanged("SelectedPluginDetail");
                    CheckCommand.OnCanExecuteChanged();
                    UnCheckCommand.OnCanExecuteChanged();
                    ExpandCommand.OnCanExecuteChanged();
                    CollapseCommand.OnCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Builds a path under pluginattributes; for example "cve" becomes "pluginattributes/cve".
        /// </summary>
        private string PluginAttName(string nm)
        {
            return string.Format("{0}/{1}", "pluginattributes", nm);
        }

        /// <summary>
        /// Rebuilt with a server request on every read, and null when nothing is selected or the
        /// selection is not a plugin. The Name row is always shown; every other row appears only
        /// when its field is not null, in the fixed order below.
        /// </summary>
        public FlowDocument SelectedPluginDetail
        {
            get
            {
                if (_selectedPluginTreeNode == null)
                    return null;

                if (_selectedPluginTreeNode.Name != "plugin")
                    return null;
                string pluginId = XmlNodeHelper.GetText(_selectedPluginTreeNode, "pluginid");
                XmlNode pluginDetailNode = XmlNodeHelper.AddChildNode(new XmlDocument(), "pd");
                // The reply is wrapped in a new "pd" element so fields are read by path relative
                // to it. A reply that is not well-formed XML makes this assignment throw.
                pluginDetailNode.InnerXml = Post("nessus/plugin", pluginId);

                FlowDocument fd = new FlowDocument();
                Paragraph h1 = new Paragraph(new Run("Plugin : " + XmlNodeHelper.GetText(pluginDetailNode, "pluginname")));
                h1.FontFamily = new FontFamily("Myraid Pro");
                h1.FontSize = 23;
                h1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fef3e0"));
                h1.Foreground = Brushes.Black;
                h1.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#b1b1b1"));
                double thickness = 2;
                h1.BorderThickness = new Thickness(thickness);
                h1.TextAlignment = TextAlignment.Center;
                fd.Blocks.Add(h1);
                Table table = new Table();
                table.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#b1b1b1"));
                table.BorderThickness = new Thickness(thickness);
                table.FontFamily = new FontFamily("Myraid Pro");
                table.FontSize = 13;
                table.CellSpacing = 5;
                TableColumn tcName = new TableColumn();
                // Fixes the label column at 110 units so the values line up; the value column
                // keeps its default width.
                tcName.Width = new GridLength(110);
                TableColumn tcValue = new TableColumn();
                table.Columns.Add(tcName);
                table.Columns.Add(tcValue);

                // All rows go into this single row group, reached later as RowGroups[0].
                table.RowGroups.Add(new TableRowGroup());
                List<KeyValuePair<string, string>> displayInfo = new List<KeyValuePair<string, string>>();

                displayInfo.Add(new KeyValuePair<string, string>("Name", XmlNodeHelper.GetText(pluginDetailNode, "pluginname")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginid") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("ID", XmlNodeHelper.GetText(pluginDetailNode, "pluginid")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/plugin_version") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Version", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/plugin_version")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/bugtraq") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Bugtraq", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/bugtraq")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginfamily") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Family", XmlNodeHelper.GetText(pluginDetailNode, "pluginfamily")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/plugin_type") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Type", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/plugin_type")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cve") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("CVE", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cve")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/xref") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Xref", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/xref")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/risk_factor") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Risk", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/risk_factor")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cvss_base_score") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("CVSS Score", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cvss_base_score")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cvss_vector") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("CVSS Vector", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/cvss_vector")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/synopsis") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Synposis", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/synopsis")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/see_also") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("See Also", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/see_also")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/solution") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Solution", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/solution")));
                if (XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/description") != null)
                    displayInfo.Add(new KeyValuePair<string, string>("Description", XmlNodeHelper.GetText(pluginDetailNode, "pluginattributes/description")));
                foreach (KeyValuePair<string, string> kp in displayInfo)
                {
                    TableRow tr = new TableRow();
                    Run run = new Run(kp.Key + " ");
                    run.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff9000"));
                    run.FontWeight = FontWeights.Bold;
                    
                    // The label cell holds the bold coloured key followed by a colon,
                    // right-aligned against the value column.
                    TableCell cellName = new TableCell(new Paragraph() { Inlines = { run, new Run(":") } });
                    cellName.TextAlignment = TextAlignment.Right;

                    TableCell cellValue = new TableCell(new Paragraph(new Run(kp.Value)));
                    tr.Cells.Add(cellName);
                    tr.Cells.Add(cellValue);
                    table.RowGroups[0].Rows.Add(tr);
                }
                fd.Blocks.Add(table);

                return fd;
            }
        }

        #endregion common policy

        #region plugin tree

        private VMCommand _checkCommand;
        /// <summary>
        /// Writes enabled into the selected node's status, and the change handler carries it on to
        /// the family, its plugins and the policy. Works for both family and plugin nodes.
        /// </summary>
        public VMCommand CheckCommand
        {
            get
            {
                if (_checkCommand == null)
                {
                    _checkCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            XmlNodeHelper.SetText(SelectedPluginTreeNode, "status", "enabled");
                        }),
                        o => SelectedPluginTreeNode != null);
                }
                return _checkCommand;
            }
        }

        private VMCommand _unCheckCommand;
        /// <summary>
        /// Mirrors CheckCommand, but writes disabled.
        /// </summary>
        public VMCommand UnCheckCommand
        {
            get
            {
                if (_unCheckCommand == null)
                {
                    _unCheckCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            XmlNodeHelper.SetText(SelectedPluginTreeNode, "status", "disabled");
                        }),
                        o => SelectedPluginTreeNode != null);
                }
                return _unCheckCommand;
            }
        }

        private VMCommand _checkAllCommand;
        /// <summary>
        /// Sets each family of the current shared families node to enabled one at a time, so the
        /// handler runs once per family.
        /// </summary>
        public VMCommand CheckAllCommand
        {
            get
            {
                if (_checkAllCommand == null)
                {
                    _checkAllCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            foreach (XmlNode f in CommonPluginFamiliesNode.SelectNodes("family"))
                                XmlNodeHelper.SetText(f, "status", "enabled");
                        }),
                        o => true);
                }
                return _checkAllCommand;
            }
        }

        private VMCommand _unCheckAllCommand;
        /// <summary>
        /// Same as CheckAllCommand, but writes disabled.
        /// </summary>
        public VMCommand UnCheckAllCommand
        {
            get
            {
                if (_unCheckAllCommand == null)
                {
                    _unCheckAllCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            foreach (XmlNode f in CommonPluginFamiliesNode.SelectNodes("family"))
                                XmlNodeHelper.SetText(f, "status", "disabled");
                        }),
                        o => true);
                }
                return _unCheckAllCommand;
            }
        }

        private VMCommand _expandCommand;
        /// <summary>
        /// Available only for family nodes. Writing is_expanded fires the handler, which loads the
        /// family's plugins while only the placeholder is present.
        /// </summary>
        public VMCommand ExpandCommand
        {
            get
            {
                if (_expandCommand == null)
                {
                    _expandCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            XmlNodeHelper.SetText(SelectedPluginTreeNode, "is_expanded", "yes");
                        }),
                        o => SelectedPluginTreeNode != null && SelectedPluginTreeNode.Name == "family");
                }
                return _expandCommand;
            }
        }

        private VMCommand _collapseCommand;
        /// <summary>
        /// Writes no to is_expanded; the handler still runs and also loads plugins while only the
        /// placeholder is present.
        /// </summary>
        public VMCommand CollapseCommand
        {
            get
            {
                if (_collapseCommand == null)
                {
                    _collapseCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                            XmlNodeHelper.SetText(SelectedPluginTreeNode, "is_expanded", "no");
                        }),
                        o => SelectedPluginTreeNode != null && SelectedPluginTreeNode.Name == "family");
                }
                return _collapseCommand;
            }
        }

        private VMCommand _restoreCommand;
        public VMCommand RestoreCommand
        {
            get
            {
                if (_restoreCommand == null)
                {
                    _restoreCommand = new VMCommand(
                        o => WaitAction(() =>
                        {
                        }),
                        o => true);
                }
                return _restoreCommand;
            }
        }

        #endregion plugin tree
    }
}
