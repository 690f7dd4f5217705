/*
 * Keeps the list of parameters under a local parameters element and exposes commands to create,
 * import, export, rename, save, delete and apply them. Each command writes to the server through
 * Post, and most also change the local tree. Setting SelectedParameterNode loads the full
 * parameter if it is not yet loaded, adds a default credentials block when one is absent and
 * builds the NessusPolicyVM for its policy. The commands that need a selection enable themselves
 * through OnCanExecuteChanged calls made from that setter.
 */
using System;
using System.Xml;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
namespace SYSALIN.NA5.UI
{
    internal class ParametersVM : VMBase
    {
        private const string ParameterPrefix = "unnamed parameter";
        private System.Xml.XmlNode _selectedParameterNode;
        private NessusPolicyVM _nessusPolicyVM;

        private VMCommand _useSelectedParameterCommand;
        private VMCommand _newParameterCommand;
        private VMCommand _renameParameterCommand;
        private VMCommand _saveParameterCommand;
        private VMCommand _exportParameterCommand;
        private VMCommand _importParameterCommand;
        private VMCommand _deleteParameterCommand;

        public void Init()
        {
            var parentNode = new System.Xml.XmlDocument();
            ParametersNode = XmlNodeHelper.AddChildNode(parentNode, "parameters");
            // The wrapper text is replaced with "parameter", so each entry in the response becomes
            // a parameter child of ParametersNode.
            ParametersNode.InnerXml = Post("db/parameter_subtracts")?.Replace(XML_WRAPPER_FOR_ARRAY, "parameter");
        }

        public VMCommand DeleteParameterCommand
        {
            get
            {
                if (_deleteParameterCommand == null)
                {
                    _deleteParameterCommand = new VMCommand(o =>
                    {
                        WaitAction(() =>
                        {
                            string parameterId = XmlNodeHelper.GetText(SelectedParameterNode, "_id");
                            //Seach if there is any sessions using this parameter, if yes
                            //User will get the option to override or not
                            XmlNodeList nodeList = NAVM.Instance.SessionsVM.SessionsNode.SelectNodes(string.Format("session/basic[parameter_id='{0}']", parameterId));
                            if (nodeList != null && nodeList.Count > 0)
                            {
                                // Only Yes goes ahead. In that case each matching session has its
                                // parameter_id and parameter_name cleared before the delete, while
                                // No or Cancel leaves everything unchanged.
                                if (Microsoft.Windows.Controls.MessageBox.Show(
                                    "There are sessions using this parameter, do you still want to delete it?",
                                    "Warning", System.Windows.MessageBoxButton.YesNoCancel,
                                    System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                                {
                                    foreach (XmlNode j in nodeList)
                                    {
                                        XmlNodeHelper.SetText(j, "parameter_id", null);
                                        XmlNodeHelper.SetText(j, "parameter_name", null);
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }

                            Post("db/delete_parameter", XmlNodeHelper.GetText(SelectedParameterNode, "_id"));
                            // The node is removed from the local tree only after the server delete
                            // has been posted.
                            XmlNodeHelper.Delete(SelectedParameterNode);
                        });
                    }, o =>
                        {
                            return SelectedParameterNode != null && true;
                        });
                }

                return _deleteParameterCommand;
            }
        }
        public VMCommand ImportParameterCommand
        {
            get
            {
                if (_importParameterCommand == null)
                {
                    _importParameterCommand = new VMCommand(o =>
                    {
                        var dialog = new OpenFileDialog();
                        dialog.DefaultExt = ".xml";
                        dialog.RestoreDirectory = true;
                        dialog.Filter = ".xml files(*.xml)|*.xml";
                        if (dialog.ShowDialog() == true)
                        {
                            WaitAction(() =>
                            {
                                var newNode = XmlNodeHelper.AddChildNode(ParametersNode, "parameter");
                                // The file is expected to hold the parameter's child elements
                                // without a wrapper, which is what the export command writes.
                                newNode.InnerXml = File.ReadAllText(dialog.FileName);
                                // The imported _id is dropped, so an import never reuses the id it
                                // was exported with.
                                XmlNodeHelper.DeleteChildNode(newNode, "_id");

                                //Get new parameter Id
                                var emptyNode = XmlNodeHelper.AddChildNode(new System.Xml.XmlDocument(), "temp");
                                // A new server-side parameter is requested only for its _id. The
                                // rest of that response is thrown away, and the imported content
                                // is sent under that id.
                                emptyNode.InnerXml = Post("db/new_parameter");
                                string newParameterId = XmlNodeHelper.GetText(emptyNode, "_id");
                                XmlNodeHelper.SetText(newNode, "_id", newParameterId);
                                Post("db/update_parameter", newNode.InnerXml);
                            });
                        }
                    }, o =>
                    {
                        return true;
                    });
                }
                return _importParameterCommand;
            }
        }
        public VMCommand ExportParameterCommand
        {
            get
            {
                if (_exportParameterCommand == null)
                {
                    _exportParameterCommand = new VMCommand(o =>
                    {
                        var dialog = new SaveFileDialog();
                        dialog.DefaultExt = ".xml";
                        dialog.RestoreDirectory = true;
                        dialog.Filter = ".xml files(*.xml)|*.xml";
                        if (dialog.ShowDialog() == true)
                        {
                            WaitAction(() =>
                            {
                                // InnerXml writes only the children of the parameter element, so
                                // import can read the file straight into a new parameter element.
                                File.WriteAllText(dialog.FileName, SelectedParameterNode.InnerXml);
                            });
                        }
                    }, o =>
                    {
                        return SelectedParameterNode != null;
                    });
                }

                return _exportParameterCommand;
            }
        }

        public VMCommand SaveParameterCommand
        {
            get
            {
                if (_saveParameterCommand == null)
                {
                    _saveParameterCommand = new VMCommand(o =>
                    {
                        WaitAction(() =>
                        {
                            Post("db/update_parameter", SelectedParameterNode.InnerXml);
                        });
                    }, o =>
                    {
                        return SelectedParameterNode != null;
                    });
                }
                return _saveParameterCommand;
            }
        }

        public VMCommand RenameParameterCommand
        {
            get
            {
                if (_renameParameterCommand == null)
                {
                    _renameParameterCommand = new VMCommand(o =>
                    {
                        // The dialog starts with the current name. The node and the server change
                        // only when the dialog returns true.
                        var cvm = new ChangeTextVM() { Name = XmlNodeHelper.GetText(_selectedParameterNode, "name") };
                        var d = SimpleDialogFactory.CreateChangeTextDialog(cvm);
                        if (d.ShowDialog() == true)
                        {
                            XmlNodeHelper.SetText(_selectedParameterNode, "name", cvm.Name);
                            Post("db/update_parameter", _selectedParameterNode.InnerXml);
                        }
                    }, o =>
                    {
                        return SelectedParameterNode != null;
                    });
                }

                return _renameParameterCommand;
            }
        }

        public VMCommand NewParameterCommand
        {
            get
            {
                if (_newParameterCommand == null)
                {
                    _newParameterCommand = new VMCommand(o =>
                    {
                        // The new node is added to the list and filled from the server's response,
                        // but it is not selected.
                        var newParameter = XmlNodeHelper.AddChildNode(ParametersNode, "parameter");
                        string result = Post("db/new_parameter");
                        newParameter.InnerXml = result;

                    }, o =>
                    {
                        return true;
                    });
                }
                return _newParameterCommand;
            }
        }

        public VMCommand UseSelectedParameterCommand
        {
            get
            {
                if (_useSelectedParameterCommand == null)
                {
                    _useSelectedParameterCommand = new VMCommand(
                        o =>
                        {
                            NAVM.Instance.SessionsVM.UseParameter(SelectedParameterNode);
                        },
                        o =>
                        {
                            return SelectedParameterNode != null;
                        });
                }

                return _useSelectedParameterCommand;
            }
        }

        public System.Xml.XmlNode ParametersNode { get; private set; }

        private int ParameterCounter
        {
            get
            {
                // Counts every child node of ParametersNode plus one. For example, three
                // parameters give 4.
                return ParametersNode.ChildNodes.Count + 1;
            }
        }

        public System.Xml.XmlNode GetFirstParameterNode()
        {
            // Returns the first parameter child, or null when the list is empty.
            return ParametersNode.SelectSingleNode("parameter");
        }

        public System.Xml.XmlNode SelectedParameterNode
        {
            get
            {
                return _selectedParameterNode;
            }
            set
            {
                if (_selectedParameterNode != value)
                {
                    _selectedParameterNode = value;
                    // Clearing the selection refreshes the commands and returns. NessusPolicyVM
                    // keeps the view of the last policy.
                    if (_selectedParameterNode == null)
                    {
                        RenameParameterCommand.OnCanExecuteChanged();
                        SaveParameterCommand.OnCanExecuteChanged();
                        DeleteParameterCommand.OnCanExecuteChanged();
                        ExportParameterCommand.OnCanExecuteChanged();
                        UseSelectedParameterCommand.OnCanExecuteChanged();
                        return;
                    }
                    // A node without a policies child is treated as not yet loaded. Its content is
                    // replaced by the full parameter fetched with its _id.
                    if (_selectedParameterNode.SelectSingleNode("policies") == null)
                    {
                        _selectedParameterNode.InnerXml = Post("db/parameter", XmlNodeHelper.GetText(_selectedParameterNode, "_id"));
                    }

                    // After loading, the parameter must have a policy whose type is nessus with
                    // data/NessusClientData_v2. Otherwise nessusConfigNode is null and the next
                    // line throws.
                    var nessusConfigNode = _selectedParameterNode.SelectSingleNode("policies/policy[type='nessus']/data/NessusClientData_v2");

                    // A credentials template is added under Policy only when one is missing, so
                    // credentials that are already there are never overwritten.
                    if (nessusConfigNode.SelectSingleNode("Policy/credentials") == null)
                    {
                        XmlNodeHelper.AddChildNode(nessusConfigNode.SelectSingleNode("Policy"), "credentials").InnerXml =
@"
        <add>
			<Host>
				<Windows>
					<auth_method>Password</auth_method>
					<username>Administrator</username>
					<password></password>
					<domain></domain>
				</Windows>
				<SSH>
					<auth_method>password</auth_method>
					<username>admin</username>
					<password></password>
					<elevate_privileges_with>Nothing</elevate_privileges_with>
				</SSH>
			</Host>
			<Database>
				<Database>
					<username>sa</username>
					<password></password>
					<type>SQL Server</type>
					<port>1433</port>
					<sql_server_auth_type>Windows</sql_server_auth_type>
					<db_sid></db_sid>
				</Database>
                <Database>
					<username>dba</username>
					<password></password>
					<type>Oracle</type>
					<port>1521</port>
					<oracle_auth_type>SYSDBA</oracle_auth_type>
					<oracle_service_type>SID</oracle_service_type>
					<oracle_sid></oracle_sid>
				</Database>
				<Database>
					<username>admin</username>
					<password></password>
					<type>MySQL</type>
					<port>3306</port>
				</Database>
				<Database>
					<username>admin</username>
					<password></password>
					<type>PostgreSQL</type>
					<port>5432</port>
					<db_sid></db_sid>
				</Database>
			</Database>
            <PlaintextAuthentication>
				<FTP>
					<username>anonymous</username>
					<password></password>
				</FTP>
				<HTTP>
					<auth_method>Basic/Digest authentication</auth_method>
					<username>admin</username>
					<password></password>
				</HTTP>
				<POP2>
					<username></username>
					<password></password>
				</POP2>
				<POP3>
					<username></username>
					<password></password>
				</POP3>
			</PlaintextAuthentication>
		</add>
";
                    }
                    // A new policy view model is built on each change of selection. Its setter
                    // raises PropertyChanged.
                    NessusPolicyVM = new NessusPolicyVM(nessusConfigNode);
                }

                // This runs on every set, even when the value is unchanged, so the commands always
                // recheck whether they can run.
                RenameParameterCommand.OnCanExecuteChanged();
                SaveParameterCommand.OnCanExecuteChanged();
                DeleteParameterCommand.OnCanExecuteChanged();
                ExportParameterCommand.OnCanExecuteChanged();
                UseSelectedParameterCommand.OnCanExecuteChanged();
            }
        }

        public NessusPolicyVM NessusPolicyVM
        {
            get
            {
                return _nessusPolicyVM;
            }
            set
            {
                if (_nessusPolicyVM != value)
                {
                    _nessusPolicyVM = value;
                    OnPropetyChanged("NessusPolicyVM");
                }
            }
        }
    }
}
