using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using MelsaNix;

namespace CellSupervisor
{
    public partial class DestinationPage : CSBasePage
    {
        #region Private Member Variables
        private List<ASEPLCStatus> _availablePLCs =
            new List<ASEPLCStatus>();

        private SOLLETIXDestination _destination = 
            new SOLLETIXDestination();

        private bool _plcOn = true;
        #endregion
        #region Event Handlers
        /// <summary>
        /// Page load event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

                // get available plcs for selection
                if (Session["AvailablePLCs"] != null)
                {
                    _availablePLCs = Session["AvailablePLCs"] as List<ASEPLCStatus>;
                }
                else
                {
                    this.LoadAvailablePLCs();
                }

                // populate the plcs, in any case
                dpPLCs.DataSource = this._availablePLCs;
                dpPLCs.DataValueField = @"UniqueName";
                dpPLCs.DataTextField = @"UniqueName";
                dpPLCs.DataBind(); 

                // edit?
                if (this.IsEdit())
                {
                    this._destination = (SOLLETIXDestination)Session["SelectedDestination"];
                    this.InitializeControl(this._destination);
                }
                else
                {
                    Session["SelectedDestination"] = null;
                }

                // plc "on" trigger
                foreach (ListItem item in rbtnOn.Items)
                {
                    if (item.Text == @"On")
                    {
                        item.Selected = this._plcOn;
                    }
                    else
                    {
                        item.Selected = !this._plcOn;
                    }
                }

                // make sure the right control gets shown/hidden
                UpdateControlVisibility();
            }
        }

        /// <summary>
        /// Save destination button event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDestination_Clicked(object sender, EventArgs e)
        {
            bool valid = true;
            if (!this.IsEdit())
            {
                valid = this.ValidDestinationName();
            }

            if (!valid)
            {
                this.lbMessage.Text = Resources.CSStrings.WAICS_NameInUse;
                this.lbMessage.Visible = true;
                return;
            }

            // update the database
            bool wasSaved = this.SaveDestination();
            if (wasSaved)
            {
                this.lbMessage.Text = Resources.CSStrings.WAICS_DestinationCreationSuccess;
            }
            else
            {
                this.lbMessage.Text = Resources.CSStrings.WAICS_DestinationCreationFailed;
            }

            // show the message
            this.lbMessage.Visible = true;

            // redirect to destination config page once saved; a failed save stays here to show its message
            if (wasSaved)
            {
                Response.Redirect(@"DestinationConfigPage.aspx");
            }
        }

        protected void CancelDestination_Clicked(object sender, EventArgs e)
        {
            Response.Redirect(@"DestinationConfigPage.aspx");
        }

        protected void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateControlVisibility();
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
        /// determine if the process is edit
        /// </summary>
        /// <returns>true, if edit; false otherwise</returns>
        private bool IsEdit()
        {
            string edit = Request.QueryString[@"EditDestination"];
            if ((Session["SelectedDestination"] != null)
                && (edit != null)
                && (edit.ToUpper() == @"TRUE"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// populate the controls using the specified destination
        /// </summary>
        /// <param name="dest"></param>
        private void InitializeControl(SOLLETIXDestination dest)
        {
            if (dest == null)
            {
                return;
            }

            this.destName.Text = this._destination.Name;
        }

        private bool LoadAvailablePLCs()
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
                _availablePLCs.Clear();
                ASEPLCStatusCollection collection = proxy.GetPLCStatus();

                foreach (ASEPLCStatus status in collection)
                {
                    string valueType = status.ValueType.ToUpper();
                    if (valueType == @"BOOLEAN")
                    {
                        string name = status.UniqueName;
                        if (string.IsNullOrEmpty(name))
                        {
                            status.UniqueName = status.Name;
                        }

                        _availablePLCs.Add(status);
                    }
                }
                Session["AvailablePLCs"] = _availablePLCs;
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return true;
        }

        /// <summary>
        /// Retrieve the ASEPLCStatus for the specified PLC
        /// \param String Unique Name
        /// \return the ASEPLCStatus, if found; null, otherwise
        /// </summary>
        private ASEPLCStatus GetPLCStatus(string uniqueName)
        {
            if (Session["AvailablePLCs"] != null)
            {
                _availablePLCs = Session["AvailablePLCs"] as List<ASEPLCStatus>;
            }

            foreach (ASEPLCStatus status in _availablePLCs)
            {
                if (status.UniqueName == uniqueName)
                    return status;
            }

            return null;    
        }

        private bool SaveDestination()
        {
            // check the session first to see if client IP is already provided
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }

            // parse the destination info
            string destName = this.destName.Text.Trim();
            string destType = this.rbtnDestType.SelectedItem.Text;
            string emailOrPhone = this.email.Text.Trim();

            String tcpAddress = (String)Session["CellSupervisorWCFAddress"];

            // Get a reference to CellSupervisorWCFService on the remote host
            CellSupervisorWCFServiceProxy wcfProxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> channelFactory = wcfProxy.GetFactory(tcpAddress);

            ICellSupervisorWCFService proxy = channelFactory.CreateChannel();
            ((ICommunicationObject)proxy).Open();

            bool success = false;
            Guid destId = Guid.Empty;

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return success;
        }

        private bool ValidDestinationName()
        {
            // check the session first to see if client IP is already provided
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }

            bool isValid = true;
            String tcpAddress = (String)Session["CellSupervisorWCFAddress"];

            // Get a reference to CellSupervisorWCFService on the remote host
            CellSupervisorWCFServiceProxy wcfProxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> channelFactory = wcfProxy.GetFactory(tcpAddress);

            ICellSupervisorWCFService proxy = channelFactory.CreateChannel();
            ((ICommunicationObject)proxy).Open();

            if (proxy != null)
            {
                string name = this.destName.Text.Trim();

                SOLLETIXDestinationCollection collection = proxy.GetAllTypesDestinations();
                foreach (SOLLETIXDestination dest in collection)
                {
                    if (dest.Name == name)
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            // close the channel
            ((ICommunicationObject)proxy).Close();
            channelFactory.Close();

            return isValid;
        }

        private void UpdateControlVisibility()
        {
            string destType = rbtnDestType.SelectedItem.Text;

            if (destType == "Email")
            {
                this.emailLabel.Text = Resources.CSStrings.WAICS_EmailAddress;
                this.email.Visible = true;
                this.dpPLCs.Visible = false;
                this.rbtnOn.Visible = false;
            }
            else if (destType == "SMS")
            {
                this.emailLabel.Text = Resources.CSStrings.WAICS_PhoneNumber;
                this.email.Visible = true;
                this.dpPLCs.Visible = false;
                this.rbtnOn.Visible = false;
            }
            else
            {
                this.emailLabel.Text = Resources.CSStrings.WAICS_PLCItem;
                this.email.Visible = false;
                this.dpPLCs.Visible = true;
                this.rbtnOn.Visible = true;
            }
        }
        #endregion
    }
}
