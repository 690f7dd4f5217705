/*
 * Edits a scan target by reading the ip_range children of one XML node into include and exclude
 * collections, then keeping the XML and the collections in step as commands add, change and delete
 * ranges. One scratch range, Edited, is the input. Its DataChanged event reruns the validity and
 * overlap checks, which set its CanInclude and CanChanged flags and refresh the command states.
 * Selecting an item in either list copies it into Edited and clears the other list's selection.
 * Adding or changing an include is checked against a host cap and the administration rule target's
 * ip_range rules, unless ignoreRule is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Toolkit;
using System.Windows;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Xml;
using Misc;
using SYSALIN.Updater;
using System.Collections;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    #region TargetVM
    public class TargetVM : VMBase
    {
        /// <summary>
        /// Cap on the sum of Count over all includes, enforced in ObeyRuleCheck.
        /// </summary>
        private const int MAX_HOSTS_PER_SESSION = 2056;

        /// <summary>
        /// Backing XML node whose ip_range children mirror Includes and Excludes; every add, change
        /// and delete edits it directly.
        /// </summary>
        private XmlNode _data;

        #region Properties
        /// <summary>
        /// When true, ObeyRuleCheck returns null at once, which skips both the host cap and the
        /// allow rules.
        /// </summary>
        private bool _ignoreRule;

        private ObservableCollection<IPRangeVM> _includes;
        private ObservableCollection<IPRangeVM> _excludes;

        /// <summary>
        /// Scratch range bound to the entry form. It is never an item of either list, because the
        /// commands always add copies of it.
        /// </summary>
        private IPRangeVM _edited;

        private IPRangeVM _includeselected;

        private IPRangeVM _excludeselected;

        private VMCommand _includeCommand;

        private VMCommand _excludeCommand;

        private VMCommand _deleteCommand;

        private VMCommand _changeCommand;

        private VMCommand _clearEditedCommand;

        private VMCommand _entryCommand;

        private VMCommand _quickScanCommand;

        private bool _inQuickScanMode;
        #endregion
        
        public TargetVM(XmlNode data, bool ignoreRule = false)
        {
            _data = data;
            _ignoreRule = ignoreRule;
            Init();
        }

        /// <summary>
        /// Replaces both collection objects, then fills them from the XML in document order. An
        /// ip_range whose use text is "include" goes to includes, and any other use text goes to
        /// excludes. A node without a use or value child makes SelectSingleNode return null and
        /// throws. Last, it resets Edited to an empty Single range, which reruns the checks.
        /// </summary>
        public void Init()
        {
            _includes = new ObservableCollection<IPRangeVM>();
            _excludes = new ObservableCollection<IPRangeVM>();
            if (_data != null)
            {
                foreach (XmlNode node in _data.SelectNodes("ip_range"))
                {
                    if (node.SelectSingleNode("use").InnerText == "include")
                        _includes.Add(new IPRangeVM(node.SelectSingleNode("value").InnerText));
                    else
                        _excludes.Add(new IPRangeVM(node.SelectSingleNode("value").InnerText));
                }
            }
            Edited = new IPRangeVM(IPRangeType.Single);
        }

        /// <summary>
        /// Runs on every DataChanged of the current Edited. The check must come before the
        /// refreshes, because the CanExecute lambdas read the CanInclude and CanChanged flags that
        /// the check sets.
        /// </summary>
        private void OnEditedDataChanged()
        {
            ValidAndOverlayCheck();
            IncludeCommand.OnCanExecuteChanged();
            ExcludeCommand.OnCanExecuteChanged();
            ChangeCommand.OnCanExecuteChanged();
            ClearEditedCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// The formats are tested in a fixed order and the first match wins. Anything matching none
        /// of the five formats is treated as a URL.
        /// </summary>
        private IPRangeType GetIPRangeType(string ipRange)
        {
            if (IPRangeFormatter.IsSingleFormat(ipRange))
                return IPRangeType.Single;
            if (IPRangeFormatter.IsFromToFormat(ipRange))
                return IPRangeType.FromTo;
            if (IPRangeFormatter.IsMaskFormat(ipRange))
                return IPRangeType.Mask;
            if (IPRangeFormatter.IsCIDRFormat(ipRange))
                return IPRangeType.CIDR;
            if (IPRangeFormatter.IsWildcardFormat(ipRange))
                return IPRangeType.Wildcard;
            return IPRangeType.URL;
        }

        #region Union Binding Properties
        public ObservableCollection<IPRangeVM> Includes
        {
            get
            {
                return _includes;
            }
        }

        public ObservableCollection<IPRangeVM> Excludes
        {
            get
            {
                return _excludes;
            }
        }

        public IPRangeVM Edited
        {            
            // Null and the same instance are both ignored. A new instance gets the DataChanged
            // handler, then the checks and command refreshes run at once so the form state matches
            // the new range.
            set
            {
                if (_edited != value)
                {
                    if (value == null)
                        return;                    

                    _edited = value;
                    _edited.DataChanged += new Action(OnEditedDataChanged);
                    OnPropetyChanged("Edited");

                    ValidAndOverlayCheck();
                    IncludeCommand.OnCanExecuteChanged();
                    ExcludeCommand.OnCanExecuteChanged();
                    ChangeCommand.OnCanExecuteChanged();
                    ClearEditedCommand.OnCanExecuteChanged();
                }
            }
            get { return _edited; }
        }

        public IPRangeVM IncludeSelected
        {
            set
            {
                // A non-null selection is copied into a new Edited, so typing in the form does not
                // alter the list item. Clearing ExcludeSelected does not loop back here, because
                // that setter does nothing more when given null. Setting this to null leaves
                // Edited as it is.
                if (_includeselected != value)
                {
                    _includeselected = value;
                    OnPropetyChanged("IncludeSelected");
                    if (_includeselected != null)
                    {
                        Edited = new IPRangeVM(_includeselected.Data);
                        ExcludeSelected = null;
                    }
                    DeleteCommand.OnCanExecuteChanged();
                }
            }
            get { return _includeselected; }
        }

        public IPRangeVM ExcludeSelected
        {
            set
            {
                // Mirror of IncludeSelected. It copies the item into Edited and clears the include
                // selection, so at most one list has a selection.
                if (_excludeselected != value)
                {
                    _excludeselected = value;
                    OnPropetyChanged("ExcludeSelected");
                    if (_excludeselected != null)
                    {
                        Edited = new IPRangeVM(_excludeselected.Data);
                        IncludeSelected = null;
                    }
                    DeleteCommand.OnCanExecuteChanged();
                }
            }
            get { return _excludeselected; }
        }
        /// <summary>
        /// Call sum for Include Hosts Total Count
        /// </summary>
        private int TotalCount
        {
            get
            {
                int count = 0;
                foreach (IPRangeVM ipvm in Includes)
                {
                    count += ipvm.Count;
                }
                return count;
            }
        }
        #endregion

        #region Commands
        public VMCommand IncludeCommand
        {
            get
            {
                if (_includeCommand == null)
                {
                    // The rule check runs before anything changes, so a refused range leaves both
                    // the XML and the list untouched. The list gets a copy so later edits of
                    // Edited stay out of it. Selecting that copy makes Edited a fresh copy too,
                    // and the overlap check then runs with the new item as the selected include.
                    _includeCommand = new VMCommand(o =>
                    {
                        string ruleError = ObeyRuleCheck(Edited, NAVM.Instance.AdministrationVM.RuleTargetVM);
                        if (ruleError != null)
                        {
                            Microsoft.Windows.Controls.MessageBox.Show(ruleError);
                            return;
                        }
                        AddIPRangeAsXmlNode(Edited, true);
                        IPRangeVM temp = new IPRangeVM(Edited.Data);
                        Includes.Add(temp);
                        IncludeSelected = temp;
                    },
                    o =>
                    {
                        // CanInclude is computed by ValidAndOverlayCheck.
                        return Edited.CanInclude;
                    });
                }
                return _includeCommand;
            }
        }

        /// <summary>
        /// Builds an unattached ip_range element in _data's document with value, use, from and to
        /// children. The from and to texts come from Edited.Data, not from the value argument;
        /// every caller passes Edited.Data, so they agree.
        /// </summary>
        private XmlNode CreateXmlNode(string value, bool is_include)
        {
            XmlElement ip_range = _data.OwnerDocument.CreateElement("ip_range");
            XmlNode valueNode = _data.OwnerDocument.CreateElement("value");
            valueNode.InnerText = value;

            ip_range.AppendChild(valueNode);

            XmlNode useNode = _data.OwnerDocument.CreateElement("use");
            if (is_include)
                useNode.InnerText = "include";
            else
                useNode.InnerText = "exclude";

            ip_range.AppendChild(useNode);

            XmlNode fromNode = _data.OwnerDocument.CreateElement("from");
            fromNode.InnerText = IPRangeFormatter.GetFrom(Edited.Data.ToString());
            ip_range.AppendChild(fromNode);

            XmlNode toNode = _data.OwnerDocument.CreateElement("to");
            toNode.InnerText = IPRangeFormatter.GetTo(Edited.Data.ToString());
            ip_range.AppendChild(toNode);

            return ip_range;
        }

        /// <summary>
        /// Appends at the end, so the XML keeps the order in which ranges were added.
        /// </summary>
        private void AddIPRangeAsXmlNode(IPRangeVM ipRangeVM, bool is_include)
        {
            XmlNode ip_range = CreateXmlNode(ipRangeVM.Data, is_include);

            _data.AppendChild(ip_range);
        }

        /// <summary>
        /// Matches on the value text alone, across includes and excludes, and removes every
        /// ip_range that matches.
        /// </summary>
        private void RemoveAsXmlNode(IPRangeVM ipRangeVM, bool is_include)
        {
            string value = ipRangeVM.Data;

            foreach (XmlNode node in _data.SelectNodes("ip_range/value"))
            {
                if (node.InnerText == value)
                {
                    _data.RemoveChild(node.ParentNode);
                    
                }
            }
        }

        /// <summary>
        /// Swaps the whole ip_range parent of each value node equal to selectedValue, so the
        /// changed range keeps its place in the XML.
        /// </summary>
        private void ChangeXmlNode(XmlNode newNode, string selectedValue)
        {            
            string value = selectedValue;
            foreach(XmlNode node in _data.SelectNodes("ip_range/value"))
            {
                if (node.InnerText == value)
                {
                    _data.ReplaceChild(newNode, node.ParentNode);
                }
            }

        }

        public VMCommand ExcludeCommand
        {
            get
            {
                if (_excludeCommand == null)
                {
                    // Unlike including, excluding does no rule check and no overlap check.
                    _excludeCommand = new VMCommand(o =>
                    {
                        AddIPRangeAsXmlNode(Edited, false);
                        IPRangeVM temp = new IPRangeVM(Edited.Data);
                        Excludes.Add(temp);
                        ExcludeSelected = temp;
                    },
                    o =>
                    {
                        // Enabled whenever Edited holds a valid range, whatever the overlap state.
                        return Edited != null && IPRangeFormatter.IsValidIPRange(Edited.Data);
                    });
                }
                return _excludeCommand;
            }
        }

        public VMCommand DeleteCommand
        {
            get
            {
                if(_deleteCommand == null)
                {
                    // Each branch removes the XML node first and then the list item. Because the
                    // selections exclude each other, normally only one branch runs.
                    _deleteCommand = new VMCommand(o =>
                        {
                            IPRangeVM temp;
                            if (IncludeSelected != null)
                            {
                                temp = IncludeSelected;
                                RemoveAsXmlNode(temp, true);
                                Includes.Remove(temp);
                            }
                            if (ExcludeSelected != null)
                            {
                                temp = ExcludeSelected;
                                RemoveAsXmlNode(temp, false);
                                Excludes.Remove(temp);
                            }
                        },
                        o =>
                        {
                            return IncludeSelected != null || ExcludeSelected != null;
                        });
                }
                return _deleteCommand;
            }
        }

        public VMCommand ChangeCommand
        {
            get
            {
                if (_changeCommand == null)
                {
                    // The selected item is replaced at the same index, so the list order and the
                    // XML position are both kept. The include path passes the replaced item to the
                    // rule check so its hosts are not counted twice. The exclude path does no rule
                    // check. Re-selecting the new item reloads Edited from it.
                    _changeCommand = new VMCommand(o =>
                        {
                            IPRangeVM temp;   

                            if (IncludeSelected != null)
                            {
                                temp = IncludeSelected;
                                string ruleError = ObeyRuleCheck(Edited, NAVM.Instance.AdministrationVM.RuleTargetVM, temp);
                                if (ruleError != null)
                                {
                                    Microsoft.Windows.Controls.MessageBox.Show(ruleError);
                                    return;
                                }
                                XmlNode newNode = CreateXmlNode(Edited.Data, true);
                                ChangeXmlNode(newNode, temp.Data);

                                int idx = Includes.IndexOf(temp);
                                IPRangeVM newIPVM = new IPRangeVM(Edited.Data);
                                Includes.RemoveAt(idx);
                                Includes.Insert(idx, newIPVM);
                                 

                                IncludeSelected = newIPVM;

                            }
                            else if (ExcludeSelected != null)
                            {
                                temp = ExcludeSelected;
                                XmlNode newNode = CreateXmlNode(Edited.Data, false);
                                ChangeXmlNode(newNode, temp.Data);

                                int idx = Excludes.IndexOf(temp);
                                IPRangeVM newIPVM = new IPRangeVM(Edited.Data);
                                Excludes.RemoveAt(idx);
                                Excludes.Insert(idx, newIPVM);
                                ExcludeSelected = newIPVM;

                            }                    
                        },
                        o =>
                        {
                            // CanChanged is set by ValidAndOverlayCheck, and for an exclude
                            // selection it also depends on the include overlaps.
                            return Edited.CanChanged;
                        });
                }
                return _changeCommand;
            }
        }

        public VMCommand ClearEditedCommand
        {
            get
            {
                if (_clearEditedCommand == null)
                {
                    _clearEditedCommand = new VMCommand(o =>
                    {
                        // The new empty range keeps the current Type, so the entry form stays on
                        // the same kind of input.
                        Edited = new IPRangeVM(Edited.Type);
                    },
                    o =>
                    {
                        return Edited != null;
                    });
                }
                return _clearEditedCommand;
            }
        }
        #endregion

        #region Overlay check
        private void ValidAndOverlayCheck()
        {
            // Three outcomes: invalid, so nothing is allowed; overlap with another include, so
            // only a selected exclude may change; overlap with the selected include only, so change
            // but not add. Otherwise both are allowed.
            if (!Edited.IsValid)
            {
                Edited.IsOverlay = false;
                Edited.OverlayWithData = null;
                Edited.CanInclude = false;
                Edited.CanChanged = false;
                return;
            }

            // This check runs first on purpose. An Edited that overlaps only the selected include,
            // as it does right after selecting that include, passes here and is caught by the next
            // check. For example, with includes A and B, A selected and Edited a copy of A, this
            // returns null unless A's copy overlaps B, and the next check finds A, giving
            // CanChanged true and CanInclude false.
            string inclOverlay = CheckEditedOverlayWithIncludesExceptIncludeSelected();
            if (inclOverlay != null)
            {
                Edited.IsOverlay = true;
                Edited.OverlayWithData = inclOverlay;
                Edited.CanInclude = false;
                // Only an exclude may be changed to a range that overlaps another include; an
                // include may not.
                Edited.CanChanged = ExcludeSelected != null;
                return;
            }

            string inclOverly2 = CheckEditedOverlyWithIncludes();
            if (inclOverly2 != null)
            {
                Edited.IsOverlay = true;
                Edited.OverlayWithData = inclOverly2;
                Edited.CanInclude = false;
                Edited.CanChanged = true;
                return;
            }

            Edited.IsOverlay = false;
            Edited.OverlayWithData = null;
            Edited.CanChanged = true;
            Edited.CanInclude = true;
        }

        /// <summary>
        /// Returns the Data of the first overlapping include in list order, or null when there is
        /// none or Edited is invalid.
        /// </summary>
        private string CheckEditedOverlyWithIncludes()
        {
            if (!Edited.IsValid)
            {
                return null;
            }

            foreach (var iprangevm in _includes)
            {
                if (IPRangeFormatter.IsOverlay(Edited.Data, iprangevm.Data))
                {
                    return iprangevm.Data;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as the check above, but it skips the currently selected include, so editing a
        /// range is not blocked by the range it came from.
        /// </summary>
        private string CheckEditedOverlayWithIncludesExceptIncludeSelected()
        {
            if (!Edited.IsValid)
            {
                return null;
            }

            foreach(var iprangevm in _includes)
            {
                if (iprangevm != IncludeSelected && IPRangeFormatter.IsOverlay(Edited.Data, iprangevm.Data))
                {
                    return iprangevm.Data;
                }
            }
            return null;
 
        }

       
        /// <summary>
        /// Given a not item, compares me with every other item by their ToString forms. On the
        /// first overlap it flags both as overlapping and returns true; null inputs return false.
        /// </summary>
        private bool OverlayCheck(IPRangeVM me, IEnumerable<IPRangeVM> their, IPRangeVM not)
        {
            if (their == null || me == null)
                return false;

            foreach (IPRangeVM item in their)
            {
                if (not != null && item != not)
                {
                    if (IPRangeFormatter.IsOverlay(me.ToString(), item.ToString()))
                    {
                        me.IsOverlay = true;
                        item.IsOverlay = true;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Check ip range against administration > rules > allowed IP settings.
        /// </summary>
        private string ObeyRuleCheck(IPRangeVM me, TargetVM targetRuleVM)
        {
            return ObeyRuleCheck(me, targetRuleVM, null);
        }

        /// <summary>
        /// Steps in order: the ignore flag, the host cap, null guards, then the rule ip_ranges in
        /// document order. The first exclude rule that overlaps me denies it, and the first other
        /// rule that contains me allows it. Rules after that first decision are never read, so
        /// their order matters. A range that no rule contains is denied, and so is everything when
        /// the rule node has no ip_range children.
        /// </summary>
        private string ObeyRuleCheck(IPRangeVM me, TargetVM targetRuleVM, IPRangeVM replaced)
        {
            if (_ignoreRule)
                return null;

            // The count being added comes from Edited, not me; callers pass Edited as me. Example:
            // includes total 2000, the replaced range counts 256 and the edited one 300, so 2000 -
            // 256 + 300 = 2044, which is within 2056 and passes.
            if (TotalCount - (replaced != null ? replaced.Count : 0) + IPRangeFormatter.GetCount(Edited.Data.ToString()) > MAX_HOSTS_PER_SESSION)
            {
                return "Not allow more than " + MAX_HOSTS_PER_SESSION + " in one session";
            }

            // Without a rule target or rule data, any range under the cap is allowed.
            if (me == null || targetRuleVM == null || targetRuleVM._data == null)
                return null;

            foreach (XmlNode node in targetRuleVM._data.SelectNodes("ip_range"))
            {
                string use = XmlNodeHelper.GetText(node, "use");
                string value = XmlNodeHelper.GetText(node, "value");

                if (use == "exclude")
                {
                    if (IPRangeFormatter.IsOverlay(me.Data, value))
                    {
                        return "Can not add IP Range : " + me.Data + Environment.NewLine +
                            "Because it is denied by rule : " + XmlNodeHelper.GetText(node, "value") + Environment.NewLine +
                            "Please specify allowed IP addresses or contact the NetAudit Administrator" + Environment.NewLine +
                            "to have the Allowed IP List modified.";
                        
                    }
                    else
                        continue;
                }
                else
                {
                    if (IPRangeFormatter.IsLeftIncludeRight(value, me.Data))
                        return null;
                }
            }

            return "Can not add IP Range : " + me.Data + Environment.NewLine +
                "Because it is not in the Allows IP list" + Environment.NewLine +
                "Please specify allowed IP addresses or contact the NetAudit Administrator" + Environment.NewLine +
                "to have the Allowed IP List modified.";
            
        }

        #region Entry Commands
        public VMCommand EntryCommand
        {
            get
            {
                if (_entryCommand == null)
                {
                    // The parameter is compared by its ToString form against the enum names, and
                    // Edited becomes a fresh empty range of that type on the UI thread. An unknown
                    // parameter throws, and a null one fails at o.ToString().
                    _entryCommand = new VMCommand(o =>
                    {
                        RunOnUIThread(() =>
                        {
                            if (o.ToString() == IPRangeType.Single.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.Single);
                                return;
                            }
                            if (o.ToString() == IPRangeType.FromTo.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.FromTo);
                                return;
                            }
                            if (o.ToString() == IPRangeType.Mask.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.Mask);
                                return;
                            }
                            if (o.ToString() == IPRangeType.CIDR.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.CIDR);
                                return;
                            }
                            if (o.ToString() == IPRangeType.Wildcard.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.Wildcard);
                                return;
                            }
                            if (o.ToString() == IPRangeType.URL.ToString())
                            {
                                Edited = new IPRangeVM(IPRangeType.URL);
                                return;
                            }
                            throw new Exception("No valid entry command parameter, something must be wrong!");
                        });
                    },
                    o =>
                    {
                        return true;
                    });
                }
                return _entryCommand;
            }
        }
        #endregion

        #region Quick scan command
        public VMCommand QuickScanCommand
        {
            get
            {
                if (_quickScanCommand == null)
                {
                    // A scan starts only when there is at least one include, and excludes are not
                    // checked. It switches to the sessions tab, runs the sessions start-scan
                    // command, shows a wait message and leaves quick-scan mode.
                    _quickScanCommand = new VMCommand(o =>
                    {
                        if (Includes.Count > 0)
                        {
                            NAVM.Instance.SelectedTab = RootTabs.SessionsTab;                            
                            NAVM.Instance.SessionsVM.StartScanCommand.Execute(null);
                            ShowMessage("Scan is running, please wait it to finish", null);
                            InQuickScanMode = false;                            
                        }
                        else
                            Microsoft.Windows.Controls.MessageBox.Show("Please add valid target hosts before Run scan!");
                    },
                    o =>
                    {
                        return true;
                    });
                }
                return _quickScanCommand;
            }        
        }

        public bool InQuickScanMode
        {
            set
            {
                // A property change is raised only when the value actually changes.
                if (_inQuickScanMode != value)
                {
                    _inQuickScanMode = value;
                    OnPropetyChanged("InQuickScanMode");
                }
            }
            get { return _inQuickScanMode; }
        }
        #endregion

        public event Action OnLeaveTargetTab;

        /// <summary>
        /// Write-only. Assigning false raises OnLeaveTargetTab if anything is subscribed, and
        /// assigning true does nothing.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                if (value == false)
                {
                    if (OnLeaveTargetTab != null)
                        OnLeaveTargetTab();
                }
            }
        }
    }
    #endregion
}
