/*
 * Keeps an in-memory XML tree of scan sessions, shaped as sessions/session with a basic child and
 * a lazily loaded scans child, and acts on it through bindable commands. Init loads the session
 * list and starts a background thread. Every 25 seconds that thread asks the server which scans
 * changed since the last sequence number, then refreshes, removes or adds the matching scan nodes;
 * tree edits are marshalled to the UI thread. Selecting a session loads its scans and a TargetVM
 * for its IP ranges. Selecting a scan loads its full details. The commands post each change to the
 * server and mirror it in the local tree.
 */
using System;
using System.Threading;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    internal class SessionsVM : VMBase
    {
        /// <summary>
        /// Sequence marker sent with each poll. "0" marks the first poll, whose reply is used only
        /// to pick up the current sequence.
        /// </summary>
        string _lastSeq = "0";
        /// <summary>
        /// Background polling thread. It loops forever until StopRefresher or Dispose aborts it.
        /// </summary>
        Thread _refresher;

        
        
        public void Init()
        {
            // Polling starts before SessionsNode is assigned. This works because the first poll,
            // sent with sequence "0", never reads the tree.
            StartRefresher();

            var tempdoc = new XmlDocument();
            this.SessionsNode = tempdoc.AddChildNode("sessions");

            // A blank reply leaves SessionsNode as an empty sessions element, so bindings still
            // have a node to show.
            string sessionBastArray = this.Post("db/sessions");
            if (string.IsNullOrWhiteSpace(sessionBastArray))
                return;

            var tempSessionsNode = new XmlDocument().AddChildNode("root");
            tempSessionsNode.InnerXml = sessionBastArray;
            // The reply is a list of elements named by XML_WRAPPER_FOR_ARRAY. Each one becomes a
            // new session whose basic child takes that element's inner XML.
            foreach(XmlNode basicNode in tempSessionsNode.SelectNodes(XML_WRAPPER_FOR_ARRAY))
            {
                var newSessionNode = SessionsNode.AddChildNode("session");
                newSessionNode.AddChildNode("basic").InnerXml = basicNode.InnerXml;
            }
        }

        public void StartRefresher()
        {
            _refresher = new Thread(refresh);
            _refresher.Start();
        }

        public void StopRefresher()
        {
            if (this._refresher != null && this._refresher.IsAlive)
                this._refresher.Abort();
        }
        
        /// <summary>
        /// Poll loop. The server returns the ids of changed scans plus a last_seq. Network calls
        /// run on this thread, and only the tree mutations are queued to the UI thread.
        /// </summary>
        private void refresh()
        {
            while (true)
            {
                var poll_result = new XmlDocument().AddChildNode("refresh");
                poll_result.InnerXml = this.SilentPost("db/poll_scans", _lastSeq);

                // On the first pass the returned ids are ignored. Only last_seq is taken from that
                // reply.
                if (_lastSeq != "0")
                { 
                    var hostIdNodes = poll_result.SelectNodes("id");
                    foreach(XmlNode idNode in hostIdNodes)
                    {
                        var scanId = idNode.InnerText;

                        // Scan ids are matched against scans already loaded under any session.
                        // Scans of sessions that were never selected are not in the tree.
                        var scanNode = SessionsNode.SelectSingleNode(string.Format("session/scans/scan[_id='{0}']", scanId));
                        if (scanNode != null)
                        {
                            var scanXml = this.SilentPost("db/scan", scanNode.GetText("_id"));
                            this.RunOnUIThread(() =>
                                {
                                    // A null db/scan reply for a known scan removes the node
                                    // locally. Otherwise the node's contents are replaced with the
                                    // fresh scan XML.
                                    if (scanXml == null)
                                    {
                                        scanNode.Delete();
                                    }
                                    else
                                    {
                                        scanNode.InnerXml = scanXml;
                                    }
                                });
                        }
                        else
                        {
                            // The scan is new to this client. It is fetched and attached under its
                            // session once that session's scans have been loaded.
                            var scanXml = this.SilentPost("db/scan", scanId);
                            if (scanXml == null)
                                continue;

                            var newScanNode = new XmlDocument().AddChildNode("scan");
                            newScanNode.InnerXml = scanXml;
                            var sessionId = newScanNode.GetText("session");
                            // The new scan names its session through its session child, which is
                            // matched against each session's basic/_id.
                            var sessionBasicNode = SessionsNode.SelectSingleNode(string.Format("session/basic[_id='{0}']", sessionId));
                            if (sessionBasicNode == null)
                                continue;
                            var sessionNode = sessionBasicNode.ParentNode;
                            this.RunOnUIThread(() =>
                                {
                                    // Sessions whose scans have not been loaded yet are skipped.
                                    // Their scans are fetched in full when the session is first
                                    // selected.
                                    var scansNode = sessionNode.SelectSingleNode("scans");
                                    if (scansNode == null)
                                        return;
                                    scanNode = scansNode.AddChildNode("scan");
                                    scanNode.InnerXml = scanXml;
                                });
                        }
                    }
                }

                // If the reply has no last_seq, the old marker is kept and the next poll asks
                // again from the same point.
                var lastSeq = poll_result.GetText("last_seq");
                if (lastSeq != null)
                    _lastSeq = lastSeq;

                Thread.Sleep(new TimeSpan(0, 0, 25));
            }
        }

        /// <summary>
        /// A session can run only when it has a non-blank parameter_id and at least one ip_range.
        /// The first missing item is reported to the user, and the method returns false.
        /// </summary>
        private bool IsSessionReadyToRun(XmlNode sessionNode)
        {
            if (string.IsNullOrWhiteSpace(sessionNode.GetText("basic/parameter_id")))
            {
                this.ShowMessage("No parameter setting for this session");    
                return false;
            }

            if (sessionNode.SelectNodes("basic/ip_ranges/ip_range").Count == 0)
            {
                this.ShowMessage("No Target Hosts configured for this session");
                return false;
            }

            return true;
        }

        public XmlNode SessionsNode { get; private set; }

        /// <summary>
        /// Changing the selection clears the scan selection and refreshes the session commands'
        /// enabled state. On first selection it also fetches the session's scan summaries and
        /// builds a TargetVM bound to the session's ip_ranges node.
        /// </summary>
        public XmlNode SelectedSessionNode
        {
            get { return _selectedSessionNode; }
            set
            {
                if (_selectedSessionNode != value)
                {
                    _selectedSessionNode = value;
                    this.SelectedScanNode = null;
                    if (_selectedSessionNode == null)
                    {
                        this.DeleteSessionCommand.OnCanExecuteChanged();
                        this.StartScanCommand.OnCanExecuteChanged();
                        this.ScheduleSessionCommand.OnCanExecuteChanged();
                        this.RenameSessionCommand.OnCanExecuteChanged();
                        this.OnPropetyChanged("SelectedSessionNode");
                        return;
                    }

                    // A session with no basic child ends processing here, without the command
                    // refresh or change notification below.
                    var basicNode = _selectedSessionNode.SelectSingleNode("basic");
                    if (basicNode == null)
                        return;

                    // Scans load once per session. Later selections reuse the scans node, and the
                    // poller keeps it current.
                    var scansNode = _selectedSessionNode.SelectSingleNode("scans");
                    if (scansNode == null)
                    {
                        scansNode = _selectedSessionNode.AddChildNode("scans");
                        // The textual Replace turns each wrapper element into a scan element, so
                        // the list fits the scans/scan paths used elsewhere.
                        var scanBasicArray = this.Post("db/scan_subtracts_of_session", basicNode.GetText("_id"))?.Replace(XML_WRAPPER_FOR_ARRAY, "scan");
                        scansNode.InnerXml = scanBasicArray;
                    }

                    // An empty ip_ranges element is created when missing, so TargetVM always gets
                    // a node to edit in place.
                    var targetsNode = basicNode.SelectSingleNode("ip_ranges");
                    if (targetsNode == null)
                        targetsNode = basicNode.AddChildNode("ip_ranges");

                    // A new TargetVM is created on every selection. Leaving its tab pushes the
                    // session's basic XML to the server.
                    NAVM.Instance.TargetVM = new TargetVM(targetsNode, false);
                    NAVM.Instance.TargetVM.OnLeaveTargetTab += () => UpdateSelectedSession();

                    this.DeleteSessionCommand.OnCanExecuteChanged();
                    this.StartScanCommand.OnCanExecuteChanged();
                    this.ScheduleSessionCommand.OnCanExecuteChanged();
                    this.RenameSessionCommand.OnCanExecuteChanged();

                    this.OnPropetyChanged("SelectedSessionNode");
                }
            }
        }

        private XmlNode _selectedSessionNode;

        /// <summary>
        /// Sends the whole basic element of the selected session to the server. It does nothing
        /// when no session is selected.
        /// </summary>
        private void UpdateSelectedSession()
        {
            if (_selectedSessionNode == null) return;

            Post("db/update_session", _selectedSessionNode.SelectSingleNode("basic").InnerXml);
        }

        /// <summary>
        /// Setting a scan refreshes the scan commands' enabled state. A scan without a hosts child
        /// is treated as a summary and is replaced with the full db/scan reply.
        /// </summary>
        public XmlNode SelectedScanNode
        {
            get { return _selectedScanNode; }
            set
            {
                if (_selectedScanNode != value)
                {
                    _selectedScanNode = value;
                    // The change is announced before the full scan is loaded. Bindings therefore
                    // read the summary first.
                    this.OnPropetyChanged("SelectedScanNode");
                    if (_selectedScanNode == null)
                    {
                        this.StopScanCommand.OnCanExecuteChanged();
                        this.DeleteScanCommand.OnCanExecuteChanged();
                        this.RetryScanCommand.OnCanExecuteChanged();
                        return;
                    }

                    if (_selectedScanNode.SelectSingleNode("hosts") == null)
                    {
                        var scanXml = this.Post("db/scan", _selectedScanNode.GetText("_id"));
                        if (scanXml != null)
                            _selectedScanNode.InnerXml = scanXml;
                    }

                    this.StopScanCommand.OnCanExecuteChanged();
                    this.DeleteScanCommand.OnCanExecuteChanged();
                    this.RetryScanCommand.OnCanExecuteChanged();
                }
            }
        }

        private XmlNode _selectedScanNode;

        private VMCommand _newSessionCommand;
        public VMCommand NewSessionCommand
        {
            get
            {
                if (_newSessionCommand == null)
                    _newSessionCommand = new VMCommand(o =>
                        {
                            // The server supplies the new session's basic XML. Selecting the
                            // session then creates its scans and ip_ranges nodes.
                            var sessionNode = SessionsNode.AddChildNode("session");
                            sessionNode.AddChildNode("basic").InnerXml = this.Post("db/new_session");
                            this.SelectedSessionNode = sessionNode;
                        },
                        o => true);

                return _newSessionCommand;
            }
        }

        private const string SessionNamePrefix = "unnamed session";

        private VMCommand _deleteSessionCommand;
        public VMCommand DeleteSessionCommand
        {
            get
            {
                if (_deleteSessionCommand == null)
                    _deleteSessionCommand = new VMCommand(o =>
                        {
                            if (this._selectedSessionNode == null)
                                return;

                            // The server is told first, and then the node is removed from the
                            // local tree.
                            Post("db/delete_session", _selectedSessionNode.GetText("basic/_id"));

                            this._selectedSessionNode.Delete();
                        },
                        o => _selectedSessionNode != null);

                return _deleteSessionCommand;
            }
        }

        private VMCommand _renameSessionCommand;
        public VMCommand RenameSessionCommand
        {
            get
            {
                if (_renameSessionCommand == null)
                    _renameSessionCommand = new VMCommand(o =>
                        {
                            var vm = new ChangeTextVM();
                            vm.Name = this._selectedSessionNode.GetText("basic/name");
                            var dialog = new ChangeTextDialog(vm);
                            // The name is written and saved only when the dialog returns true.
                            // Cancelling or closing leaves it unchanged.
                            if (dialog.ShowDialog() == true)
                            {
                                this._selectedSessionNode.SetText("basic/name", vm.Name);
                                this.UpdateSelectedSession();
                            }
                        },
                        o => _selectedSessionNode != null);

                return _renameSessionCommand;
            }
        }

        private VMCommand _startScanCommand;
        public VMCommand StartScanCommand
        {
            get
            {
                if (_startScanCommand == null)
                    _startScanCommand = new VMCommand(o =>
                    {
                        if (_selectedSessionNode == null)
                            return;

                        // The session is saved before validation and start, so the server runs the
                        // scan with the settings shown.
                        this.UpdateSelectedSession();

                        if (!IsSessionReadyToRun(_selectedSessionNode))
                            return;                        

                        var sid = _selectedSessionNode.GetText("basic/_id");
                        // scan/start returns the new scan's id, which is then used to fetch the
                        // full scan record. A null reply at either step aborts without touching
                        // the tree.
                        var sidd = Post("scan/start", sid);
                        if (sidd == null)
                            return;

                        var scanXml = Post("db/scan", sidd);
                        if (scanXml == null)
                            return;

                        // The scans node exists at this point, because selecting the session
                        // created it.
                        var scanNode = _selectedSessionNode.SelectSingleNode("scans").AddChildNode("scan");
                        scanNode.InnerXml = scanXml;
                        this.SelectedScanNode = scanNode;
                    },
                    o => _selectedSessionNode != null);

                return _startScanCommand;
            }
        }

        private VMCommand _stopScanCommand;
        public VMCommand StopScanCommand
        {
            get
            {
                if (_stopScanCommand == null)
                    _stopScanCommand = new VMCommand(o =>
                        {
                            if (_selectedScanNode == null)
                                return;

                            var state = _selectedScanNode.GetText("state");
                            // Finished or errored scans are left alone. Any other state gets a
                            // stop request.
                            if (state == "finished" || state == "error")
                                return;

                            var scanId = _selectedScanNode.GetText("_id");
                            this.Post("scan/stop", scanId);

                            // The local state is set right away. A later poll that lists this scan
                            // overwrites it with the server's state.
                            _selectedScanNode.SetText("state", "stopping");
                        },
                        o => _selectedScanNode != null);

                return _stopScanCommand;
            }
        }

        private VMCommand _retryScanCommand;
        public VMCommand RetryScanCommand
        {
            get
            {
                if (_retryScanCommand == null)
                    _retryScanCommand = new VMCommand(o =>
                    {
                        if (_selectedScanNode == null)
                            return;

                        var state = _selectedScanNode.GetText("state");
                        // Only a scan in the error state can be retried.
                        if (state != "error")
                            return;

                        var scanId = _selectedScanNode.GetText("_id");
                        this.Post("scan/retry", scanId);

                        _selectedScanNode.SetText("state", "retrying");
                    },
                        o => _selectedScanNode != null);

                return _retryScanCommand;
            }
        }

        private VMCommand _deleteScanCommand;
        public VMCommand DeleteScanCommand
        {
            get
            {
                if (_deleteScanCommand == null)
                    _deleteScanCommand = new VMCommand(o =>
                    {
                        if (_selectedScanNode == null)
                            return;

                        var state = _selectedScanNode.GetText("state");
                        // A running scan cannot be deleted. Any other state is deleted on the
                        // server and then removed locally.
                        if (state == "running")
                            return;

                        var scanId = _selectedScanNode.GetText("_id");
                        this.Post("db/delete_scan", scanId);

                        _selectedScanNode.Delete();
                    },
                        o => _selectedScanNode != null);

                return _deleteScanCommand;
            }
        }

        private VMCommand _scheduleSessionCommand;
        public VMCommand ScheduleSessionCommand
        {
            get
            {
                if (_scheduleSessionCommand == null)
                    _scheduleSessionCommand = new VMCommand(o =>
                    {
                        if (_selectedSessionNode == null)
                            return;

                        // The session is saved and validated before the schedule dialog opens.
                        this.UpdateSelectedSession();

                        if (!IsSessionReadyToRun(_selectedSessionNode))
                            return;

                        var basicNode = _selectedSessionNode.SelectSingleNode("basic");
                        var scheduleNode = basicNode.SelectSingleNode("schedule");
                        ScheduleVM vm = null;
                        if (scheduleNode == null)                        
                            vm = new ScheduleVM();
                        else
                            vm = new ScheduleVM(scheduleNode.InnerXml);

                        var dialog = new ScheduleDialog(vm);
                        if (dialog.ShowDialog() == true)
                        {
                            if (scheduleNode == null)
                                scheduleNode = basicNode.AddChildNode("schedule");

                            // The schedule element is created only on confirm. Its contents come
                            // from GetData, which drops error and last_run.
                            scheduleNode.InnerXml = vm.GetData();
                            this.UpdateSelectedSession();
                        }
                    },
                    o => _selectedSessionNode != null);

                return _scheduleSessionCommand;
            }
        }

        

        /// <summary>
        /// Copies a parameter's _id and name into the selected session's basic element and saves
        /// the session. It does nothing when no session is selected.
        /// </summary>
        internal void UseParameter(XmlNode parameterNode)
        {
            if (this.SelectedSessionNode == null)
                return;

            var parameter_id = parameterNode.GetText("_id");
            var parameter_name = parameterNode.GetText("name");

            SelectedSessionNode.SetText("basic/parameter_id", parameter_id);
            SelectedSessionNode.SetText("basic/parameter_name", parameter_name);

            UpdateSelectedSession();
        }

        /// <summary>
        /// Stops the refresher the same way StopRefresher does.
        /// </summary>
        public void Dispose()
        {
            if (this._refresher != null && this._refresher.IsAlive)
                this._refresher.Abort();
        }

        private bool _isOnlyShowActiveHost = false;
        public bool IsOnlyShowActiveHost
        {
            get { return _isOnlyShowActiveHost; }
            set
            {
                if (_isOnlyShowActiveHost != value)
                {
                    _isOnlyShowActiveHost = value;
                    // The SelectedScanNode notification makes scan bindings re-read, so they can
                    // apply the new filter.
                    this.OnPropetyChanged("SelectedScanNode");
                }
            }
        }
    }
}
