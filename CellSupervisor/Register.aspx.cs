/*
 * Creates a user account and its roles through the configuration service at the address held in
 * the session, for an application name fixed to "CellSupervisor". Page_Load sends anonymous
 * visitors to the login page. Server validators reject a name already in use and passwords under
 * six characters. OnCreateUserClick then creates the user and, only if that succeeds, assigns the
 * roles ticked in the check box list. Each service helper opens its own channel and factory for
 * one call and closes them afterwards.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CellSupervisor
{
    public partial class Register : CSBasePage
    {
        /// <summary>
        /// Sent with every service call so users and roles are scoped to this application.
        /// </summary>
        private string _applicationName = "CellSupervisor";

        #region event funcs
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included.
            if(!IsAuthenticated())
            {
                Response.Redirect("~/Account/CustomLogin.aspx");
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

        protected void OnCreateUserClick(object sender, EventArgs e)
        {
            // The navigation menu lives on the master page. It is rebuilt before the validity
            // check, so this happens even when validation fails.
            Menu mainMenu = (Menu)Page.Master.FindControl("NavigationMenu");
            if (mainMenu != null)
            {
                this.ReBuildMenus(mainMenu);
            }

            if (!Page.IsValid)
            {
                return;
            }
            string username = UserName.Text.Trim();
            string password = Password.Text.Trim();
            string email = Email.Text.Trim();

            bool created = CreateUser(username, password, email);
            string message = string.Empty;

            if (created)
            {
                // Maps each ticked item to a role name. E.g. Admin and Integrator ticked gives
                // [Administrator, SystemIntegrator], and nothing ticked gives [Everybody].
                List<string> roles = new List<string> ();

                if (CBAdmin.Selected)
                {
                    roles.Add("Administrator");
                }
                if (CBUser.Selected)
                {
                    roles.Add("Everybody");
                }
                if (CBIntegrator.Selected)
                {
                    roles.Add("SystemIntegrator");
                }
                if (roles.Count == 0)
                {
                    roles.Add("Everybody");
                }
                // The message depends only on whether the user was created.
                message = Resources.CSStrings.WAICS_UserCreateSuccess;
                AddRolesToUser(username, roles);
            }
            else
            {
                message = Resources.CSStrings.WAICS_UserCreateFailed;
            }
            lbMessage.Text = message;
            lbMessage.Visible = true;
        }

        /// <summary>
        /// Server-side validator: the name is valid only when the service reports it as unused.
        /// </summary>
        protected void UsernameValidate(object source, ServerValidateEventArgs args)
        {
            string username = args.Value;

            args.IsValid = !IsUsernameUsed(username);
        }

        protected void PasswordValidate(object source, ServerValidateEventArgs args)
        {
            // Counts the value as posted. A password of exactly six characters passes, and one of
            // five fails.
            args.IsValid = args.Value.Length >= 6;
        }


        #endregion
        #region private methods

        /// <summary>
        /// With no service address, the name counts as used, so the validator rejects it.
        /// </summary>
        private bool IsUsernameUsed(string username)
        {
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return true;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            bool used = channel.IsUserNameUsed(username, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return used;
        }

        /// <summary>
        /// Returns the service's result for creating the user under this application.
        /// </summary>
        private bool CreateUser(string username, string password, string email)
        {
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return true;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            bool added = channel.CreateUser(username, password, email, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return added;
        }

        private bool AddRolesToUser(string username, List<string> roles)
        {
            // Should not be the case.
            if (Session["ConfigManagerWCFAddress"] == null)
            {
                return true;
            }
            string serviceAddress = (string)Session["ConfigManagerWCFAddress"];

            ConfigServiceProxy configService = new ConfigServiceProxy();
            var factory = configService.GetFactory(serviceAddress);
            var channel = factory.CreateChannel();
            ((IClientChannel)channel).Open();

            bool added = channel.AddRolesToUser(username, roles, _applicationName);

            ((IClientChannel)channel).Close();
            factory.Close();

            return added;
        }

        #endregion
    }

}
