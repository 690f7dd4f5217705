/*
 * Loads the user list from the server once into a detached XML element and edits it through three
 * commands. New and edit open UserEditDialog on a separate UserVM copy and copy the result back
 * into the list only when the dialog is confirmed. Delete asks for confirmation and removes the
 * entry locally only after a non-null server reply. Changing the selection refreshes whether edit
 * and delete are enabled.
 */
using System;
using System.Xml;
using System.Windows;
namespace SYSALIN.NA5.UI
{
    public class UsersVM : VMBase
    {
        public UsersVM()
        { 
            Load();
        }

        public XmlNode UsersNode { get; private set; }

        private XmlNode _selectedUserNode;

        public XmlNode SelectedUserNode
        {
            get { return _selectedUserNode; }
            set
            {
                if (_selectedUserNode != value)
                {
                    _selectedUserNode = value;

                    this.OnPropetyChanged("SelectedUserNode");

                    this.EditUserCommand.OnCanExecuteChanged();
                    this.DeleteUserCommand.OnCanExecuteChanged();
                }
            }
        }
        
        private VMCommand _newUserCommand;
        public VMCommand NewUserCommand
        {
            get
            {
                if (_newUserCommand == null)
                    _newUserCommand = new VMCommand(o =>
                        {
                            // The dialog works on a fresh template user. Only a confirmed dialog
                            // appends that XML as a new user entry in the list.
                            var userVM = UserVM.CreateUserVM();
                            var dialog = new UserEditDialog(userVM);
                            if(dialog.ShowDialog() == true)
                            {
                                UsersNode.AddChildNode("user").InnerXml = userVM.UserNode.InnerXml;
                            }
                        },
                        o => true);

                return _newUserCommand;
            }
        }

        private VMCommand _editUserCommand;
        public VMCommand EditUserCommand
        {
            get
            {
                if (_editUserCommand == null)
                    _editUserCommand = new VMCommand(o =>
                        {
                            // Editing happens on a copy marked as editing, so cancelling the
                            // dialog leaves the list entry as it was.
                            var userVM = new UserVM(this.SelectedUserNode.InnerXml, true);
                            var dialog = new UserEditDialog(userVM);
                            if (dialog.ShowDialog() == true)
                            {
                                this.SelectedUserNode.InnerXml = userVM.UserNode.InnerXml;
                            }
                        },
                        o => this.SelectedUserNode != null);

                return _editUserCommand;
            }
        }

        private VMCommand _deleteUserCommand;
        public VMCommand DeleteUserCommand
        {
            get
            {
                if (_deleteUserCommand == null)
                    _deleteUserCommand = new VMCommand(o =>
                        {
                            // Only Yes deletes. No, Cancel and closing the box all leave the user
                            // in place.
                            if (MessageBox.Show("Are you sure you want to delete user " + this.SelectedUserNode.GetText("_id") + "?",
                                "Confirmation",
                                MessageBoxButton.YesNoCancel,
                                MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                var result = this.Post("db/delete_user", this.SelectedUserNode.GetText("_id"));
                                // A null reply from the server leaves the entry in the local list.
                                if (result != null)
                                    this.SelectedUserNode.Delete();
                            }
                        },
                        o => this.SelectedUserNode != null);

                return _deleteUserCommand;
            }
        }

        /// <summary>
        /// Loads only on the first call, while UsersNode is null. Later calls keep the existing
        /// tree.
        /// </summary>
        public void Load()
        {
            if (UsersNode == null)
            {
                var doc = new XmlDocument();
                this.UsersNode = doc.AddChildNode("users");

                var users = Post("db/users");
                if (users != null)
                    UsersNode.InnerXml = users.Replace(XML_WRAPPER_FOR_ARRAY, "user");
            }
        }        
    }
}
