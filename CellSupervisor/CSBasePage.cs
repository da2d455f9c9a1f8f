/*
 * Sets each request's culture from the session and builds the navigation menu from the user's
 * privileges, as a base class for the site's pages. InitializeCulture reads
 * Session["LanguageCode"] early in the page life cycle. ReBuildMenus is given the master page's
 * Menu and reads Session["PrivilegeKeys"] to decide whether admin entries appear. Both read only
 * session state, so every page in one session gets the same culture and menu.
 */
using System;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace CellSupervisor
{
    public class CSBasePage : System.Web.UI.Page
    {
        /// <summary>
        /// Culture used whenever the session holds no language code, or an empty one.
        /// </summary>
        private const string m_DefaultCulture = "en-GB";
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
               
        #region protected methods

        /// <summary>
        /// Runs before controls are created, so resource lookups and formatting later in the
        /// request use the culture chosen here.
        /// </summary>
        protected override void InitializeCulture()
        {
            // Convert.ToString turns a missing session value into an empty string, which takes the
            // default branch below.
            string selectedCulture = Convert.ToString(Session["LanguageCode"]);

            // Once a culture is selected this code occures:
            if(!String.IsNullOrEmpty(selectedCulture))
            {
                this.Culture = selectedCulture;
            }
            else
            {
                selectedCulture = m_DefaultCulture;
                this.Culture = m_DefaultCulture;
            }
            // CreateSpecificCulture turns a neutral code into a specific culture for number and
            // date formatting, e.g. "de" becomes de-DE. The UI culture keeps the code as given,
            // "de", for resource lookup.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(selectedCulture);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(selectedCulture);
            
            base.InitializeCulture();
        }
        #endregion
        #region public methods

        /// <summary>
        /// Appends items to mainMenu without clearing it. An admin gets Component Configuration, a
        /// Notification group with three pages, and User Management with Create User and Update
        /// Account. Anyone else gets only User Management with Change Password.
        /// </summary>
        public void ReBuildMenus(Menu mainMenu)
        {
            bool bAdmin = false;

            // Without privilege keys in the session, the user is treated as non-admin. The cast
            // below requires the stored value to be a List<string>.
            if (Session["PrivilegeKeys"]!=null)
            {
                List<string> privilegeKeys = (List<string>)Session["PrivilegeKeys"];
                bAdmin = privilegeKeys.Any(k => k == "edit_system_configuration");
            }

            MenuItem mainItem = null;
            MenuItem subItem = null;

            if (bAdmin)
            {
                mainItem = new MenuItem();
                mainItem.Text =Resources.CSStrings.WAICS_ComponentConfig;
                mainItem.NavigateUrl = "~/Config/GeneralConfigPage.aspx";
                mainItem.Value = "ComponentConfiguration";
                mainItem.ToolTip = Resources.CSStrings.WAICS_ComponentConfig;
                mainMenu.Items.Add(mainItem);

                // mainItem is reassigned here so the following three sub-items attach to the
                // Notification group.
                mainItem = new MenuItem();
                mainItem.Text = Resources.CSStrings.WAICS_ManageNotificationConfig;
                mainItem.Value = "NotificationGroup";
                mainItem.ToolTip = Resources.CSStrings.WAICS_ConfigNotificationManager;
                // Not selectable, so the item serves only as a container for its children.
                mainItem.Selectable = false;
                mainMenu.Items.Add(mainItem);

                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_ConfigDestination;
                subItem.Value = "ConfigDestination";
                subItem.NavigateUrl = "~/Notification/DestinationConfigPage.aspx";
                mainItem.ChildItems.Add(subItem);

                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_ConfigGroup;
                subItem.Value = "ConfigGroup";
                subItem.NavigateUrl = "~/Notification/GroupConfigPage.aspx";
                mainItem.ChildItems.Add(subItem);

                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_ConfigNotification;
                subItem.Value = "ConfigNotification";
                subItem.NavigateUrl = "~/Notification/NotificationConfigPage.aspx";
                mainItem.ChildItems.Add(subItem);
            }

            // Added for every user after the admin entries, so it comes last in the menu.
            mainItem = new MenuItem();
            mainItem.Text = Resources.CSStrings.WAICS_UserManagement;
            mainItem.Value = "UserManagement";
            mainItem.ToolTip = Resources.CSStrings.WAICS_UserManagement;
            mainItem.Selectable = false;
            mainMenu.Items.Add(mainItem);

            if (bAdmin)
            {
                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_CreateUser;
                subItem.NavigateUrl = "~/Account/Register.aspx";
                subItem.Value = "CreateUser";
                mainItem.ChildItems.Add(subItem);

                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_UpdateAccount;
                subItem.NavigateUrl = "~/Account/UserManagement.aspx";
                subItem.Value = "UpdateAccount";
                mainItem.ChildItems.Add(subItem);
            }
            else
            {
                subItem = new MenuItem();
                subItem.Text = Resources.CSStrings.WAICS_ChangePassword;
                subItem.NavigateUrl = "~/Account/ChangePassword.aspx";
                subItem.Value = "ChangePassword";
                mainItem.ChildItems.Add(subItem);
            }
        }

        #endregion
    }
}
