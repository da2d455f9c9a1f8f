/*
 * Lets a signed-in user manage the application's accounts through the configuration service: pick
 * a user from a list, then update their roles, reset their password or remove them. On first load,
 * Page_Load binds the user list and selects the first entry. The action radio list decides which
 * panel is shown, and Submit_Clicked dispatches on that same selected value. Selecting a user
 * loads their roles into the check box list, which the roles action later sends back. Each service
 * helper reads the address from the session and opens and closes its own channel and factory for
 * one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;

namespace CellSupervisor
{
    public partial class UserManagement : CSBasePage
    {
        #region member properties
        private string _applicationName = "CellSupervisor";

        /// <summary>
        /// Fields are rebuilt for each request, so on a postback they start empty until a handler
        /// fills them.
        /// </summary>
        private List<string> _userNames = new List<string>();
        private List<string> _userRoles = new List<string>();
        #endregion

        #region event funcs
        /// <summary>
        /// The authentication check and the binding of the list run only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if(!IsAuthenticated())
                {
                    Response.Redirect("~/Account/CustomLogin.aspx");
                }

                _userNames = LoadUsers();

                listBoxAllUsers.DataSource = _userNames;

                listBoxAllUsers.DataBind();
                if (_userNames.Count > 0)
                {
                    listBoxAllUsers.SelectedIndex = 0;
                }
                UpdateRolesVisibility();
            }
        }

        private bool IsAuthenticated()
        {
            if (string.IsNullOrEmpty(Page.User.Identity.Name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the service's list of user names, or an empty list when no service address is in
        /// the session.
        /// </summary>
        private List<string> LoadUsers()
        {
            List<string> userNames = new List<string> ();
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return userNames;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            userNames = channel.GetAllUserNames(_applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return userNames;
        }

        /// <summary>
        /// Returns false only when no service address is stored. Otherwise it returns true once the
        /// call completes.
        /// </summary>
        private bool RemoveUser(string username)
        {
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return false;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];
            
            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            channel.RemoveUser(username, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();
            
            return true;
        }

        /// <summary>
        /// Removes the user selected in the list, refusing when it is the signed-in user. It then
        /// rebinds the list from the service so the removed name disappears.
        /// </summary>
        private void RemoveUser()
        {
            string username = listBoxAllUsers.SelectedValue;

            // You can't remove yourself
            if(username==Page.User.Identity.Name)
            {
                lbMessage.Text = string.Format(Resources.CSStrings.WAICS_CannotRemoveUser,username);
                return;
            }
            
            if (RemoveUser(username))
            {
                _userNames.Clear();
                _userNames = LoadUsers();

                listBoxAllUsers.DataSource = _userNames;

                listBoxAllUsers.DataBind();

                lbMessage.Text =string.Format( Resources.CSStrings.WAICS_UserRemoved ,username);
            }
        }

        protected void Action_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRolesVisibility();
        }

        /// <summary>
        /// Shows the panel matching the chosen action and hides the other two. A value matching
        /// none of the three leaves the panels as they are. Only the roles branch sets
        /// btnSubmit.Enabled.
        /// </summary>
        private void UpdateRolesVisibility()
        {
            if (this.rblAction.SelectedValue == "UpdateUserRoles")
            {
                this.pnlUserRoles.Visible = true;
                this.pnlChangePassword.Visible = false;
                this.pnlRemoveUser.Visible = false;
                this.btnSubmit.Enabled = true;
            }
            else if (this.rblAction.SelectedValue == "ChangePassword")
            {
                this.pnlUserRoles.Visible = false;
                this.pnlChangePassword.Visible = true;
                this.pnlRemoveUser.Visible = false;
            }
            else if (this.rblAction.SelectedValue == "RemoveUser")
            {
                this.pnlUserRoles.Visible = false;
                this.pnlChangePassword.Visible = false;
                this.pnlRemoveUser.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing without a selected user. ChangePassword validates its own group,
        /// UpdateUserRoles sends every ticked role, and RemoveUser requires the confirm box first.
        /// </summary>
        protected void Submit_Clicked(object sender, EventArgs e)
        {
            if (this.listBoxAllUsers.SelectedItem == null)
            {
                return;
            }
            string username = listBoxAllUsers.SelectedValue;
            
            if (this.rblAction.SelectedValue == "ChangePassword")
            {
                // Validates only the password controls' group, so validators of the other panels
                // don't block this action. The length check also requires six characters, e.g. a
                // trimmed "abcde" (5) skips the reset.
                Page.Validate("ChangeUserPasswordValidationGroup");
                
                string newPassword = this.NewPassword.Text.Trim();

                if (Page.IsValid && newPassword.Length>=6)
                {
                    bool reseted = ResetPassword(username, NewPassword.Text.Trim());
                    if (reseted)
                    {
                        this.lbMessage.Text = Resources.CSStrings.WAICS_PasswordChangeSuccess;
                    }
                    else
                    {
                        this.lbMessage.Text = Resources.CSStrings.WAICS_PasswordChangeFailed;
                    }
                }
            }
            else if (this.rblAction.SelectedValue == "UpdateUserRoles")
            {
                List<string> roles = new List<string>();
                // Collects the Value of each ticked item. With none ticked, an empty list is sent.
                foreach (ListItem item in this.CBLUserRoles.Items)
                {
                    if (item.Selected)
                    {
                        roles.Add(item.Value);
                    }
                }
                bool updated = UpdateUserRoles(username, roles);
                if (updated)
                {
                    this.lbMessage.Text = Resources.CSStrings.WAICS_UserRoleUpdateSuccess;
                }
                else
                {
                    this.lbMessage.Text = Resources.CSStrings.WAICS_UserRoleUpdateFailed;
                }
            }
            else if (this.rblAction.SelectedValue == "RemoveUser")
            {
                // A submit without the box ticked only asks for confirmation. The user is removed
                // on a later submit with the box ticked.
                if (!this.chxConfirm.Checked)
                {
                    this.lbMessage.Text = string.Format(Resources.CSStrings.WAICS_UserRemoveConfirm,username);
                    return;
                }
                
                RemoveUser();
            }
        }
        /// <summary>
        /// Returns the user's roles from the service, or an empty list without a service address.
        /// </summary>
        private List<string> GetRolesForUser(string username)
        {
            List<string> roles = new List<string>();
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return roles;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            roles = channel.GetUserRolesForUser(username, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return roles;
            
        }

        /// <summary>
        /// Returns false only without a service address. After the call it returns true.
        /// </summary>
        private bool UpdateUserRoles(string username, List<string> roles)
        {
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return false;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            channel.UpdateRolesForUser(username, roles, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return true;
        }

        /// <summary>
        /// Clears the message and ticks exactly the role items whose Value appears in the selected
        /// user's roles. E.g. a user whose roles are [Everybody] gets only that item ticked, and
        /// the others are cleared.
        /// </summary>
        protected void User_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbMessage.Text = string.Empty;

            string username = listBoxAllUsers.SelectedValue;

            this._userRoles.Clear();
            this._userRoles = this.GetRolesForUser(username);
            foreach (ListItem item in CBLUserRoles.Items)
            {
                item.Selected = this._userRoles.Contains(item.Value);
            }
            
        }

        /// <summary>
        /// Returns false only without a service address. Otherwise it returns true once the call
        /// completes, without reading the service's reply.
        /// </summary>
        private bool ResetPassword(string username, string newPassword)
        {
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return false;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            channel.ResetPassword(username, newPassword);
            
            ((IClientChannel)channel).Close();
            factory.Close();
            return true;
        }
        #endregion
    }
}
