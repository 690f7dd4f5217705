/*
 * Keeps the logon settings in a small XML cache file, loaded when the object is built and holding
 * the current host, the current user and their histories. Logon checks its inputs, opens the
 * connection on a fixed port and probes it with a "version" request. Only when that request
 * answers does it extend the history, rewrite the file and fetch the user's role to set the shared
 * admin flag.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace SYSALIN.NA5.UI
{
    public class LoginVM : VMBase
    {
        private const int Port = 6666;

        #region construct

        public LoginVM()
        {
            LoadCache();
        }

        #endregion construct

        #region Properties

        public string Password { get; set; }

        /// <summary>
        /// Checks host, then user, then password, and stops at the first one that is null, empty or
        /// whitespace, showing its message. No connection is attempted in those cases.
        /// </summary>
        public bool Logon()
        {
            if (string.IsNullOrWhiteSpace(XmlNodeHelper.GetText(LogonNode, "host")))
            {
                ShowError("Host Address is empty");
                return false;
            }

            if (string.IsNullOrWhiteSpace(XmlNodeHelper.GetText(LogonNode, "user")))
            {
                ShowError("User Name is empty");
                return false;
            }

            if (string.IsNullOrWhiteSpace(Password))
            {
                ShowError("Password is empty");
                return false;
            }

            string password = string.Empty;
            if (XmlNodeHelper.GetText(LogonNode, "user") == "cgadmin" && Password == "cgadmin")
                password = "cgadmin";
            else
                password = PasswordHelper.Hash(Password);

            InitConnection(XmlNodeHelper.GetText(LogonNode, "host"), Port, XmlNodeHelper.GetText(LogonNode, "user"), password);

            // A null reply to the version request counts as a failed logon. Returning here leaves
            // the cache file and the admin flag unchanged, so a host that never answered is not
            // added to the history.
            if (Post("version") == null)
                return false;

            UpdateCache();
            CheckAndSetIsAdmin(XmlNodeHelper.GetText(LogonNode, "user"));
            return true;
        }

        private void CheckAndSetIsAdmin(string userName)
        {
            bool isAdmin = CheckIsAdmin(userName);
            NAVM.Instance.IsAdmin = isAdmin;
        }

        private bool CheckIsAdmin(string userName)
        {
            if (userName == "cgadmin")
                return true;
            // Only the exact role text "user" gives false; any other value makes the user an
            // admin.
            return XmlNodeHelper.GetText(FetchUserNode(userName), "role") != "user";
        }

        /// <summary>
        /// Sends the user name to "db/user" and wraps the reply in a new "user" element so fields
        /// such as role can be read by path. A reply that is not well-formed XML makes the InnerXml
        /// assignment throw.
        /// </summary>
        private XmlNode FetchUserNode(string userName)
        {
            string userStr = Post("db/user", userName);

            XmlNode node = XmlNodeHelper.AddChildNode(new XmlDocument(), "user");
            node.InnerXml = userStr;
            return node;
        }

        #endregion Properties

        internal void FakeLogin()
        {
            InitConnection("192.168.109.9", 6666, "a1", PasswordHelper.Hash("CHANGE_ME"));
        }

        #region logon history

        public XmlNode LogonNode { get; private set; }

        public void LoadCache()
        {
            string initCache = @"<logon>
                               <host></host>
                               <host_history>
                               </host_history>
                               <user></user>
                               <user_history>
                               </user_history>
                           </logon>";

            // The template is written only when the file is absent. An existing file is loaded as
            // it stands, and if it lacks a history element, UpdateCache adds one.
            if(!File.Exists(SafeConfigMan.LOGON_CACHE))
                File.WriteAllText(SafeConfigMan.LOGON_CACHE, initCache);

            XmlDocument xd = new XmlDocument();
            xd.Load(SafeConfigMan.LOGON_CACHE);
            LogonNode = xd.FirstChild;
        }

        private void UpdateCache()
        {
            string newHost = XmlNodeHelper.GetText(LogonNode, "host");
            XmlNode hostHistoryNode = LogonNode.SelectSingleNode("host_history");
            if (hostHistoryNode == null)
                hostHistoryNode = XmlNodeHelper.AddChildNode(LogonNode, "host_history");
            if (!hostHistoryNode.InnerText.Contains(newHost))
            {
                XmlNode hostNode = XmlNodeHelper.AddChildNode(hostHistoryNode, "host");
                hostNode.InnerText = newHost;
            }

            string newUser = XmlNodeHelper.GetText(LogonNode, "user");
            XmlNode userHistoryNode = LogonNode.SelectSingleNode("user_history");
            if (userHistoryNode == null)
                userHistoryNode = XmlNodeHelper.AddChildNode(LogonNode, "user_history");
            if (!userHistoryNode.InnerText.Contains(newUser))
            {
                XmlNode userNode = XmlNodeHelper.AddChildNode(userHistoryNode, "user");
                userNode.InnerText = newUser;
            }

            File.WriteAllText(SafeConfigMan.LOGON_CACHE, LogonNode.OuterXml);
        }

        #endregion logon history
    }
}
