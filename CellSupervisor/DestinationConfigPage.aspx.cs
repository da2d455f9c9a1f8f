using System;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.ServiceModel;
using MelsaNix;

namespace CellSupervisor
{
    public partial class DestinationConfigPage : CSBasePage
    {
        #region Private Member Variables

        private SOLLETIXDestinationCollection _destinations = 
            new SOLLETIXDestinationCollection();

        // the selection
        private SOLLETIXDestination _selectedDestination = null;

        private List<string> _details = new List<string>();

        #endregion

        #region Event Handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // if the session times out, we will be redirected 
            // to login page
            if (!this.Page.IsPostBack)
            {
                // redirect non-authenticated user to login page
                if (!IsAuthenticated())
                {
                    Response.Redirect(@"~/Account/CustomLogin.aspx");
                }

                bool isPLC = IsPLC();
                foreach (ListItem item in rbtnDestType.Items)
                {
		            if (item.Value == @"PLC")
		            {
		            	item.Selected = isPLC;
		            }
		            else
		            {
		            	item.Selected = !isPLC;
		            }
                }

                // Load available destination from service
                LoadAvailableDestination();

                // populate the destination list box and the details list box
                PopulateDestinations();
            }
        }

        protected void EditDestination_Clicked(object sender, EventArgs e)
        {
            if (Session["SelectedDestination"] != null)
            {
                string targetUrl = string.Empty;
                if (IsPLC())
                {
                    targetUrl = string.Format(@"PLCDestinationPage.aspx?EditDestination={0}", true);
                }
                else
                {
                    targetUrl = string.Format(@"UserDestinationPage.aspx?EditDestination={0}", true);
                }

                Response.Redirect(targetUrl);
            }
        }

        protected void AddDestination_Clicked(object sender, EventArgs e)
        {
            Session["SelectedDestination"] = null;

            string targetUrl = string.Empty;
            if (IsPLC())
            {
                targetUrl = string.Format(@"PLCDestinationPage.aspx?EditDestination={0}", false);
            }
            else
            {
                targetUrl = string.Format(@"UserDestinationPage.aspx?EditDestination={0}", false);
            }

            Response.Redirect(targetUrl);
        }

        protected void RemoveDestination_Clicked(object sender, EventArgs e)
        {
            if (Session["SelectedDestination"] != null)
            {
                // get the selected destination
                _selectedDestination = (SOLLETIXDestination)Session["SelectedDestination"];
                DeleteDestination(_selectedDestination.Id, _selectedDestination.Type);

                Session["SelectedDestination"] = null;
                _selectedDestination = null;

                // refresh the availalbe destinations
                LoadAvailableDestination();

                // repopulate the destination and the details list box
                this.listBoxDestinations.DataSource = this._destinations;
                this.listBoxDestinations.DataValueField = @"Id";
                this.listBoxDestinations.DataTextField = @"Name";
                this.listBoxDestinations.DataBind();

                // refresh details
                PopulateDetails();
            }
        }

        /// <summary>
        /// Event handler for rbtnDestType OnSelectionChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSelectionChanged(object sender, EventArgs e)
        {
            foreach (ListItem item in rbtnDestType.Items)
            {
                if (item.Selected)
                {
                    Session["DestinationType"] = item.Value;
                    break;
                }
            }

            LoadAvailableDestination();
            PopulateDestinations();
        }

        /// <summary>
        /// Event handler for List box OnSelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSelectedDestinationChanged(object sender, EventArgs e)
        {
            ListItem selectedDestination = listBoxDestinations.SelectedItem;
            if (selectedDestination != null)
            {
                LoadAvailableDestination();
                foreach (SOLLETIXDestination dest in this._destinations)
                {
                    if (dest.Name == selectedDestination.Text)
                    {
                        _selectedDestination = dest;
                        break;
                    }
                }

                Session["SelectedDestination"] = this._selectedDestination;
            }
            else
            {
                _selectedDestination = null;
                Session["SelectedDestination"] = null;
            }

            PopulateDetails();
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// determine if the user is authenticated
        /// </summary>
        /// <returns>true, if the user is authenticated; false, otherwise</returns>
        private bool IsAuthenticated()
        {
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Load the available destinations of the selected type from the service
        /// \return true, if the service address is known; false, otherwise
        /// </summary>
        private bool LoadAvailableDestination()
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
                _destinations.Clear();

                if (IsPLC())
                {
                    _destinations = proxy.GetAllPLCDestinations();
                }
                else
                {
                    _destinations = proxy.GetAllUserDestinations();

                    // for user destinations, retrieve the address info
                    NotificationUser user = null;
                    foreach (SOLLETIXDestination dest in _destinations)
                    {
                        user = (NotificationUser)dest;
                        if (user != null)
                        {
                            user.Addresses = proxy.GetEmailsAndSMSsForNotificationUser(user);
                        }
                    }

                }
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return true;
        }

        /// <summary>
        /// Delete a destination
        /// \param destId Id of the destination to be deleted
        /// \param type type of the destination to be deleted
        /// \return true, if the destination is removed successfully; false, otherwise
        /// </summary>
        private bool DeleteDestination(Guid destId, SOLLETIXNotificationType type)
        {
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
                success = proxy.DeleteDestination(destId, type);
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return success;
        }

        private bool IsPLC()
        {
            bool isPLC = false;

            if (Session["DestinationType"] == null)
            {
                Session["DestinationType"] = @"User";
            }
            else
            {
                isPLC = ((string)Session["DestinationType"]) == @"PLC";
            }
            return isPLC;
        }

        private void PopulateDestinations()
        {
            // populate the destination box
            this.listBoxDestinations.DataSource = this._destinations;
            this.listBoxDestinations.DataValueField = @"Id";
            this.listBoxDestinations.DataTextField = @"Name";
            this.listBoxDestinations.DataBind();

            // select the first item as default; with an empty list nothing is selected
            Session["SelectedDestination"] = null;
            if (this._destinations.Count > 0)
            {
                _selectedDestination = _destinations[0];
                this.listBoxDestinations.SelectedIndex = 0;
                Session["SelectedDestination"] = this._selectedDestination;
            }

            PopulateDetails();
        }

        /// <summary>
        /// populate the details for currently selected item
        /// </summary>
        private void PopulateDetails()
        {
            // populate the details for the selected item
            _details.Clear();
            if (_selectedDestination != null)
            {
                SOLLETIXNotificationType type = _selectedDestination.Type;

                if (type == SOLLETIXNotificationType.NOTIFY_USER)
                {
                    NotificationUser user = (NotificationUser)_selectedDestination;
                    if (user != null)
                    {
                        foreach (NotificationAddress address in user.Addresses)
                        {
                            if (address.Active == true)
                            {
                                _details.Add(address.Display);
                            }
                        }
                    }
                }
                else if (type == SOLLETIXNotificationType.NOTIFY_PLC)
                {
                    NotificationPLC plc = (NotificationPLC)_selectedDestination;
                    if (plc != null)
                    {
                        _details.Add(plc.PLCName + " " + plc.On.ToString());
                    }
                }
            }

            this.listBoxDestDetails.DataSource = this._details;
            this.listBoxDestDetails.DataBind();
        }
        #endregion
    }
}
