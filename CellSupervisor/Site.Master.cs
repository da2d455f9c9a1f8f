/*
 * Master page shared by the site's pages. It labels the language buttons, and on the first
 * authenticated GET it loads the user's CellSupervisor privilege keys from the WCF service into
 * Session["PrivilegeKeys"]. The config link later reads those keys to pick its target. It also
 * handles language switching and sign-out.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using MelsaNix;

namespace CellSupervisor
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fixed labels, each written in its own language, set on every request rather than
            // taken from resources.
            btnSetEnglish.Text = "English";
            btnSetSpanish.Text = "Español";

            if (!this.Page.IsPostBack && IsAuthenticated())
            {
                LoadUserAccessPrivileges();
                LoginStatus stat = this.HeadLoginView.FindControl("HeadLoginStatus") as LoginStatus;
                if (stat != null)
                {
                    stat.LogoutText = Resources.CSStrings.WAICS_LogOut;
                    stat.LoginText = Resources.CSStrings.WAICS_LogIn;
                }
                lbtnToConfigMgr.Visible = true;
            }
        }

        private bool IsAuthenticated()
        {
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
                return false;
            return true;
        }

        private void LoadUserAccessPrivileges()
        {
            // Without a service address in session, no privileges are loaded and PrivilegeKeys
            // keeps whatever it held before.
            if (this.Session["CellSupervisorWCFAddress"] == null)
                return;

            string address = (string)this.Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            if (factoryChannel != null)
            {
                string name = this.Page.User.Identity.Name;
                System.Collections.Generic.List<string> privilegeKeys = factoryChannel.GetAllUserAccessPrivileges(name, "CellSupervisor");
                this.Session["PrivilegeKeys"] = privilegeKeys;
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();
        }

        protected void RequestLanguageChange_Click(object sender, EventArgs e)
        {
            LinkButton lb = sender as LinkButton;
            this.Session["LanguageCode"] = lb.CommandArgument;
            // Stores the button's CommandArgument as the language code, then runs the current page
            // again on the server within the same request.
            Server.Transfer(Request.Path);
        }

        protected void LogOut_Clicked(object sender, EventArgs args)
        {
            FormsAuthentication.SignOut();
            // Ends the forms-authentication sign-in and redirects to the configured login page.
            FormsAuthentication.RedirectToLoginPage();
        }

        protected void ToConfigManager_Click(object sender, EventArgs e)
        {
            bool bManageGeneralConfig = false;

            // Users whose session holds the edit_system_configuration key go to general
            // configuration. Anyone else, including a session with no keys loaded, goes to the
            // change-password page.
            if (this.Session["PrivilegeKeys"] != null)
            {
                System.Collections.Generic.List<string> privilegeKeys = (System.Collections.Generic.List<string>)this.Session["PrivilegeKeys"];
                bManageGeneralConfig = privilegeKeys.Any(k => k == "edit_system_configuration");
            }
            if (bManageGeneralConfig)
                this.Response.Redirect("~/Config/GeneralConfigPage.aspx");
            else
                this.Response.Redirect("~/Account/ChangePassword.aspx");
        }
    }
}
