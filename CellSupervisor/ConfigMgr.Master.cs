/*
 * Serves as the master page for the configuration area. On the first request it fetches the
 * signed-in user's privilege keys from a WCF service into session state, then builds the
 * navigation menu according to whether those keys grant system-configuration editing. The language
 * buttons store the chosen code in session and re-run the current page. The back button sends the
 * browser to the details page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using RenmeVex;

namespace CellSupervisor
{
    public partial class ConfigMgr : System.Web.UI.MasterPage
    {
        //------------------------------------------------------------------
        protected void Page_Load(object sender, EventArgs e)
        {
            // These labels are reset on every request, postbacks included. Each shows its
            // language's own name, so it reads the same whatever language is active.
            btnSetEnglish.Text = "English";
            btnSetSpanish.Text = "Español";

            // Privileges are fetched and menu items added only on the initial request. Adding them
            // again on a postback would duplicate the entries the control already holds.
            if (!IsPostBack)
            {
                // This must run before the session read below. If no service address is in
                // session, any earlier PrivilegeKeys value is kept, and a null value means no
                // configuration access.
                LoadUserAccessPrivileges();
                
                bool hasManageOptionsAccess = false;

                if (Session["PrivilegeKeys"] != null)
                {
                    List<string> privilegeKeys = (List<string>)Session["PrivilegeKeys"];
                    // Matching is exact and case-sensitive, so "Edit_System_Configuration" would
                    // not grant access.
                    hasManageOptionsAccess = privilegeKeys.Any(k => k == "edit_system_configuration");
                }

                MenuItem rootNode = null;
                MenuItem childNode = null;

                // Privileged users get a direct link to component configuration and a notification
                // group with three child pages.
                if (hasManageOptionsAccess)
                {
                    rootNode = new MenuItem(Resources.CSStrings.WAICS_ComponentConfig);
                    rootNode.NavigateUrl = "~/Config/GeneralConfigPage.aspx";
                    rootNode.Value = "ComponentConfiguration";
                    rootNode.ToolTip = Resources.CSStrings.WAICS_ComponentConfig;
                    NavigationMenu.Items.Add(rootNode);

                    rootNode = new MenuItem(Resources.CSStrings.WAICS_ManageNotificationConfig);
                    rootNode.Value = "NotificationGroup";
                    rootNode.ToolTip = Resources.CSStrings.WAICS_ConfigNotificationManager;
                    // A non-selectable item acts only as a header, so a click on it navigates
                    // nowhere and users must pick a child entry.
                    rootNode.Selectable = false;
                    NavigationMenu.Items.Add(rootNode);

                    childNode = new MenuItem(Resources.CSStrings.WAICS_ConfigDestination);
                    childNode.Value = "ConfigDestination";
                    childNode.NavigateUrl = "~/Notification/DestinationConfigPage.aspx";
                    rootNode.ChildItems.Add(childNode);

                    childNode = new MenuItem(Resources.CSStrings.WAICS_ConfigGroup);
                    childNode.Value = "ConfigGroup";
                    childNode.NavigateUrl = "~/Notification/GroupConfigPage.aspx";
                    rootNode.ChildItems.Add(childNode);

                    childNode = new MenuItem(Resources.CSStrings.WAICS_ConfigNotification);
                    childNode.Value = "ConfigNotification";
                    childNode.NavigateUrl = "~/Notification/NotificationConfigPage.aspx";
                    rootNode.ChildItems.Add(childNode);
                }

                // The user-management header always appears; only its children depend on the
                // privilege.
                rootNode = new MenuItem(Resources.CSStrings.WAICS_UserManagement);
                rootNode.Value = "UserManagement";
                rootNode.ToolTip = Resources.CSStrings.WAICS_UserManagement;
                rootNode.Selectable = false;
                NavigationMenu.Items.Add(rootNode);

                if (hasManageOptionsAccess)
                {
                    childNode = new MenuItem(Resources.CSStrings.WAICS_CreateUser);
                    childNode.NavigateUrl = "~/Account/Register.aspx";
                    childNode.Value = "CreateUser";
                    rootNode.ChildItems.Add(childNode);

                    childNode = new MenuItem(Resources.CSStrings.WAICS_UpdateAccount);
                    childNode.NavigateUrl = "~/Account/UserManagement.aspx";
                    childNode.Value = "UpdateAccount";
                    rootNode.ChildItems.Add(childNode);
                }
                else
                {
                    // Users without the privilege can only change their own password.
                    childNode = new MenuItem(Resources.CSStrings.WAICS_ChangePassword);
                    childNode.NavigateUrl = "~/Account/ChangePassword.aspx";
                    childNode.Value = "ChangePassword";
                    rootNode.ChildItems.Add(childNode);
                }
            }
        }

        //------------------------------------------------------------------
        protected void RequestLanguageChange_Click(object sender, EventArgs e)
        {
            LinkButton languageButton = sender as LinkButton;
            // The CommandArgument set on each button in the markup supplies the language code kept
            // in session.
            Session["LanguageCode"] = languageButton.CommandArgument;
            // The same path is re-executed on the server, so the page renders again in the same
            // response while the browser URL stays unchanged.
            Server.Transfer(Request.Path);
        }

        //------------------------------------------------------------------
        private void LoadUserAccessPrivileges()
        {
            if (Session["ConfigManagerWCFAddress"] == null)
                return;

            string cmWCFAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy wcfProxy = new ConfigServiceProxy();
            // The factory targets the address held in session. The channel is opened before the
            // call and closed afterwards, and the factory is closed last.
            ChannelFactory<IConfigWCFService> wcfFactory = wcfProxy.GetFactory(cmWCFAddress);

            IConfigWCFService wcfService = wcfFactory.CreateChannel();
            ((IClientChannel)wcfService).Open();

            if (wcfService != null)
            {
                string loginUsername = Page.User.Identity.Name;
                // Privileges are requested for the authenticated user name under the fixed
                // application name "CellSupervisor", and the returned list replaces any earlier
                // session value.
                List<string> userPrivileges = wcfService.GetUserAccessPrivileges(loginUsername, "CellSupervisor");
                Session["PrivilegeKeys"] = userPrivileges;
            }

            ((IClientChannel)wcfService).Close();
            wcfFactory.Close();
        }

        //------------------------------------------------------------------
        protected void BackToMain_Click(object sender, EventArgs e)
        {
            // This sends a client-side redirect, unlike the in-server transfer used for language
            // changes.
            this.Response.Redirect("~/Main/DetailsPage.aspx");
        }
    }
}
