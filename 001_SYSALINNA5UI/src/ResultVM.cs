/*
 * Loads the findings of one finished scan, screens them against the selected filter, groups them
 * into a tree for display and exports them as PDF or Excel reports, alone or merged with other
 * joined scans. The scan constructor starts a background worker: DoWork fetches the report
 * abstract and each nessus sub-report through Post2 and flattens and cleans their ReportItem
 * nodes, while the completed handler filters, splits and builds the tree on the worker's calling
 * thread. Filtering writes is_filtered and reason children into the shared XmlNode items, and
 * classification then splits them into the shown list and the screened-out list. A static
 * dictionary keyed by session name and scan start collects joined scans across all instances for
 * the merged exports.
 */
using SYSALIN.Toolkit;
using Microsoft.Win32;
using Microsoft.Windows.Controls;
using NA5.Toolkit.Excel;
using OpenXmlUtils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// View model behind the scan result view; the item lists, tree root, selection and commands
    /// are all kept on this instance, except the joined-report dictionary and JoinedInfo text,
    /// which are static.
    /// </summary>
    class ResultVM : VMBase
    {

        /// <summary>
        /// Percentage bound to the progress display; the setter always raises a change
        /// notification, even when the value is unchanged.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                OnPropetyChanged("Progress");
            }
        }
        /// <summary>
        /// The getter appends " ... " to whatever was stored, so the initial value reads
        /// "Generating Report ... ".
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return _progressMessage + " ... ";
            }
            set
            {
                _progressMessage = value;
                OnPropetyChanged("ProgressMessage");
            }
        }
        /// <summary>
        /// Starts at 10; the completed handler reads this field and treats a value of 90 or more as
        /// proof that fetching and extraction succeeded.
        /// </summary>
        private int _progress = 10;

        private string _progressMessage = "Generating Report";





        /// <summary>
        /// Scan record passed in by the caller; its _id, state and reports child drive FetchData.
        /// </summary>
        private XmlNode _scanNode;
        /// <summary>
        /// Report elements whose ReportHost/ReportItem descendants are extracted; set by FetchData
        /// or by LoadNessusFileCommand from a local file.
        /// </summary>
        private XmlNodeList _nessusReportNodeList;
        /// <summary>
        /// Flat list of every ReportItem node from every report and host; the nodes are live
        /// references, so the cleaning and filtering steps edit the loaded documents in place.
        /// </summary>
        List<XmlNode> _reportItemNodeList;
        /// <summary>
        /// Items not screened out by the filter; these feed the tree and the main part of each
        /// report.
        /// </summary>
        List<XmlNode> _filteredReportItemNodeList;
        /// <summary>
        /// Items the current filter matched, kept apart so reports can list them separately.
        /// </summary>
        List<XmlNode> _screenOutReportItemNodeList;



        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Leaves the worker null, so nothing is fetched; InitData stays usable because
        /// ReportProgressIfRunning checks for a null worker.
        /// </summary>
        public ResultVM() { }
        /// <summary>
        /// Builds the worker and starts it at once; a null scan node returns early and leaves the
        /// instance with no worker and no data.
        /// </summary>
        public ResultVM(XmlNode scanNode)
        {
            _scanNode = scanNode;
            if (_scanNode == null)
                return;

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = true;
            // ProgressChanged is raised through the synchronization context captured by
            // RunWorkerAsync, so when the instance is built on the UI thread these bound
            // properties are set there rather than from the worker thread.
            _backgroundWorker.ProgressChanged += (sender, e) =>
            {
                Progress = e.ProgressPercentage;
                ProgressMessage = e.UserState?.ToString();
            };
            // Runs on a pool thread: the fetch must succeed before extraction, and either one
            // failing ends the work below 90, which suppresses rendering in the completed handler.
            _backgroundWorker.DoWork += (sender, e) =>
            {
                if (!FetchData())
                    return;
                if (!InitData())
                    return;
                _backgroundWorker.ReportProgress(90, "Rendering Report ...");
            };
            // Filtering, classification and tree building happen here rather than in DoWork, so
            // the tree properties are assigned and any filter MessageBox is shown on the thread
            // that started the worker.
            _backgroundWorker.RunWorkerCompleted += (sender, e) =>
            {
                // Every failure path in FetchData and InitData returns before 90 is reported, so
                // reaching it is the signal that item lists exist.
                if (_progress >= 90)
                {
                    //rendering
                    FilterReportItemNodeList();
                    ClassifyReportItemNodeListByIsFiltered();
                    SetUIRoot();
                    Progress = 100;
                    ProgressMessage = "Done with Generating Report!";
                }
            };

            _backgroundWorker.RunWorkerAsync();
        }

        
 
        /// <summary>
        /// Asks the server for the scan's report abstract, using the scan node's _id; up to five
        /// attempts are made back to back with no pause, and null is returned when all five throw.
        /// </summary>
        string TryFetchReportSubtract()
        {
            _backgroundWorker.ReportProgress(10, "Fetching Report Abstract ... ");

            // Example: four exceptions and then a reply means four error messages are reported and
            // the fifth result is returned.
            int tryTimes = 5;
            string contain = null;
            while (tryTimes > 0)
            {

                try
                {
                    contain = Post2("db/report_subtracts_of_scan", XmlNodeHelper.GetText(_scanNode, "_id"));
                }
                catch (Exception ex)
                {
                    _backgroundWorker.ReportProgress(10, "Fetching Report Subtract Error " + ex.Message + " Will Try Again");
                    tryTimes--;

                    continue;
                }
                // Reached only when Post2 did not throw, so one successful call ends the loop even
                // if it returned null.
                break;

            }
            return contain;


        }




        /// <summary>
        /// Checks that a session and a finished scan are selected, then fills the report elements,
        /// fetching each nessus sub-report from the server when the scan node has no reports child
        /// yet.
        /// </summary>
        private bool FetchData()
        {
            if (NAVM.Instance.SessionsVM == null)
            {
                _backgroundWorker.ReportProgress(0, "No Session Selected");
                return false;
            }
            if (_scanNode == null)
            {
                _backgroundWorker.ReportProgress(0, "No Scan Selected");
                return false;
            }
            // Only the exact state text "finished" passes; any other state, including a missing
            // one, stops the fetch at progress 0.
            if (XmlNodeHelper.GetText(_scanNode, "state") != "finished")
            {
                _backgroundWorker.ReportProgress(0, "Selected Scan Not Finished");
                return false;
            }

            // A reports child already on the scan node is used as it stands, with no server calls.
            var reportsNode = _scanNode.SelectSingleNode("reports");
            if (reportsNode == null)
            {
                reportsNode = XmlNodeHelper.AddChildNode(new XmlDocument(), "reports");
                string containStr = TryFetchReportSubtract();


                if (containStr == null)
                    return false;
                // Every occurrence of the XML_WRAPPER_FOR_ARRAY text in the reply becomes report,
                // which is what lets the report[type='nessus'] path below select the entries.
                reportsNode.InnerXml = containStr.Replace(XML_WRAPPER_FOR_ARRAY, "report");

                // The count is taken before the loop because it sets the progress step size; with
                // zero nessus reports there is nothing to extract.
                int nodeCount = reportsNode.SelectNodes("report[type='nessus']").Count;
                if (nodeCount == 0)
                {
                    _backgroundWorker.ReportProgress(30, "No Report");
                    return false;
                }
                int counter = 1;
                foreach (XmlNode reportNode in reportsNode.SelectNodes("report[type='nessus']"))
                {
                    // The step uses integer division: with 3 reports 50/3 is 16, so report 1
                    // reports 46, report 3 reports 78; with more than 50 reports the step is 0 and
                    // every report shows 30.
                    _backgroundWorker.ReportProgress(30 + counter * (50 / nodeCount), "Fetching Sub Report " + counter + " ...");
                    string reportContent = null;

                    // A failure on one sub-report is reported and the loop moves on, so that
                    // report element keeps only its abstract content and contributes no ReportItem
                    // nodes.
                    try
                    {
                        _backgroundWorker.ReportProgress(77, "fetching report with id: " + XmlNodeHelper.GetText(reportNode, "_id"));
                        reportContent = Post2("db/report", XmlNodeHelper.GetText(reportNode, "_id"));
                        if (reportContent == null)
                        {
                            _backgroundWorker.ReportProgress(78, "is null");
                        }
                        else
                        {
                            _backgroundWorker.ReportProgress(78, "with size :" + reportContent.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        var sb = new StringBuilder();
                        for (var exception = ex; exception != null; exception = exception.InnerException)
                        {
                            sb.AppendLine(exception.Message);
                        }
                        _backgroundWorker.ReportProgress(79, "Fetching Report Failed for :" + counter + " with error : " + ex.Message);
                    }

                    if (reportContent != null)
                    {
                        // The fetched body replaces the abstract content inside the same report
                        // element, after which ClearNessus processes that element.
                        reportNode.InnerXml = reportContent;
                        XmlNodeHelper.ClearNessus(reportNode);
                    }
                    _backgroundWorker.ReportProgress(30 + counter * (50 / nodeCount) + 1, "Fetched Sub Report " + counter);
                    // Waits three seconds after every sub-report, including the last, so a scan
                    // with n reports spends at least 3n seconds in this loop.
                    Thread.Sleep(3 * 1000);
                    counter++;

                }
            }

            // Reselected after the loop so the list reflects the replaced content of each report
            // element.
            _nessusReportNodeList = reportsNode.SelectNodes("report[type='nessus']");
            return true;
        }
        /// <summary>
        /// Turns the report elements into the flat item list, removes repeated child elements and
        /// strips scanner naming; it returns false only when there are no report elements.
        /// </summary>
        private bool InitData()
        {
            if (_nessusReportNodeList == null || _nessusReportNodeList.Count == 0)
                return false;
            // Progress is only reported while the worker is busy, because this method also runs on
            // the UI thread from LoadNessusFileCommand.
            ReportProgressIfRunning(80, "Extracting Report");
            ExtractToReportItemNodeList();

            ReportProgressIfRunning(82, "Removing Duplicates");
            // Duplicates are removed before cleaning so that each item's InnerXml is rewritten
            // with one copy of each child.
            RemoveDuplicateNameChildNodesOnReportItemNodeList();

            ReportProgressIfRunning(83, "Cleaning Report");
            CleanScannerInfoOnReportItemNodeList();



            ReportProgressIfRunning(90, "Rendering Report");
            return true;

        }
        /// <summary>
        /// Skips reporting when there is no worker, as after the default constructor, or when the
        /// worker is no longer busy.
        /// </summary>
        private void ReportProgressIfRunning(int percent, string message)
        {
            if (_backgroundWorker != null && _backgroundWorker.IsBusy)
                _backgroundWorker.ReportProgress(percent, message);
        }
        /// <summary>
        /// Reapplies the currently selected filter to the already loaded items and rebuilds the
        /// tree; nothing is fetched again.
        /// </summary>
        public void RefreshWithNewFilter()
        {
            FilterReportItemNodeList();
            ClassifyReportItemNodeListByIsFiltered();
            SetUIRoot();
        }

        /// <summary>
        /// Collects every Report/ReportHost/ReportItem under each report element into a new list,
        /// in document order, replacing any previous list.
        /// </summary>
        void ExtractToReportItemNodeList()
        {
            //initialize
            _reportItemNodeList = new List<XmlNode>();
            //for each
            foreach (var reportNode in _nessusReportNodeList)
            {
                //get report items
                foreach (XmlNode reportIemNode in ((XmlNode)reportNode).SelectNodes("Report/ReportHost/ReportItem"))
                {
                    //add to this list
                    _reportItemNodeList.Add(reportIemNode);
                }
            }
        }
        /// <summary>
        /// Runs three rewrites per item, in a fixed order: the special-case plugin first, then the
        /// pluginName attribute, then the item's inner markup.
        /// </summary>
        void CleanScannerInfoOnReportItemNodeList()
        {
            foreach (var reportItemNode in _reportItemNodeList)
            {
                // Must come first: the check compares pluginName with "Nessus Scan Information",
                // which the next step would turn into " Scan Information".
                CleanNessusScanInformationSpecially(reportItemNode);
                CleanScannerInfoOnString(XmlNodeHelper.GetText(reportItemNode, "@pluginName"), p => XmlNodeHelper.SetText(reportItemNode, "@pluginName", p));
                // InnerXml holds only the item's children, not its attributes, so the pluginName
                // attribute needs its own pass above.
                CleanScannerInfoOnString(reportItemNode.InnerXml, p => reportItemNode.InnerXml = p);
            }
        }
        /// <summary>
        /// For the scan-information plugin, empties the description and replaces plugin_output with
        /// a fixed text.
        /// </summary>
        void CleanNessusScanInformationSpecially(XmlNode reportItemNode)
        {
            if (XmlNodeHelper.GetText(reportItemNode, "@pluginName") == "Nessus Scan Information")
            {
                XmlNodeHelper.SetText(reportItemNode, "description", "");
                XmlNodeHelper.SetText(reportItemNode, "plugin_output", "NetAuit Version 5");
            }
        }
        /// <summary>
        /// Removes the exact words "Nessus" and "nessus" from the text and passes the result to the
        /// callback; the match is case-sensitive, so "NESSUS" is kept, and null or blank text is
        /// left alone.
        /// </summary>
        void CleanScannerInfoOnString(string input, Action<string> updateIfNeeded)
        {
            if (string.IsNullOrWhiteSpace(input))
                return;
            if (input.Contains("Nessus"))
            {
                // The callback can run twice; the second call receives text with both spellings
                // removed, for example "Nessus nessusd" ends as " d".
                input = input.Replace("Nessus", "");
                updateIfNeeded(input);
            }
            if (input.Contains("nessus"))
            {
                input = input.Replace("nessus", "");
                updateIfNeeded(input);
            }
        }
        /// <summary>
        /// Within each item, keeps the first child of each node name and deletes later ones; for
        /// example description, plugin_output, description leaves only the first description.
        /// </summary>
        void RemoveDuplicateNameChildNodesOnReportItemNodeList()
        {
            foreach (XmlNode reportItemNode in _reportItemNodeList)
            {
                //rules to remove duplicate name childnodes in reportItemNode
                //all the children with same name other than the first on would be removed.

                List<string> names = new List<string>();
                // The children are copied first because deleting from the live ChildNodes
                // collection while enumerating it would shift the remaining nodes.
                List<XmlNode> tempReportItemChildNodes = new List<XmlNode>();
                foreach (XmlNode childNode in reportItemNode.ChildNodes)
                {
                    tempReportItemChildNodes.Add(childNode);
                }

                foreach (XmlNode reportItemChildNode in tempReportItemChildNodes)
                {
                    // The comparison uses Name, so non-element children such as text nodes share a
                    // name like #text and only the first of them is kept.
                    string name = reportItemChildNode.Name;
                    if (names.Contains(name))
                    {
                        XmlNodeHelper.Delete(reportItemChildNode);
                    }
                    else
                    {
                        names.Add(name);
                    }
                }


            }
        }
        /// <summary>
        /// Marks each item with is_filtered yes or no and a reason, using the first es/ReportItem
        /// rule of the selected filter whose pluginID and port both match exactly or are "*".
        /// </summary>
        void FilterReportItemNodeList()
        {
            if (_reportItemNodeList == null)
                return;


            // The filter checks below sit inside the loop, so a missing filter returns on the
            // first item and leaves every item with whatever marks it had before.
            foreach (var reportItemNode in _reportItemNodeList)
            {
                try
                {
             

              
                    string reportItemPort = XmlNodeHelper.GetText(reportItemNode, "@port");
                    string reportItemPluginId = XmlNodeHelper.GetText(reportItemNode, "@pluginID");
                    if (NAVM.Instance.FiltersVM == null)
                        return;
                    if (NAVM.Instance.FiltersVM.SelectedFilter == null)
                        return;
                    if (NAVM.Instance.FiltersVM.SelectedFilter.FilterNode == null)
                        return;
                    // A filter flagged IsNull screens nothing out and clears every reason.
                    if (NAVM.Instance.FiltersVM.SelectedFilter.IsNull)
                    {
                        XmlNodeHelper.SetText(reportItemNode, "is_filtered", "no");
                        XmlNodeHelper.SetText(reportItemNode, "reason", null);
                    }
                    else
                    {
                        bool isMatch = false;
                        string reason = null;
                        foreach (XmlNode esItemNode in NAVM.Instance.FiltersVM.SelectedFilter.FilterNode.SelectNodes("es/ReportItem"))
                        {
                            // Example: a rule with pluginID "*" and port "445" matches every item
                            // on port 445, while pluginID "1234" with port "*" matches that plugin
                            // on any port.
                            if (XmlNodeHelper.GetText(esItemNode, "@pluginID") == reportItemPluginId || XmlNodeHelper.GetText(esItemNode, "@pluginID") == "*")
                            {
                                if (XmlNodeHelper.GetText(esItemNode, "@port") == reportItemPort || XmlNodeHelper.GetText(esItemNode, "@port") == "*")
                                {
                                    isMatch = true;
                                    reason = XmlNodeHelper.GetText(esItemNode, "reason");
                                    // Only the first matching rule counts, so its reason is the
                                    // one recorded.
                                    break;
                                }
                            }
                        }
                        if (isMatch)
                        {
                            XmlNodeHelper.SetText(reportItemNode, "is_filtered", "yes");
                            XmlNodeHelper.SetText(reportItemNode, "reason", reason);
                        }
                        else
                        {
                            XmlNodeHelper.SetText(reportItemNode, "is_filtered", "no");
                            XmlNodeHelper.SetText(reportItemNode, "reason", null);

                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Filter Error : " + ex.Message);
                    return;
                }
                
            }
        }

        /// <summary>
        /// Splits the items into two new lists: is_filtered "yes" goes to the screened-out list,
        /// and anything else, including a missing mark, goes to the shown list.
        /// </summary>
        void ClassifyReportItemNodeListByIsFiltered()
        {
            // New list objects are made on every call, so lists already stored in joined entries
            // keep the split they had when they were joined.
            _filteredReportItemNodeList = new List<XmlNode>();
            _screenOutReportItemNodeList = new List<XmlNode>();

            if (_reportItemNodeList == null)
                return;
            foreach (var reportItemNode in _reportItemNodeList)
            {
                if (XmlNodeHelper.GetText(reportItemNode, "is_filtered") == "yes")
                {
                    _screenOutReportItemNodeList.Add(reportItemNode);
                }
                else
                {
                    _filteredReportItemNodeList.Add(reportItemNode);
                }
            }
            // Only the screened-out list is exposed as a property; the shown list reaches the view
            // through Root, which SetUIRoot replaces.
            OnPropetyChanged("ScreenOutReportItemNodeList");
        }


        /// <summary>
        /// Groups the shown items into a tree along the DefaultOrder keys, expands the first two
        /// levels below the "All" node and publishes that node's children as Root.
        /// </summary>
        void SetUIRoot()
        {

            // A fresh queue is built each time so the tree item can consume the grouping keys
            // without altering DefaultOrder.
            Queue<string> orderQueue = new Queue<string>(DefaultOrder);
            var root = new ResultTreeItemVM("All", _filteredReportItemNodeList, orderQueue, "All", true);
            root.IsExpanded = true;
            foreach (var child in root.Children)
            {
                child.IsExpanded = true;
                //try show all leaf
                foreach (var leaf in child.Children)
                {
                    leaf.IsExpanded = true;
                }
            }
            // The "All" node itself is not shown; its children become the top level.
            Root = root.Children;


            // GroupCommand can run only when Root has entries, so its state is refreshed after
            // Root changes.
            GroupCommand.OnCanExecuteChanged();
        }



        public List<XmlNode> ScreenOutReportItemNodeList
        {
            get
            {
                return _screenOutReportItemNodeList;
            }
        }

        /// <summary>
        /// Every grouping key the group dialog offers; a new list is returned on each read, so
        /// changes a caller makes never reach later reads.
        /// </summary>
        public static List<string> FullOrder
        {
            get
            {
                return new List<string>()
                {
                    "name",
                    "host-ip",
                    "pluginFamily",
                    "pluginName",
                    "pluginID",
                    "severity",
                    "port",
                    "protocol",
                    "risk_factor",
                    "synopsis"
                };
            }
        }

        /// <summary>
        /// Grouping used until the group dialog changes it: by name, then risk_factor, then port.
        /// </summary>
        List<string> _defaultOrder = new List<string>() { "name", "risk_factor", "port" };
        /// <summary>
        /// The setter only stores the list; nothing is rebuilt or notified until SetUIRoot runs.
        /// </summary>
        public List<string> DefaultOrder
        {
            get
            {
                return _defaultOrder;
            }
            set
            {
                _defaultOrder = value;
            }
        }

        IEnumerable<ResultTreeItemVM> _root;
        public IEnumerable<ResultTreeItemVM> Root
        {
            get
            {
                return _root;
            }
            set
            {
                // Notifies only when a different collection object is assigned.
                if (_root != value)
                {
                    _root = value;
                    OnPropetyChanged("Root");
                }
            }
        }

        ResultTreeItemVM _selectedTreeItem;
        /// <summary>
        /// Setting a new item refreshes the Expand, Collapse and KB commands and refills
        /// SelectedSiblings from the item's GetSiblings.
        /// </summary>
        public ResultTreeItemVM SelectedTreeItem
        {
            get
            {
                return _selectedTreeItem;
            }
            set
            {
                if (_selectedTreeItem != value)
                {
                    _selectedTreeItem = value;
                    if (_selectedTreeItem == null)
                    {
                        _selectedSiblings.Clear();
                    }
                    ExpandCommand.OnCanExecuteChanged();
                    CollapseCommand.OnCanExecuteChanged();
                    KBCommand.OnCanExecuteChanged();

                    // The list is cleared and refilled in place, so a view bound to this same
                    // collection sees the change without a new property notification.
                    _selectedSiblings.Clear();
                    if (_selectedTreeItem != null)
                    {
                        foreach (var item in _selectedTreeItem.GetSiblings())
                        {
                            _selectedSiblings.Add(item);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Report items shown beside the selected tree item; FixItemCommand removes entries from
        /// it.
        /// </summary>
        ObservableCollection<XmlNode> _selectedSiblings = new ObservableCollection<XmlNode>();

        public ObservableCollection<XmlNode> SelectedSiblings
        {
            get
            {
                return _selectedSiblings;
            }
        }

        VMCommand _groupCommand;
        /// <summary>
        /// Opens the group dialog with copies of the key lists; on OK the chosen order becomes
        /// DefaultOrder and the tree is rebuilt.
        /// </summary>
        public VMCommand GroupCommand
        {
            get
            {
                if (_groupCommand == null)
                {
                    _groupCommand = new VMCommand(o =>
                    {


                        var groupVm = new GroupVM() { FullGroupList = FullOrder, GroupList = DefaultOrder };
                        var groupDialog = new GroupDialog(groupVm);
                        bool? isResultYes = groupDialog.ShowDialog();
                        bool isYes = true;
                        if (isResultYes == isYes)
                        {
                            // A copy is stored so later edits to the dialog's list do not change
                            // the grouping.
                            DefaultOrder = new List<string>(groupVm.GroupList);
                            SetUIRoot();
                        }
                    }, o =>
                    {
                        return Root != null && Root.Count() > 0;
                    }
                    );
                }
                return _groupCommand;
            }
        }
        VMCommand _expandCommand;
        /// <summary>
        /// Expands the selected tree item; enabled only while an item is selected.
        /// </summary>
        public VMCommand ExpandCommand
        {
            get
            {
                if (_expandCommand == null)
                {
                    _expandCommand = new VMCommand(o =>
                    {
                        SelectedTreeItem.IsExpanded = true;
                    }, o =>
                    {
                        return SelectedTreeItem != null;
                    }
                    );
                }
                return _expandCommand;
            }
        }
        VMCommand _collapseCommand;
        /// <summary>
        /// Collapses the selected tree item; enabled only while an item is selected.
        /// </summary>
        public VMCommand CollapseCommand
        {
            get
            {
                if (_collapseCommand == null)
                {
                    _collapseCommand = new VMCommand(o =>
                    {
                        SelectedTreeItem.IsExpanded = false;
                    }, o =>
                    {
                        return SelectedTreeItem != null;
                    }
                    );
                }
                return _collapseCommand;
            }
        }
        VMCommand _resetCommand;
        /// <summary>
        /// Rebuilds the tree from the current shown items and DefaultOrder, which undoes manual
        /// expand and collapse changes.
        /// </summary>
        public VMCommand ResetCommand
        {
            get
            {
                if (_resetCommand == null)
                {
                    _resetCommand = new VMCommand(o =>
                    {
                        SetUIRoot();
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _resetCommand;
            }
        }

        VMCommand _kbCommand;
        /// <summary>
        /// Only shows a message box; enabled while a tree item is selected.
        /// </summary>
        public VMCommand KBCommand
        {
            get
            {
                if (_kbCommand == null)
                {
                    _kbCommand = new VMCommand(o =>
                    {
                        MessageBox.Show("Should allow edit knowledge base for result tree item");
                    }, o =>
                    {
                        return SelectedTreeItem != null;
                    }
                    );
                }
                return _kbCommand;
            }
        }








        XmlNode _selectedResultItem;
        /// <summary>
        /// The single report item the user picked; changing it refreshes FixItemCommand.
        /// </summary>
        public XmlNode SelectedResultItem
        {
            get
            {
                return _selectedResultItem;
            }
            set
            {
                if (_selectedResultItem != value)
                {
                    _selectedResultItem = value;
                    FixItemCommand.OnCanExecuteChanged();
                }
            }
        }
        VMCommand _fixItemCommand;
        /// <summary>
        /// Opens FilterAddDialog for the picked item and, on OK, adds the dialog's result to the
        /// selected filter and drops the item from SelectedSiblings.
        /// </summary>
        public VMCommand FixItemCommand
        {
            get
            {
                if (_fixItemCommand == null)
                {
                    _fixItemCommand = new VMCommand(o =>
                    {
                        FilterAddDialog filterAddDialog = new FilterAddDialog(_selectedResultItem);
                        bool? dialogResult = filterAddDialog.ShowDialog();
                        bool isYes = true;
                        if (dialogResult.GetValueOrDefault() == isYes)
                        {
                            NAVM.Instance.FiltersVM.SelectedFilter.Add(filterAddDialog.Result);
                            // Only the sibling list changes here; the tree and item lists stay as
                            // they are until RefreshWithNewFilter runs.
                            _selectedSiblings.Remove(_selectedResultItem);
                        }
                    }, o =>
                    {
                        return SelectedResultItem != null;
                    }
                    );
                }
                return _fixItemCommand;
            }
        }
        VMCommand _detailCommand;
        /// <summary>
        /// Shows the detail dialog for the picked report item; enabled while one is picked.
        /// </summary>
        public VMCommand DetailCommand
        {
            get
            {
                if (_detailCommand == null)
                {
                    _detailCommand = new VMCommand(o =>
                    {
                        ReportItemDetailDialog reportItemDetailDialog = new ReportItemDetailDialog(SelectedResultItem);
                        reportItemDetailDialog.ShowDialog();
                    }, o =>
                    {
                        return SelectedResultItem != null;
                    }
                    );
                }
                return _detailCommand;
            }
        }




        /// <summary>
        /// Static, so every instance reads the same text, but only the instance that sets it raises
        /// the change notification.
        /// </summary>
        static string _joinedInfo;
        public string JoinedInfo
        {
            get
            {
                return _joinedInfo;
            }
            set
            {
                _joinedInfo = value;
                OnPropetyChanged("JoinedInfo");

            }
        }

        /// <summary>
        /// True when the selected session and scan, reduced to their key, are already in the joined
        /// dictionary; false when either is not selected.
        /// </summary>
        public bool IsJoined
        {
            get
            {
                XmlNode scanNode = NAVM.Instance.SessionsVM.SelectedScanNode;
                XmlNode sessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode;
                if (scanNode == null || sessionNode == null)
                {
                    return false;
                }

                string key = ReduceNodesForReportKey(new NodesForReport()
                {
                    ScanNode = scanNode,
                    SessionNode = sessionNode
                });

                return _nodesForReportDic.ContainsKey(key);
            }
        }


        VMCommand _joinReportCommand;
        /// <summary>
        /// Toggles the selected scan in the joined set: it is added with the current item lists, or
        /// removed if its key is already there, and then JoinedInfo is rebuilt.
        /// </summary>
        public VMCommand JoinReportCommand
        {
            get
            {
                if (_joinReportCommand == null)
                {
                    _joinReportCommand = new VMCommand(o =>
                    {
                        WaitAction(() =>
                        {

                            // The entry keeps references to the current lists and to the selected
                            // nodes, not copies.
                            NodesForReport nfr = new NodesForReport()
                            {
                                FilteredReportItemNodeList = _filteredReportItemNodeList,
                                ScreenoutReportItemNodeList = _screenOutReportItemNodeList,
                                ScanNode = NAVM.Instance.SessionsVM.SelectedScanNode,
                                SessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode
                            };
                            string key = ReduceNodesForReportKey(nfr);
                            if (!_nodesForReportDic.ContainsKey(key))
                            {
                                _nodesForReportDic.Add(key, nfr);
                            }
                            else
                            {
                                _nodesForReportDic.Remove(key);
                            }

                            UpdateJoinedInfo();
                            return;
                        });

                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _joinReportCommand;
            }
        }

        /// <summary>
        /// Lists each joined key as the session name and the scan start shown as a short date, one
        /// per line.
        /// </summary>
        private void UpdateJoinedInfo()
        {
            JoinedInfo = string.Join(Environment.NewLine, _nodesForReportDic.Keys.Select(p =>
            {
                // The key format comes from ReduceNodesForReportKey: the part before ";;;" is the
                // session name and the part after it is parsed as a date.
                string[] temp = p.Split(new string[] { ";;;" }, StringSplitOptions.RemoveEmptyEntries);
                string reportName = temp[0];
                string reportDate = DateTime.Parse(temp[1]).ToShortDateString();
                return reportName + " -> " + reportDate;

            }));
        }

      

        /// <summary>
        /// Static, so joined scans stay gathered across all instances until a merged export clears
        /// them.
        /// </summary>
        private static Dictionary<string, NodesForReport> _nodesForReportDic = new Dictionary<string, NodesForReport>();
        /// <summary>
        /// Builds a key from the session's basic/name and the scan's started text, joined by ";;;";
        /// two scans with the same session name and start text produce the same key and count as
        /// one entry.
        /// </summary>
        private static string ReduceNodesForReportKey(NodesForReport nodesForReport)
        {
            return XmlNodeHelper.GetText(nodesForReport.SessionNode, "basic/name")
                + ";;;"
                + XmlNodeHelper.GetText(nodesForReport.ScanNode, "started");


        }

        VMCommand _pdfReportCommand;
        /// <summary>
        /// Asks for a file name, builds a PDF from the current shown and screened-out items with
        /// the selected scan and session as single-entry lists, writes it and opens it with the
        /// program associated with the file.
        /// </summary>
        public VMCommand PDFReportCommand
        {
            get
            {
                if (_pdfReportCommand == null)
                {
                    _pdfReportCommand = new VMCommand(o =>
                    {
                        WaitAction(() => {
                            SaveFileDialog saveFileDialog = new SaveFileDialog
                            {
                                DefaultExt = ".pdf",
                                RestoreDirectory = true,
                                Filter = ".pdffiles(*.pdf)|*.pdf",
                            };

                            // Show save file dialog box
                            bool? result = saveFileDialog.ShowDialog();

                            // Process save file dialog box results
                            if (result == true)
                            {
                                XmlNode scanNode = NAVM.Instance.SessionsVM.SelectedScanNode;
                                XmlNode sessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode;
                                byte[] pdfBytes = SimplePdfReporter.GeneratePdfReport(_filteredReportItemNodeList, _screenOutReportItemNodeList, new List<XmlNode>() { scanNode }, new List<XmlNode>() { sessionNode });
                                File.WriteAllBytes(saveFileDialog.FileName, pdfBytes);

                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                            return;
                        });
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _pdfReportCommand;
            }
        }

        VMCommand _pdfMergeReportCommand;
        /// <summary>
        /// Like the single PDF export, but the four inputs merge every joined scan plus the current
        /// one if it is not joined; after writing, the joined set is emptied.
        /// </summary>
        public VMCommand PDFMergeReportCommand
        {
            get
            {
                if (_pdfMergeReportCommand == null)
                {
                    _pdfMergeReportCommand = new VMCommand(o =>
                    {
                        WaitAction(() => {

                            SaveFileDialog saveFileDialog = new SaveFileDialog
                            {
                                DefaultExt = ".pdf",
                                RestoreDirectory = true,
                                Filter = ".pdffiles(*.pdf)|*.pdf",
                            };

                            // Show save file dialog box
                            bool? result = saveFileDialog.ShowDialog();

                            // Process save file dialog box results
                            if (result == true)
                            {

                                byte[] pdfBytes = SimplePdfReporter.GeneratePdfReport(MergeFilteredReportItems_FromNodesForReportDic(), MergeScreenOutReportItems_FromNodesForReportDic(), MergeScans_FromNodesForReportDic(), MergeSessions_FromNodesForReprotDic());
                                File.WriteAllBytes(saveFileDialog.FileName, pdfBytes);
                                // Clearing happens only after the file is written, so a cancelled
                                // dialog keeps the joined set.
                                _nodesForReportDic.Clear();
                                UpdateJoinedInfo();

                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                        });
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _pdfMergeReportCommand;
            }
        }

        VMCommand _excelReportCommand;
        /// <summary>
        /// Asks for a file name, lets ExcelReporter2 write the workbook from the current items and
        /// the selected scan and session, then opens the file.
        /// </summary>
        public VMCommand ExcelReportCommand
        {
            get
            {
                if (_excelReportCommand == null)
                {
                    _excelReportCommand = new VMCommand(o =>
                    {
                        WaitAction(() => {
                            SaveFileDialog saveFileDialog = new SaveFileDialog
                            {
                                DefaultExt = ".xlsx",
                                RestoreDirectory = true,
                                Filter = ".xlsxfiles(*.xlsx)|*.xlsx",
                            };

                            // Show save file dialog box
                            bool? result = saveFileDialog.ShowDialog();

                            // Process save file dialog box results
                            if (result == true)
                            {
                                XmlNode scanNode = NAVM.Instance.SessionsVM.SelectedScanNode;
                                XmlNode sessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode;
                                ExcelReporter2.GenerateExcelReport(_filteredReportItemNodeList, _screenOutReportItemNodeList, scanNode, sessionNode, saveFileDialog.FileName);

                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                            return;

                        });
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _excelReportCommand;
            }
        }

        VMCommand _excelMergeReportCommand;
        /// <summary>
        /// Writes one workbook from the merged item lists, passing only the currently selected scan
        /// and session nodes, then empties the joined set.
        /// </summary>
        public VMCommand ExcelMergeReportCommand
        {
            get
            {
                if (_excelMergeReportCommand == null)
                {
                    _excelMergeReportCommand = new VMCommand(o =>
                    {
                        WaitAction(() => {
                            SaveFileDialog saveFileDialog = new SaveFileDialog
                            {
                                DefaultExt = ".xlsx",
                                RestoreDirectory = true,
                                Filter = ".xlsxfiles(*.xlsx)|*.xlsx",
                            };

                            // Show save file dialog box
                            bool? result = saveFileDialog.ShowDialog();

                            // Process save file dialog box results
                            if (result == true)
                            {
                                XmlNode scanNode = NAVM.Instance.SessionsVM.SelectedScanNode;
                                XmlNode sessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode;
                                ExcelReporter2.GenerateExcelReport(MergeFilteredReportItems_FromNodesForReportDic(), MergeScreenOutReportItems_FromNodesForReportDic(), scanNode, sessionNode, saveFileDialog.FileName);
                                _nodesForReportDic.Clear();
                                UpdateJoinedInfo();
                                System.Diagnostics.Process.Start(saveFileDialog.FileName);
                            }
                            return;

                        });
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _excelMergeReportCommand;
            }
        }

        /// <summary>
        /// Joins the shown items of every joined entry, in dictionary order, and appends the
        /// current scan's shown items when it has not been joined.
        /// </summary>
        List<XmlNode> MergeFilteredReportItems_FromNodesForReportDic()
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (var item in _nodesForReportDic.Values)
            {
                list.AddRange(item.FilteredReportItemNodeList);
            }
            var currentNode = new NodesForReport()
            {
                FilteredReportItemNodeList = _filteredReportItemNodeList,
                ScreenoutReportItemNodeList = _screenOutReportItemNodeList,
                SessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode,
                ScanNode = NAVM.Instance.SessionsVM.SelectedScanNode
            };
            // This check keeps the current scan from appearing twice: with A and B joined and
            // current C not joined the list is A, B, C, but if C is joined it comes only from the
            // dictionary.
            if (!_nodesForReportDic.ContainsKey(ReduceNodesForReportKey(currentNode)))
                list.AddRange(currentNode.FilteredReportItemNodeList);
            return list;
        }
        /// <summary>
        /// Same merge as the shown items, using each entry's screened-out list.
        /// </summary>
        List<XmlNode> MergeScreenOutReportItems_FromNodesForReportDic()
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (var item in _nodesForReportDic.Values)
            {
                list.AddRange(item.ScreenoutReportItemNodeList);
            }
            var currentNode = new NodesForReport()
            {
                FilteredReportItemNodeList = _filteredReportItemNodeList,
                ScreenoutReportItemNodeList = _screenOutReportItemNodeList,
                SessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode,
                ScanNode = NAVM.Instance.SessionsVM.SelectedScanNode
            };
            if (!_nodesForReportDic.ContainsKey(ReduceNodesForReportKey(currentNode)))
                list.AddRange(currentNode.ScreenoutReportItemNodeList);
            return list;
        }

        /// <summary>
        /// Gathers the session node of each joined entry, plus the current one when its key is not
        /// joined; a session joined through several scans appears once per scan.
        /// </summary>
        List<XmlNode> MergeSessions_FromNodesForReprotDic()
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (var item in _nodesForReportDic.Values)
            {
                list.Add(item.SessionNode);
            }
            var currentNode = new NodesForReport()
            {
                FilteredReportItemNodeList = _filteredReportItemNodeList,
                ScreenoutReportItemNodeList = _screenOutReportItemNodeList,
                SessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode,
                ScanNode = NAVM.Instance.SessionsVM.SelectedScanNode
            };
            if (!_nodesForReportDic.ContainsKey(ReduceNodesForReportKey(currentNode)))
                list.Add(currentNode.SessionNode);
            return list;
        }

        /// <summary>
        /// Gathers the scan node of each joined entry, plus the current scan when it is not joined,
        /// in the same order as the item merges.
        /// </summary>
        List<XmlNode> MergeScans_FromNodesForReportDic()
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (var item in _nodesForReportDic.Values)
            {
                list.Add(item.ScanNode);
            }
            var currentNode = new NodesForReport()
            {
                FilteredReportItemNodeList = _filteredReportItemNodeList,
                ScreenoutReportItemNodeList = _screenOutReportItemNodeList,
                SessionNode = NAVM.Instance.SessionsVM.SelectedSessionNode,
                ScanNode = NAVM.Instance.SessionsVM.SelectedScanNode
            };
            if (!_nodesForReportDic.ContainsKey(ReduceNodesForReportKey(currentNode)))
                list.Add(currentNode.ScanNode);
            return list;
        }


        VMCommand _loadNessusFileCommand;
        /// <summary>
        /// Loads a local .nessus file, uses its NessusClientData_v2 root element as the report list
        /// and runs extraction and filtering synchronously on the UI thread.
        /// </summary>
        public VMCommand LoadNessusFileCommand
        {
            get
            {
                if (_loadNessusFileCommand == null)
                {
                    _loadNessusFileCommand = new VMCommand(o =>
                    {

                        OpenFileDialog openFileDialog = new OpenFileDialog
                        {
                            DefaultExt = ".nessus",
                            RestoreDirectory = true,
                            Filter = ".nessusfiles(*.nessus)|*.nessus",
                        };
                        bool? result = openFileDialog.ShowDialog();
                        bool yes = true;
                        if (result == yes)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(openFileDialog.FileName);
                            // The root element is selected so the Report/ReportHost/ReportItem
                            // path used by extraction applies to the file exactly as it does to
                            // fetched reports.
                            var nodeList = doc.SelectNodes("NessusClientData_v2");
                            _nessusReportNodeList = nodeList;

                            // No progress is shown here because ReportProgressIfRunning finds no
                            // busy worker; the scan node and the server data are not consulted.
                            InitData();
                            RefreshWithNewFilter();
                        }
                    }, o =>
                    {
                        return true;
                    }
                    );
                }
                return _loadNessusFileCommand;
            }
        }

    }
}
