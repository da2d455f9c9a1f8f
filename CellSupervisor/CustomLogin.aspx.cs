/*
 * Checks a user name and password against the configuration service. On success it issues a forms
 * authentication cookie and sends the user to the details page.
 */
using System;
using System.Security.Principal;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CellSupervisor
{
    public partial class CustomLogin : CSBasePage
    {
        #region event funcs
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The validators must pass first. A failed check shows a fixed English message rather than
        /// a resource string.
        /// </summary>
        protected void OnSubmitClick(object sender, System.EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            string username = UserName.Text.Trim();
            // Both fields are trimmed before the check, so leading or trailing spaces in a
            // password are not sent.
            string password = Password.Text.Trim();

            if (!IsUserValid(username, password))
            {
                FailureText.Text = "Login Failed!";
                return;
            }

            // false makes this a session cookie that is not kept after the browser closes.
            FormsAuthentication.SetAuthCookie(username, false);

            Response.Redirect("~/Main/DetailsPage.aspx");

        }
        #endregion
        #region private methods

        /// <summary>
        /// Returns the service's verdict. With no service address in the session, the login fails.
        /// </summary>
        private bool IsUserValid(string username, string password)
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

            bool valid = channel.CheckUserPassword(username, password);

            ((IClientChannel)channel).Close();
            factory.Close();

            return valid;
        }

        #endregion
    }
}
