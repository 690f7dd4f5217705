/*
 * Backs an administration screen with user management, an editable target rule, a command to save
 * that rule and a command to open the network-card dialog. The rule is fetched through Post as XML
 * into a private node, and TargetVM wraps that node's ip_ranges child. SaveTargetRuleCommand posts
 * the same node back, so RuleTargetVM must be read before the save command runs or _targetRuleNode
 * is still null.
 */
using System.Xml;

namespace SYSALIN.NA5.UI
{
    public class AdministrationVM : VMBase
    {
        private bool _isSlected;
        private UsersVM _usersVM;
        private XmlNode _targetRuleNode;
        private TargetVM _ruleTargetVM;
        private VMCommand _saveTargetRuleCommand;
        private VMCommand _updateCommand;
        private VMCommand _serverNicCommand;

        public bool IsSelected
        {
            get { return _isSlected; }
            set
            {
                // Users reload on each change to selected, not on repeated sets of true; on the
                // first selection the UsersVM getter also loads, so Load runs twice.
                if (_isSlected != value)
                {
                    _isSlected = value;
                    if (_isSlected)
                    {
                        UsersVM.Load();
                    }
                }
            }
        }

        public UsersVM UsersVM
        {
            get
            {
                if (_usersVM == null)
                {
                    _usersVM = new UsersVM();
                    _usersVM.Load();
                }
                return _usersVM;
            }
        }

        public TargetVM RuleTargetVM
        {
            get
            {
                if (_ruleTargetVM == null)
                {
                    XmlDocument doc = new XmlDocument();

                    // The response becomes the child XML of a target_rule element, and only its
                    // ip_ranges child is handed to TargetVM.
                    _targetRuleNode = XmlNodeHelper.AddChildNode(doc, "target_rule");
                    _targetRuleNode.InnerXml = Post("db/target_rule");
                    _ruleTargetVM = new TargetVM(_targetRuleNode.SelectSingleNode("ip_ranges"), true);
                }

                return _ruleTargetVM;
            }
        }

        public VMCommand SaveTargetRuleCommand
        {
            get
            {
                if (_saveTargetRuleCommand == null)
                {
                    _saveTargetRuleCommand = new VMCommand(o =>
                    {
                        // Sends the whole inner XML of the node whose ip_ranges child TargetVM was
                        // given.
                        Post("db/update_target_rule", _targetRuleNode.InnerXml);

                    }, o =>
                    {
                        return true;
                    });
                }
                return _saveTargetRuleCommand;
            }
        }

        public VMCommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                {
                    _updateCommand = new VMCommand(o =>
                    {

                    }, o =>
                    {
                        return true;
                    });
                }
                return _updateCommand;
            }
        }

        public VMCommand ServerNicCommand
        {
            get
            {
                if (_serverNicCommand == null)
                {
                    _serverNicCommand = new VMCommand(o =>
                    {
                        var dialog = new EditNICsDialog();
                        // Opens modally and blocks until the dialog closes; the dialog result is
                        // ignored.
                        dialog.ShowDialog();
                    }, o =>
                    {
                        return true;
                    });
                }
                return _serverNicCommand;
            }
        }
    }
}
