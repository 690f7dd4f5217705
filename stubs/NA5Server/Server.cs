// Plain stand-in for the NA5 scanner appliance: see Program.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace NA5Server
{
    /// <summary>
    /// Answers POST http://127.0.0.1:{port}/{method} with the inner XML the client parses. Arrays
    /// are repeated &lt;_xml_wrapper_for_array_&gt; elements; 400 carries an XML error, 401 a
    /// refused login. Logins use Basic authentication with the password's hash as the client
    /// writes it (SHA-256, lower-case hex bytes without zero padding). Scans do not run: a started
    /// scan turns "finished" after ScanSeconds with a report on its target addresses.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public const int DefaultPort = 6666;
        public const string AdminPassword = "Admin#123";
        public const string Wrapper = "_xml_wrapper_for_array_";
        public static double ScanSeconds = 2;

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly Dictionary<string, XElement> _users = new Dictionary<string, XElement>();
        private readonly List<XElement> _sessions = new List<XElement>();
        private readonly List<XElement> _scans = new List<XElement>();
        private readonly Dictionary<string, XElement> _reports = new Dictionary<string, XElement>();
        private readonly List<XElement> _parameters = new List<XElement>();
        private readonly List<KeyValuePair<int, string>> _changes = new List<KeyValuePair<int, string>>();
        private XElement _targetRule = new XElement("ip_ranges");
        private XElement _nics;
        private int _nextId = 100;
        private int _seq = 1;

        public Server(int port = DefaultPort)
        {
            Port = port;
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            Seed();
        }

        public int Port { get; private set; }

        /// <summary>The methods called so far with their bodies, oldest first.</summary>
        public List<KeyValuePair<string, string>> Calls = new List<KeyValuePair<string, string>>();

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        /// <summary>The hash the client sends for a password.</summary>
        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.ASCII.GetBytes(password)).Select(b => Convert.ToString(b, 16)));
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { if (!_listener.IsListening) return; continue; }
                new Thread(() => Serve(context)) { IsBackground = true }.Start();
            }
        }

        private void Serve(HttpListenerContext context)
        {
            int code = 200;
            string reply;
            try
            {
                string method = context.Request.Url.AbsolutePath.TrimStart('/');
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
                    body = reader.ReadToEnd();
                string[] credentials = Credentials(context.Request.Headers["Authorization"]);
                lock (_lock)
                {
                    if (credentials == null || !_users.ContainsKey(credentials[0]) || (string)_users[credentials[0]].Element("password_hash") != credentials[1])
                    {
                        code = 401;
                        reply = "<message>Wrong user name or password</message>";
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"NA5\"");
                    }
                    else
                    {
                        Calls.Add(new KeyValuePair<string, string>(method, body));
                        Tick();
                        reply = Answer(method, body);
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                code = 404;
                reply = "<message>" + ex.Message + "</message>";
            }
            catch (Exception ex)
            {
                code = 400;
                reply = "<message>" + System.Security.SecurityElement.Escape(ex.Message) + "</message>";
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply ?? string.Empty);
                context.Response.StatusCode = code;
                context.Response.ContentType = "application/xml";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { }
        }

        /// <summary>User name and password of a Basic Authorization header, or null.</summary>
        private static string[] Credentials(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ")) return null;
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            int colon = text.IndexOf(':');
            return colon < 0 ? null : new[] { text.Substring(0, colon), text.Substring(colon + 1) };
        }

        private string Answer(string method, string body)
        {
            switch (method)
            {
                case "version": return "<version>5.0.0</version>";
                case "db/user": return Inner(Find(_users, body));
                case "db/users": return Array(_users.Values);
                case "db/new_user": return SaveUser(Parse("user", body), true);
                case "db/update_user": return SaveUser(Parse("user", body), false);
                case "db/delete_user": Find(_users, body); _users.Remove(body); return "";
                case "db/sessions": return Array(_sessions);
                case "db/new_session":
                    {
                        var session = new XElement("session", new XElement("_id", NewId("s")), new XElement("name", "New Session"), new XElement("ip_ranges"));
                        _sessions.Add(session);
                        return Inner(session);
                    }
                case "db/update_session": return Replace(_sessions, Parse("session", body));
                case "db/delete_session": _sessions.Remove(Find(_sessions, body)); return "";
                case "db/scan_subtracts_of_session":
                    return Array(_scans.Where(p => (string)p.Element("session") == body).Select(p =>
                        new XElement("scan", p.Element("_id"), p.Element("state"), p.Element("session"), p.Element("started"), p.Element("finished"))));
                case "db/scan":
                    {
                        // A full scan carries its reports' content, which the compare picks.
                        var scan = new XElement(Find(_scans, body));
                        foreach (var report in scan.Elements("reports").Elements("report"))
                            report.Add(Find(_reports, (string)report.Element("_id")).Elements().Where(p => p.Name != "_id" && p.Name != "type"));
                        return Inner(scan);
                    }
                case "db/delete_scan": _scans.Remove(Find(_scans, body)); Changed(body); return "";
                case "db/poll_scans":
                    {
                        int last = int.Parse(body);
                        var ids = _changes.Where(p => p.Key > last).Select(p => p.Value).Distinct();
                        return string.Concat(ids.Select(p => new XElement("id", p).ToString())) + new XElement("last_seq", _seq - 1);
                    }
                case "scan/start": return StartScan(Find(_sessions, body));
                case "scan/stop": SetState(Find(_scans, body), "running", "stopping"); return "";
                case "scan/retry": SetState(Find(_scans, body), "error", "retrying"); return "";
                case "schedule/verify": VerifySchedule(Parse("schedule", body)); return "";
                case "db/report_subtracts_of_scan":
                    {
                        var scan = Find(_scans, body);
                        return Array(scan.Elements("reports").Elements("report").Select(p => new XElement("report", p.Element("_id"), p.Element("type"))));
                    }
                case "db/report": return Inner(Find(_reports, body));
                case "db/parameter_subtracts": return Array(_parameters.Select(p => new XElement("parameter", p.Element("_id"), p.Element("name"))));
                case "db/parameter": return Inner(Find(_parameters, body));
                case "db/new_parameter":
                    {
                        var parameter = SampleParameter(NewId("p"), "New Parameter");
                        _parameters.Add(parameter);
                        return Inner(parameter);
                    }
                case "db/update_parameter": return Replace(_parameters, Parse("parameter", body));
                case "db/delete_parameter": _parameters.Remove(Find(_parameters, body)); return "";
                case "nessus/families":
                    return string.Concat(Families.Select(f => new XElement("family", new XElement("name", f[0]), new XElement("id", f[1]), new XElement("status", "enabled")).ToString()));
                case "nessus/family_plugin_infos":
                    return string.Concat(Plugins.Where(p => p[2] == body).Select(p => new XElement("plugin", new XElement("id", p[0]), new XElement("pluginid", p[0]),
                        new XElement("pluginname", p[1]), new XElement("pluginfamily", Families.First(f => f[1] == p[2])[0]), new XElement("status", "enabled")).ToString()));
                case "nessus/plugin":
                    {
                        var plugin = Plugins.FirstOrDefault(p => p[0] == body);
                        if (plugin == null) throw new KeyNotFoundException("No plugin " + body);
                        return string.Concat(new XElement("pluginname", plugin[1]), new XElement("pluginid", plugin[0]), new XElement("pluginfamily", Families.First(f => f[1] == plugin[2])[0]),
                            new XElement("pluginattributes", new XElement("plugin_version", "1.0"), new XElement("risk_factor", plugin[3]), new XElement("synopsis", plugin[1] + "."),
                                new XElement("solution", "n/a"), new XElement("description", plugin[1] + ".")));
                    }
                case "db/target_rule": return _targetRule.ToString();
                case "db/update_target_rule": _targetRule = Parse("target_rule", body).Element("ip_ranges") ?? new XElement("ip_ranges"); return "";
                case "nic/read": return Inner(_nics);
                case "nic/set": _nics = Parse("server", body); return "";
            }
            throw new InvalidOperationException("Unknown method " + method);
        }

        private string SaveUser(XElement user, bool isNew)
        {
            string id = (string)user.Element("_id");
            if (string.IsNullOrWhiteSpace(id)) throw new InvalidOperationException("The user has no name");
            if (isNew && _users.ContainsKey(id)) throw new InvalidOperationException("User " + id + " exists");
            if (!isNew && (string)Find(_users, id).Element("_rev") != (string)user.Element("_rev")) throw new InvalidOperationException("User " + id + " was changed by someone else");
            string password = (string)user.Element("password_hash");
            if (!isNew && password != (string)_users[id].Element("password_hash"))
            {
                user.SetElementValue("password_last_modified", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                user.SetElementValue("must_change_password_at_next_logon", "no");
            }
            user.SetElementValue("_rev", isNew ? 1 : (int)user.Element("_rev") + 1);
            _users[id] = user;
            return "";
        }

        private string StartScan(XElement session)
        {
            if (!session.Elements("ip_ranges").Elements("ip_range").Any(p => (string)p.Element("use") != "exclude"))
                throw new InvalidOperationException("The session has no target");
            string id = NewId("sc");
            var scan = new XElement("scan", new XElement("_id", id), new XElement("session", (string)session.Element("_id")), new XElement("state", "running"),
                new XElement("started", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new XElement("finished"),
                new XElement("hosts", session.Elements("ip_ranges").Elements("ip_range").Where(p => (string)p.Element("use") != "exclude").SelectMany(Addresses)
                    .Except(session.Elements("ip_ranges").Elements("ip_range").Where(p => (string)p.Element("use") == "exclude").SelectMany(Addresses))
                    .Select(p => new XElement("host", new XElement("ip", p), new XElement("state", "up")))),
                new XElement("errors"));
            _scans.Add(scan);
            Changed(id);
            return id;
        }

        private void SetState(XElement scan, string from, string to)
        {
            if ((string)scan.Element("state") != from) throw new InvalidOperationException("The scan is not " + from);
            scan.SetElementValue("state", to);
            scan.SetElementValue("started", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Changed((string)scan.Element("_id"));
        }

        /// <summary>Moves scans on: running, stopping and retrying scans end after ScanSeconds.</summary>
        private void Tick()
        {
            foreach (var scan in _scans.Where(p => new[] { "running", "stopping", "retrying" }.Contains((string)p.Element("state"))))
            {
                if ((DateTime.Now - DateTime.Parse((string)scan.Element("started"))).TotalSeconds < ScanSeconds) continue;
                scan.SetElementValue("state", "finished");
                scan.SetElementValue("finished", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                if (scan.Element("reports") == null)
                {
                    string reportId = NewId("r");
                    _reports[reportId] = Report(reportId, (string)Find(_sessions, (string)scan.Element("session")).Element("name"), scan.Elements("hosts").Elements("host").Select(p => (string)p.Element("ip")));
                    scan.Add(new XElement("reports", new XElement("report", new XElement("_id", reportId), new XElement("type", "nessus"))));
                }
                Changed((string)scan.Element("_id"));
            }
        }

        private static void VerifySchedule(XElement schedule)
        {
            string type = (string)schedule.Element("type");
            if (!new[] { "once", "day", "weekly", "monthly" }.Contains(type)) throw new InvalidOperationException("Unknown schedule type " + type);
            DateTime start;
            if (!DateTime.TryParseExact((string)schedule.Element("start"), "yyyy-MM-dd HH:mm", null, System.Globalization.DateTimeStyles.None, out start))
                throw new InvalidOperationException("The schedule has no valid start");
            int every;
            if (type != "once" && (!int.TryParse((string)schedule.Element("every"), out every) || every < 1))
                throw new InvalidOperationException("The schedule repeats every " + (string)schedule.Element("every"));
            if (type == "weekly" && !schedule.Elements("week_days").Elements("week_day").Any())
                throw new InvalidOperationException("A weekly schedule needs a week day");
        }

        private void Changed(string scanId)
        {
            _changes.Add(new KeyValuePair<int, string>(_seq++, scanId));
        }

        private string NewId(string prefix)
        {
            return prefix + (_nextId++);
        }

        private static XElement Parse(string name, string innerXml)
        {
            return XElement.Parse("<" + name + ">" + innerXml + "</" + name + ">");
        }

        private static string Inner(XElement element)
        {
            return string.Concat(element.Nodes().Select(p => p.ToString()));
        }

        private static string Array(IEnumerable<XElement> items)
        {
            return string.Concat(items.Select(p => new XElement(Wrapper, p.Nodes()).ToString()));
        }

        private static XElement Find(IEnumerable<XElement> items, string id)
        {
            var item = items.FirstOrDefault(p => (string)p.Element("_id") == id);
            if (item == null) throw new KeyNotFoundException("No record " + id);
            return item;
        }

        private static XElement Find(Dictionary<string, XElement> items, string id)
        {
            XElement item;
            if (id == null || !items.TryGetValue(id, out item)) throw new KeyNotFoundException("No record " + id);
            return item;
        }

        private static string Replace(List<XElement> items, XElement item)
        {
            var old = Find(items, (string)item.Element("_id"));
            items[items.IndexOf(old)] = new XElement(old.Name, item.Nodes());
            return "";
        }

        // name, id
        private static readonly string[][] Families = { new[] { "General", "1" }, new[] { "Service detection", "2" }, new[] { "Web Servers", "3" } };
        // plugin id, name, family id, risk
        private static readonly string[][] Plugins =
        {
            new[] { "10180", "Ping the remote host", "1", "None" },
            new[] { "10267", "SSH Server Type and Version Information", "2", "None" },
            new[] { "11219", "Open port scanner", "2", "None" },
            new[] { "57608", "Web Server Uses Outdated Version", "3", "Critical" },
            new[] { "42873", "Weak SSL Cipher Suites Supported", "3", "High" },
            new[] { "26928", "Weak Hashing Algorithm", "3", "Medium" }
        };

        private void Seed()
        {
            _users["admin"] = new XElement("user", new XElement("_id", "admin"), new XElement("role", "admin"), new XElement("password_hash", Hash(AdminPassword)),
                new XElement("password_last_modified", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new XElement("password_history"),
                new XElement("must_change_password_at_next_logon", "no"), new XElement("password_never_expires", "yes"), new XElement("_rev", "1"));
            _users["auditor"] = new XElement("user", new XElement("_id", "auditor"), new XElement("role", "user"), new XElement("password_hash", Hash("Audit#123")),
                new XElement("password_last_modified", "2016-01-04 09:00:00"), new XElement("password_history"),
                new XElement("must_change_password_at_next_logon", "no"), new XElement("password_never_expires", "no"), new XElement("_rev", "1"));

            _parameters.Add(SampleParameter("p1", "Default Scan"));
            _sessions.Add(new XElement("session", new XElement("_id", "s1"), new XElement("name", "Lab network"), new XElement("parameter_id", "p1"), new XElement("parameter_name", "Default Scan"),
                new XElement("ip_ranges",
                    new XElement("ip_range", new XElement("value", "10.0.0.1-10.0.0.3"), new XElement("use", "include"), new XElement("from", "10.0.0.1"), new XElement("to", "10.0.0.3")),
                    new XElement("ip_range", new XElement("value", "10.0.0.2"), new XElement("use", "exclude"), new XElement("from", "10.0.0.2"), new XElement("to", "10.0.0.2")))));
            _reports["r1"] = Report("r1", "Lab network", new[] { "10.0.0.1", "10.0.0.3" });
            _scans.Add(new XElement("scan", new XElement("_id", "sc1"), new XElement("session", "s1"), new XElement("state", "finished"),
                new XElement("started", "2016-05-02 10:00:00"), new XElement("finished", "2016-05-02 10:20:00"),
                new XElement("hosts", new XElement("host", new XElement("ip", "10.0.0.1"), new XElement("state", "up")), new XElement("host", new XElement("ip", "10.0.0.3"), new XElement("state", "up"))),
                new XElement("errors"), new XElement("reports", new XElement("report", new XElement("_id", "r1"), new XElement("type", "nessus")))));
            Changed("sc1");
            _scans.Add(new XElement("scan", new XElement("_id", "sc2"), new XElement("session", "s1"), new XElement("state", "error"),
                new XElement("started", "2016-05-03 10:00:00"), new XElement("finished", "2016-05-03 10:01:00"), new XElement("hosts"), new XElement("errors", new XElement("error", "Scanner not reachable"))));
            _targetRule = new XElement("ip_ranges", new XElement("ip_range", new XElement("value", "10.0.0.0/24"), new XElement("use", "include")));
            _nics = new XElement("server", new XElement("nics",
                    new XElement("nic", new XElement("device", "eth0"), new XElement("ip", "10.0.0.250"), new XElement("mask", "255.255.255.0"), new XElement("gateway", "10.0.0.254")),
                    new XElement("nic", new XElement("device", "eth1"), new XElement("ip", "192.168.1.250"), new XElement("mask", "255.255.255.0"), new XElement("gateway"))),
                new XElement("dns", "10.0.0.254"));
        }

        private static XElement Policy()
        {
            return new XElement("Policy",
                new XElement("Preferences",
                    new XElement("ServerPreferences",
                        new XElement("preference", new XElement("name", "plugin_set"), new XElement("value", string.Join(";", Plugins.Select(p => p[0])))),
                        new XElement("preference", new XElement("name", "max_hosts"), new XElement("value", "5"))),
                    new XElement("PluginsPreferences")),
                new XElement("FamilySelection", Families.Select(f => new XElement("FamilyItem", new XElement("FamilyName", f[0]), new XElement("Status", "enabled")))),
                new XElement("IndividualPluginSelection"));
        }

        private static XElement SampleParameter(string id, string name)
        {
            return new XElement("parameter", new XElement("_id", id), new XElement("_rev", "1"), new XElement("name", name), new XElement("description"),
                new XElement("policies", new XElement("policy", new XElement("type", "nessus"), new XElement("data", new XElement("NessusClientData_v2", Policy())))));
        }

        /// <summary>The addresses of a target range: from to to where the client gave them, else its value (a name).</summary>
        private static IEnumerable<string> Addresses(XElement range)
        {
            IPAddress from, to;
            if (!IPAddress.TryParse((string)range.Element("from") ?? "", out from) || !IPAddress.TryParse((string)range.Element("to") ?? "", out to))
                return new[] { (string)range.Element("value") };
            Func<IPAddress, uint> number = p => p.GetAddressBytes().Aggregate(0u, (n, b) => n << 8 | b);
            uint first = number(from), last = number(to);
            return Enumerable.Range(0, (int)(last - first + 1)).Select(i => first + (uint)i)
                .Select(n => string.Join(".", new[] { n >> 24, n >> 16 & 255, n >> 8 & 255, n & 255 }));
        }

        /// <summary>A report with one host per scanned address; the hosts take the two sets of findings in turn.</summary>
        private static XElement Report(string id, string name, IEnumerable<string> addresses)
        {
            Func<string, string, string, string, string, XElement> item = (port, protocol, pluginId, severity, output) =>
            {
                var plugin = Plugins.First(p => p[0] == pluginId);
                return new XElement("ReportItem", new XAttribute("port", port), new XAttribute("svc_name", "general"), new XAttribute("protocol", protocol),
                    new XAttribute("severity", severity), new XAttribute("pluginID", pluginId), new XAttribute("pluginName", plugin[1]),
                    new XAttribute("pluginFamily", Families.First(f => f[1] == plugin[2])[0]),
                    new XElement("description", plugin[1] + "."), new XElement("plugin_name", plugin[1]), new XElement("plugin_version", "1.0"),
                    new XElement("risk_factor", plugin[3]), new XElement("synopsis", plugin[1] + "."), new XElement("solution", "n/a"), new XElement("plugin_output", output));
            };
            Func<string, XElement[], XElement> host = (ip, items) => new XElement("ReportHost", new XAttribute("name", ip),
                new XElement("HostProperties", new XElement("tag", new XAttribute("name", "host-ip"), ip)), items);
            return new XElement("report", new XElement("_id", id), new XElement("type", "nessus"), Policy(), new XElement("Report", new XAttribute("name", name),
                addresses.Select((ip, i) => host(ip, i % 2 == 0
                    ? new[] { item("0", "tcp", "10180", "0", "The host is up."), item("22", "tcp", "10267", "0", "SSH-2.0-OpenSSH_7.2"), item("443", "tcp", "42873", "3", "RC4") }
                    : new[] { item("80", "tcp", "57608", "4", "Server: Apache/2.2.3"), item("80", "tcp", "26928", "2", "MD5") }))));
        }
    }
}
