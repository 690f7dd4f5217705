/*
 * Wraps one user record as a detached XML element and checks and saves it. The record comes from
 * either a default template or a copy of existing user XML. Check runs the user-name,
 * password-entry and password-history checks in order and stops at the first failure, which has
 * already shown its message. Save hashes any newly typed password into password_hash. It then
 * posts the record as an update when the record carries _rev, and as a new user otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    public class UserVM : VMBase
    {
        public static UserVM CreateUserVM()
        {
            // The template for a new user has role "user", no forced password change and a
            // password that never expires. The fields the server fills in are left empty.
            return new UserVM(@"<_id></_id>
                           <role>user</role>
                           <password_hash></password_hash>
                           <password_last_modified></password_last_modified>
                           <password_history></password_history>
                           <must_change_password_at_next_logon>no</must_change_password_at_next_logon>
                           <password_never_expires>yes</password_never_expires>");
        }

        public bool IsEditing { get; set; }

        public XmlNode UserNode { get; private set; }

        /// <summary>
        /// The record lives in its own XmlDocument, so edits stay local until the caller copies
        /// UserNode back.
        /// </summary>
        public UserVM(string userNodeInnerXml, bool isEditing = false)
        {
            var doc = new XmlDocument();
            this.UserNode = doc.AddChildNode("user");
            UserNode.InnerXml = userNodeInnerXml;
            this.IsEditing = isEditing;
        }

        public string Password { get; set; }

        public string ConfirmedPassword { get; set; }

        /// <summary>
        /// Returns true only when password_hash has text and neither password field has been
        /// assigned. Any non-null Password or ConfirmedPassword makes it false.
        /// </summary>
        public bool IsChangedPassword()
        {
            if (this.UserNode.GetText("password_hash") == null)
                return false;

            if (Password != null || ConfirmedPassword != null)
                return false;

            return true;
        }

        /// <summary>
        /// The checks run in a fixed order of priority. A forced change wins, then never-expires,
        /// then the policy's expiry test on password_last_modified. A missing or unparseable date
        /// means no reset is needed.
        /// </summary>
        public bool CheckNeedResetPassword()
        {
            if (this.UserNode.GetText("must_change_password_at_next_logon") == "yes")
                return true;

            if (this.UserNode.GetText("password_never_expires") == "yes")
                return false;

            var last_modified = this.UserNode.GetText("password_last_modified");
            if (last_modified != null)
            {
                DateTime dt;
                if(DateTime.TryParse(last_modified, out dt))
                    return PasswordPolicy.IsExpired(dt);
            }

            return false;
        }

        private bool CheckUserName()
        {
            if (string.IsNullOrWhiteSpace(this.UserNode.GetText("_id")))
            {
                ShowMessage("User Name is not valid, please check again");
                return false;
            }

            return true;
        }

        /// <summary>
        /// An existing hash with both fields blank means the current password is kept and accepted.
        /// Otherwise the password must be non-blank, match its confirmation and pass
        /// PasswordPolicy.IsValid.
        /// </summary>
        private bool CheckPassword()
        {
            if (this.UserNode.GetText("password_hash") != null && string.IsNullOrWhiteSpace(Password ) && string.IsNullOrWhiteSpace(ConfirmedPassword))
                return true;

            if (string.IsNullOrWhiteSpace(Password))
            {
                this.ShowError("The password is empty");
                return false;
            }

            if (Password != ConfirmedPassword)
            {
                this.ShowMessage("The passwords do not match.");
                return false;
            }

            if (!PasswordPolicy.IsValid(Password))
            {
                this.ShowMessage("NetAudit cannot update the Password because the New Password does not meet the Password Policy requirement.  Password Policy requires the Password:" + Environment.NewLine + 
                    "  • Is 7 to 20 characters in length" + Environment.NewLine + 
                    "  • Contain at least one numeric digit (0-9)" + Environment.NewLine + 
                    "  • Contain at least one upper case letter (A-Z)" + Environment.NewLine + 
                    "  • Contain at least one lower case letter (a-z)" + Environment.NewLine + 
                    "  • Contain at least on special character (any character other than the above)" + Environment.NewLine + 
                    "  • Cannot be a  recently reused Password");
                return false;
            }

            return true;
        }

        private bool CheckAgainstPasswordHistory()
        {
            // A plain substring test against the password_history text. A missing history counts
            // as empty, so nothing matches.
            if ((this.UserNode.GetText("password_history") ?? "").Contains(Password))
            {
                this.ShowMessage("NetAudit cannot update the Password because the New Password does not meet the Password Policy requirement.  Password Policy requires the Password:" + Environment.NewLine +
                    "  • Is 7 to 20 characters in length" + Environment.NewLine +
                    "  • Contain at least one numeric digit (0-9)" + Environment.NewLine +
                    "  • Contain at least one upper case letter (A-Z)" + Environment.NewLine +
                    "  • Contain at least one lower case letter (a-z)" + Environment.NewLine +
                    "  • Contain at least on special character (any character other than the above)" + Environment.NewLine +
                    "  • Cannot be a  recently reused Password");
                return false;
            }

            return true;
        }

        public bool Check()
        {
            // The history check runs only when a new password was typed. That also keeps Contains
            // from receiving a blank or null Password.
            return CheckUserName() && CheckPassword() && (string.IsNullOrWhiteSpace(Password) || CheckAgainstPasswordHistory());
        }

        public void Save()
        {
            // password_hash is overwritten only when a new password was entered, so the stored
            // hash survives otherwise.
            if (!string.IsNullOrWhiteSpace(Password))
                this.UserNode.SetText("password_hash", PasswordHelper.Hash(this.Password));

            // The _rev child decides which call is made. With it, the record goes to
            // db/update_user; without it, to db/new_user.
            if(this.UserNode.GetText("_rev") != null)
                Post("db/update_user", UserNode.InnerXml);
            else 
                Post("db/new_user", UserNode.InnerXml);
        }
    }
}
