/*
 * Edits or creates a user notification destination together with its email and SMS addresses.
 * Between postbacks the address list being edited lives in Session["CurrentAddresses"]. Page_Load
 * seeds it from the edited NotificationUser or clears it for a new one, and each add, edit and
 * delete handler reloads it, changes it, writes it back and rebinds the grid. On OK the name is
 * checked for clashes, the destination and its addresses are sent to the cell supervisor WCF
 * service, and on success the user returns to the destination list. Each service call opens and
 * closes its own channel using the address in Session["CellSupervisorWCFAddress"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using MelsaNix;

namespace CellSupervisor
{
    public partial class UserDestinationPage : CSBasePage
    {
        /// <summary>
        /// Destination being edited or created. It is fresh on each request and is replaced from
        /// session in edit mode.
        /// </summary>
        NotificationUser _userDestination = new NotificationUser();
        /// <summary>
        /// Working address list for the current request. It is usually replaced by the session copy
        /// before use.
        /// </summary>
        NotificationAddressCollection _addresses = new NotificationAddressCollection();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Placed before the postback check, so the grid gets this border color on every
            // request.
            gvAddresses.Attributes.Add("bordercolor", "#808080");

            if (this.Page.IsPostBack) return;
            if (!IsAuthenticated())
                Response.Redirect("~/Account/CustomLogin.aspx");

            // Edit mode casts the session destination to NotificationUser and seeds the session
            // address list from it.
            if (IsEdit())
            {
                SOLLETIXDestination dest = (SOLLETIXDestination)Session["SelectedDestination"];
                _userDestination = (NotificationUser)dest;
                _addresses = _userDestination.Addresses;
                Session["CurrentAddresses"] = _addresses;
                tbUserName.Text = _userDestination.Name;
                chxActive.Checked = _userDestination.Active;
            }
            else 
            {
                // Clearing both keys makes later handlers see a new destination with no addresses.
                Session["SelectedDestination"] = null;
                Session["CurrentAddresses"] = null;
                chxActive.Checked = true;
            }
            gvAddresses.DataSource = _addresses;
            gvAddresses.DataBind();
        }

        private bool IsAuthenticated()
        {
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
                return false;
            return true;
        }

        private bool IsEdit()
        {
            // Edit mode needs a destination in session and EditDestination=true in the query
            // string, in any letter case.
            string edit = Request.QueryString["EditDestination"];
            if (Session["SelectedDestination"] != null && edit != null && edit.ToUpper() == "TRUE")
                return true;
            return false;
        }

        protected void AddEmail_Clicked(object sender, EventArgs e)
        {
            // Empty input adds nothing.
            if (String.IsNullOrEmpty(tbEmail.Text)) return;

            // Starts from the session list when one exists. Otherwise the first address goes into
            // an empty collection, which then becomes the session list.
            _addresses.Clear();
            if (Session["CurrentAddresses"] != null)
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
            // New addresses start active and are tagged as email.
            NotificationAddress addr = new NotificationAddress(tbEmail.Text, true);
            addr.Type = SOLLETIXNotificationType.NOTIFY_EMAIL;
            _addresses.Add(addr);
            gvAddresses.DataSource = _addresses;
            gvAddresses.DataBind();
            Session["CurrentAddresses"] = _addresses;
            tbEmail.Text = string.Empty;
        }

        protected void AddSMS_Clicked(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(tbSMS.Text)) return;

            _addresses.Clear();
            if (Session["CurrentAddresses"] != null)
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
            NotificationAddress addr = new NotificationAddress(tbSMS.Text, true);
            // Follows the same steps as the email button, but the address is tagged as SMS.
            addr.Type = SOLLETIXNotificationType.NOTIFY_SMS;
            _addresses.Add(addr);
            gvAddresses.DataSource = _addresses;
            gvAddresses.DataBind();
            Session["CurrentAddresses"] = _addresses;
            tbSMS.Text = string.Empty;
        }

        protected void gvAddresses_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
                return;

            CheckBox chk = (CheckBox)e.Row.FindControl("chkActive");
            if (chk != null)
            {
                // The row's second data key value holds the address's active flag as text.
                // bool.Parse accepts only True or False, in any letter case, and throws on
                // anything else.
                string value = gvAddresses.DataKeys[e.Row.RowIndex].Values[1].ToString();
                bool active = bool.Parse(value);
                chk.Checked = active;
            }
        }

        protected void gvAddresses_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The grid must be rebound to show the chosen row in edit mode.
            gvAddresses.EditIndex = e.NewEditIndex;
            BindData();
        }

        protected void gvAddresses_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 leaves no row in edit mode.
            gvAddresses.EditIndex = -1;
            BindData();
        }

        protected void gvAddresses_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            GridViewRow row = gvAddresses.Rows[e.RowIndex];
            // The first data key value is the address Id, matched as text against each address in
            // the session list.
            string strId = gvAddresses.DataKeys[e.RowIndex].Values[0].ToString();

            CheckBox chk = (CheckBox)gvAddresses.Rows[e.RowIndex].FindControl("chkActive");
            if (Session["CurrentAddresses"] != null)
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
            bool modified = false;
            foreach (NotificationAddress addr in _addresses)
            {
                if (addr.Id.ToString() == strId)
                {
                    // In edit mode, the first control in the second cell is the text box holding
                    // the new display value.
                    TextBox tbDisplay = (TextBox)row.Cells[1].Controls[0];
                    addr.Display = tbDisplay.Text;
                    if (chk != null)
                        addr.Active = chk.Checked;
                    modified = true;
                    break;
                }
            }
            // The session list is written back only when an address with that Id was found.
            if (modified)
                Session["CurrentAddresses"] = _addresses;

            // Leaves edit mode and rebinds so the grid shows the updated list.
            gvAddresses.EditIndex = -1;
            BindData();
        }

        protected void gvAddresses_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            GridViewRow row = gvAddresses.Rows[e.RowIndex];
            string strId = gvAddresses.DataKeys[e.RowIndex].Values[0].ToString();

            if (Session["CurrentAddresses"] != null)
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
            // Removes the first address whose Id matches the row's key. An unknown Id leaves the
            // list unchanged.
            NotificationAddress addrToRemove = _addresses.FirstOrDefault(a => a.Id.ToString() == strId);
            if (addrToRemove != null)
            {
                _addresses.Remove(addrToRemove);
                Session["CurrentAddresses"] = _addresses;
            }
            BindData();
        }

        /// <summary>
        /// Binds the grid to the session address list, or to the current field when the session
        /// holds none.
        /// </summary>
        private void BindData()
        {
            if (Session["CurrentAddresses"] != null)
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
            gvAddresses.DataSource = _addresses;
            gvAddresses.DataBind();
        }

        /// <summary>
        /// An update saves the destination first. Only if that succeeds does it stamp every working
        /// address with the destination's Id, replace the destination's addresses on the service
        /// and store the destination back in session. A create takes the id returned by
        /// CreateDestination, and Guid.Empty counts as failure.
        /// </summary>
        private bool SaveUserDestination(NotificationUser dest, bool isUpdate)
        {
            if (Session["CellSupervisorWCFAddress"] == null)
                return false;

            bool bSaved = false;
            string address = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            if (factoryChannel != null)
            {
                if (isUpdate)
                {
                    bSaved = factoryChannel.UpdateUserDestination(dest);
                    if (bSaved)
                    {
                        foreach (NotificationAddress addr in _addresses)
                        {
                            addr.OwnerId = dest.Id;
                        }
                        factoryChannel.UpdateAddressesInUserDestination(dest.Id, _addresses);
                        Session["SelectedDestination"] = dest;
                    }
                }
                else
                {
                    Guid id = factoryChannel.CreateDestination(dest);
                    if (id != Guid.Empty)
                    {
                        foreach (NotificationAddress addr in dest.Addresses)
                        {
                            addr.OwnerId = id;
                        }
                        // A destination without addresses counts as saved as soon as it exists.
                        // Otherwise its addresses, now owned by the new id, must also be created.
                        // The count check comes first because CreateEmailsAndSMSsForDestination
                        // returns false for an empty list.
                        bSaved = dest.Addresses.Count == 0 || CreateEmailsAndSMSsForDestination(dest);
                    }
                }
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return bSaved;
        }

        protected void Ok_Clicked(object sender, EventArgs e)
        {
            bool isUpdate = false;
            // Update or create is decided by whether a destination is in session; Page_Load clears
            // it for a new one.
            if (Session["SelectedDestination"] != null)
            {
                isUpdate = true;
                SOLLETIXDestination dest = (SOLLETIXDestination)Session["SelectedDestination"];
                // Must be loaded before the name check, which compares against this destination's
                // Id.
                _userDestination = (NotificationUser)dest;
            }

            string name = tbUserName.Text.Trim();
            // A clash with another user destination stops here with a message. The edited
            // destination's own name is allowed.
            if (IsUserDestinationNameinUse(name))
            {
                lbMessage.Text = String.Format(Resources.CSStrings.WAICS_NameInUse, name);
                lbMessage.Visible = true;
                return;
            }
            lbMessage.Visible = false;
            _userDestination.Name = name;
            _userDestination.Active = chxActive.Checked;
            // Without a session address list, the destination keeps the addresses it already had.
            if (Session["CurrentAddresses"] != null)
            {
                _addresses = (NotificationAddressCollection)Session["CurrentAddresses"];
                _userDestination.Addresses = _addresses;
            }
            // On failure the page stays and shows the error; only a successful save redirects.
            if (!SaveUserDestination(_userDestination, isUpdate))
            {
                lbMessage.Text = Resources.CSStrings.WAICS_DestinationCreationFailed;
                lbMessage.Visible = true;
                return;
            }

            Response.Redirect("DestinationConfigPage.aspx");
        }

        protected void Cancel_Clicked(object sender, EventArgs e)
        {
            Response.Redirect("DestinationConfigPage.aspx");
        }

        private bool CreateEmailsAndSMSsForDestination(NotificationUser dest)
        {
            // Returns false without calling the service when there is no service address, no
            // destination or no addresses to create.
            if (Session["CellSupervisorWCFAddress"] == null || dest == null || dest.Addresses.Count == 0)
                return false;

            string address = (string)Session["CellSupervisorWCFAddress"];
            bool bCreated = false;
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            if (factoryChannel != null)
            {
                // Uses its own channel, separate from the one the caller still holds open.
                bCreated = factoryChannel.CreateEmailsAndSMSsForNotificationUser(dest);
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return bCreated;
        }

        private bool IsUserDestinationNameinUse(string name)
        {
            if (Session["CellSupervisorWCFAddress"] == null)
                return false;

            bool isUsed = false;
            string address = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            if (factoryChannel != null)
            {
                SOLLETIXDestination dest = factoryChannel.GetDestinationByName(name, SOLLETIXNotificationType.NOTIFY_USER);
                // A destination found under this name is a clash when creating. When editing it is
                // a clash only if its Id differs from the one being edited.
                if ((!IsEdit() && dest != null) ||
                    (IsEdit() && dest != null && dest.Id != _userDestination.Id))
                    isUsed = true;
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return isUsed;
        }
    }
}
