/*
 * Lets the signed-in user set a new password through the configuration service whose address is
 * held in the session. Page_Load sends anonymous users to the login page on first load and shows
 * their name. OnChangePassword checks the validators and the identity again, then calls
 * ResetPassword, which opens a channel for the one request and closes it.
 */
using System;
using System.ServiceModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CellSupervisor
{
    public partial class ChangePassword : CSBasePage
    {
        /// <summary>
        /// Filled only on the first load. Each request gets a new page instance, so the field is
        /// empty on postbacks and OnChangePassword reads the identity again.
        /// </summary>
        private string _username = string.Empty;

        #region event funcs
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if(!IsAuthenticated())
                {
                    // The one-argument Redirect ends the response, so the name below is not set
                    // for anonymous users.
                    Response.Redirect("~/Account/CustomLogin.aspx");
                }
                _username = Page.User.Identity.Name;
                this.UserName.Text = _username;
            }
        }

        private bool IsAuthenticated()
        {
            // An empty identity name is treated as not signed in.
            if(string.IsNullOrEmpty(Page.User.Identity.Name))
            {
                return false;
            }
            return true;
        }

        protected void OnChangePassword(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            if (!IsAuthenticated())
            {
                Response.Redirect("~/Account/CustomLogin.aspx");
                return;
            }
            string username = Page.User.Identity.Name;
            string newPassword = NewPassword.Text.Trim();

            // Only the failure case sets a message here.
            if (!ResetPassword(username, newPassword))
            {
                FailureText.Text = Resources.CSStrings.WAICS_PasswordChangeFailed;
            }
        }

        protected void OnCancel(object sender, EventArgs e)
        {
            Response.Redirect("~/Main/DetailsPage.aspx");
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns the service's result, or false when no service address is in the session. The
        /// channel and its factory are closed after the call.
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

            bool isReset = channel.ResetPassword(username, newPassword);

            ((IClientChannel)channel).Close();
            factory.Close();
            return isReset;
        }

        #endregion

    }
}
