using System;
using System.Collections.Generic;
using System.ServiceModel;
using MelsaNix;
using System.Web.UI.WebControls;


namespace CellSupervisor
{
    /// <summary>
    /// Class used for Notification Group configuration
    /// </summary>
    public partial class GroupConfigPage : CSBasePage
    {
#region Private member variables
        private SOLLETIXNotificationGroupCollection _notificationGroups = new SOLLETIXNotificationGroupCollection();
        private SOLLETIXNotificationGroup _selectedGroup = null;
#endregion
#region Event Handlers
        /// <summary>
        /// Page load event handler
        /// \param sender
        /// \param e
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // if the session times out, we will be redirected 
            // to login page
            gvDestinations.Attributes.Add("bordercolor", "#808080");
            if (!this.Page.IsPostBack)
            {
                // redirect non-authenticated user to login page
                if (!IsAuthenticated())
                {
                    Response.Redirect(@"~/Account/CustomLogin.aspx");
                }

                LoadNotificationGroups();

                // update the listbox
                this.listBoxGroups.DataSource = this._notificationGroups;
                this.listBoxGroups.DataValueField = @"Id";
                this.listBoxGroups.DataTextField = @"GroupName";
                this.listBoxGroups.DataBind();

                // select the first group as default
                if (this._notificationGroups.Count > 0)
                {
                    _selectedGroup = _notificationGroups[0];
                    this.listBoxGroups.SelectedIndex = 0;
                    Session["SelectedGroup"] = this._selectedGroup;

                    this.PopulateDestination();
                }
            }
        }

        /// <summary>
        /// Edit group button event handler
        /// \param sender
        /// \param e
        /// </summary>
        protected void EditGroup_Clicked(object sender, EventArgs e)
        {
            if (Session["SelectedGroup"] != null)
            {
                string targetUrl = string.Format(@"NotificationGroupPage.aspx?EditGroup={0}", true);

                Response.Redirect(targetUrl);
            }
        }

        /// <summary>
        /// Add group button event handler
        /// \param sender
        /// \param e
        /// </summary>
        protected void AddGroup_Clicked(object sender, EventArgs e)
        {
            Session["SelectedGroup"] = null;

            string targetUrl = string.Format(@"NotificationGroupPage.aspx?EditGroup={0}", false);

            Response.Redirect(targetUrl);
        }

        /// <summary>
        /// Remove group button event handler
        /// \param sender
        /// \param e
        /// </summary>
        protected void RemoveGroup_Clicked(object sender, EventArgs e)
        {
            if (Session["SelectedGroup"] != null)
            {
                // get the selected group
                _selectedGroup = (SOLLETIXNotificationGroup)Session["SelectedGroup"];
                DeleteNotificationGroup();

                // clear the selection
                Session["SelectedGroup"] = null;
                _selectedGroup = null;

                // refresh the groups
                LoadNotificationGroups();

                // update the listbox
                this.listBoxGroups.DataSource = this._notificationGroups;
                this.listBoxGroups.DataValueField = @"Id";
                this.listBoxGroups.DataTextField = @"GroupName";
                this.listBoxGroups.DataBind();

                // repopulate destination
                this.PopulateDestination();
            }
        }

        /// <summary>
        /// List box OnSelectedIndexChanged event handler
        /// \param sender
        /// \param e
        /// </summary>
        protected void OnSelectedGroupChanged(object sender, EventArgs e)
        {
            ListItem selectedGroup = listBoxGroups.SelectedItem;
            if (selectedGroup != null)
            {
                LoadNotificationGroups();
                foreach (SOLLETIXNotificationGroup group in _notificationGroups)
                {
                    if (group.GroupName ==  selectedGroup.Text)
                    {
                        _selectedGroup = group;
                        break;
                    }
                }

                Session["SelectedGroup"] = this._selectedGroup;
            }
            else
            {
                _selectedGroup = null;
                Session["SelectedGroup"] = null;
            }

            PopulateDestination();
        }
#endregion
#region Utility Functions
        /// <summary>
        /// determine if the user is authenticated
        /// \param None
        /// \return true, if the user is authenticated; false, otherwise
        /// </summary>
        private bool IsAuthenticated()
        {
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load the notification groups from the database
        /// \param None
        /// \return true, if the operaiton is successful; false, otherwise
        /// </summary>
        private bool LoadNotificationGroups()
        {
            // check the session first to see if client IP is already provided
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            String tcpAddress = (String)Session["CellSupervisorWCFAddress"];

            // Get a reference to CellSupervisorWCFService on the remote host
            CellSupervisorWCFServiceProxy wcfProxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> channelFactory = wcfProxy.GetFactory(tcpAddress);

            ICellSupervisorWCFService proxy = channelFactory.CreateChannel();
            ((ICommunicationObject)proxy).Open();

            if (proxy != null)
            {
                _notificationGroups.Clear();
                _notificationGroups = proxy.GetNotificationGroups();

                foreach (SOLLETIXNotificationGroup group in _notificationGroups)
                {
                    group.Destination = proxy.GetDestinationsForGroup(group.Id);
                }
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return true;
        }

        /// <summary>
        /// Delete a notification group from database
        /// \param None
        /// \return true, if the operaiton is successful; false, otherwise
        /// </summary>
        private bool DeleteNotificationGroup()
        {
            if (_selectedGroup == null)
            {
                return false;
            }

            // check the session first to see if client IP is already provided
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            String tcpAddress = (String)Session["CellSupervisorWCFAddress"];

            bool success = false;

            // Get a reference to CellSupervisorWCFService on the remote host
            CellSupervisorWCFServiceProxy wcfProxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> channelFactory = wcfProxy.GetFactory(tcpAddress);

            ICellSupervisorWCFService proxy = channelFactory.CreateChannel();
            ((ICommunicationObject)proxy).Open();

            if (proxy != null)
            {
                success = proxy.DeleteNotificationGroup(_selectedGroup.Id);
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return success;
        }

        /// <summary>
        /// Populate destination for the selected group
        /// \param None
        /// </summary>
        private void PopulateDestination()
        {
            // convert the Destination collection to proper format
            SOLLETIXDestinationCollection destinations = new SOLLETIXDestinationCollection();
            if (_selectedGroup != null)
            {
                foreach (SOLLETIXDestination dest in _selectedGroup.Destination)
                {
                    destinations.Add(dest);
                }    
            }

            // update the gridview
            this.gvDestinations.DataSource = destinations;
            this.gvDestinations.DataBind();
        }
#endregion
    }
}
