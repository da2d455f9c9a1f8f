/*
 * Edits or creates a PLC notification destination. On the first load it fills a list with the
 * boolean PLC signals from the cell supervisor WCF service, cached in Session["AvailablePLCs"],
 * and in edit mode it prefills the form from the NotificationPLC held in
 * Session["SelectedDestination"]. Page fields are rebuilt on every request, so the OK handler
 * reads the edited destination from session again before it checks the name and saves. Each
 * service call opens its own channel from the address in Session["CellSupervisorWCFAddress"] and
 * closes it afterward. With no address in session, loading gives an empty list, the name check
 * finds no clash and saving reports failure.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using MelsaNix;

namespace CellSupervisor
{
    public partial class PLCDestinationPage : CSBasePage
    {
        /// <summary>
        /// Destination being edited or created. It is a new empty instance on each request and is
        /// replaced from session in edit mode.
        /// </summary>
        private NotificationPLC _plcDestination = new NotificationPLC();
        /// <summary>
        /// Boolean PLC signals shown in the list box. Once loaded, this field and
        /// Session["AvailablePLCs"] point to the same list.
        /// </summary>
        private List<ASEPLCStatus> _availablePLCs = new List<ASEPLCStatus>();
        /// <summary>
        /// List position to select after binding. It stays 0 for a new destination or when the
        /// edited PLC is not found.
        /// </summary>
        private int _selectedIndex = 0;
        /// <summary>
        /// Starting On/Off radio choice; it is true so that a new destination starts as On.
        /// </summary>
        private bool _plcOn = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup happens only on the first GET. On postbacks the controls keep their state
            // through view state, and these fields stay at their defaults.
            if (this.Page.IsPostBack) return;
            
            // An empty identity name counts as not signed in. Redirect ends the response here, so
            // nothing below runs.
            if (!IsAuthenticated())
                Response.Redirect("~/Account/CustomLogin.aspx");

            // Reuses the list cached by an earlier visit in this session instead of asking the
            // service again.
            if (Session["AvailablePLCs"]!=null)
            {
                _availablePLCs = Session["AvailablePLCs"] as List<ASEPLCStatus>;
            }
            else
                LoadAvailablePLCs();

            if (IsEdit())
            {
                // The stored base destination is cast down to NotificationPLC, so edit mode
                // requires a PLC destination in session.
                SOLLETIXDestination dest = (SOLLETIXDestination)Session["SelectedDestination"];
                _plcDestination = (NotificationPLC)dest;
                tbName.Text = _plcDestination.Name;
                chxActive.Checked = _plcDestination.Active;
                // Finds where the edited PLC sits in the cached list so the list box opens on it.
                _selectedIndex = GetSelectedPLCStatusIndex(_plcDestination.UniqueName);
                _plcOn = _plcDestination.On;
            }
            else
            {
                // Clears any destination left from an earlier edit. IsEdit then stays false, and
                // later handlers treat the page as a create.
                Session["SelectedDestination"] = null;
                chxActive.Checked = true;
            }

            listBoxPLCs.DataSource = _availablePLCs;
            listBoxPLCs.DataValueField = "UniqueName";
            listBoxPLCs.DataTextField = "UniqueName";
            listBoxPLCs.DataBind();
            // With no service address in session the list is empty and no item is selected.
            if (_availablePLCs.Count > 0)
            {
                listBoxPLCs.SelectedIndex = _selectedIndex;
            }

            // Selects the item whose text is On when _plcOn is true, and every other item
            // otherwise. For example, with items On and Off and _plcOn false, only Off ends up
            // selected.
            foreach (ListItem item in rbtnOn.Items)
            {
                if (item.Text == "On")
                    item.Selected = _plcOn; 
                else
                    item.Selected = !_plcOn;
            }
        }

        private bool IsAuthenticated()
        {
            // A user counts as authenticated whenever the identity carries a non-empty name.
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
                return false;
            return true;
        }

        private bool IsEdit()
        {
            // Edit mode needs both a destination in session and EditDestination=true in the query
            // string, in any letter case. Either one alone means create.
            string edit = Request.QueryString["EditDestination"];
            if (Session["SelectedDestination"] != null && edit != null && edit.ToUpper()  == "TRUE")
                return true;
            return false;
        }

        private bool SaveDestination()
        {
            if (Session["CellSupervisorWCFAddress"] == null)
                return false;

            // Builds a channel from the session's service address. The channel and its factory are
            // closed again before returning.
            string address = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            bool wasSaved = false;
            Guid destinationId = Guid.Empty;
            if (IsEdit())
            {
                    // Update reports success directly as a bool.
                    wasSaved = factoryChannel.UpdatePLCDestination(_plcDestination);
            }
            else
            {
                    // Create reports success through the returned id, where Guid.Empty means
                    // nothing was created. The id is also stored on the local object.
                    destinationId = factoryChannel.CreateDestination(_plcDestination);
                    _plcDestination.Id = destinationId;
                    wasSaved = destinationId != Guid.Empty;
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return wasSaved;
        }

        protected void CopyName_Clicked(object sender, EventArgs e)
        {
            // Nothing is copied until a PLC is selected. The name becomes the PLC's unique name
            // plus the chosen state, so PLC Pump1 with On gives Pump1_On.
            if (String.IsNullOrEmpty(listBoxPLCs.SelectedValue)) return;

            tbName.Text = listBoxPLCs.SelectedValue + "_" + rbtnOn.SelectedItem.Text;
        }

        protected void Ok_Clicked(object sender, EventArgs e)
        {
            // Page fields start fresh on each postback, so the edited destination is reloaded from
            // session. This must happen before the name check, which compares against its Id.
            if (IsEdit())
            {
                SOLLETIXDestination dest = (SOLLETIXDestination)Session["SelectedDestination"];
                _plcDestination = (NotificationPLC)dest;
            }

            string name = tbName.Text.Trim();
            // A name held by another PLC destination stops the save. In edit mode the
            // destination's own current name does not count as a clash.
            if (IsPLCDestinationNameinUse(name))
            {
                lbMessage.Text = String.Format(Resources.CSStrings.WAICS_NameInUse, name);
                lbMessage.Visible = true;
                return;
            }

            // With no radio item selected, the destination is saved as Off.
            bool isOn = false;
            if (rbtnOn.SelectedItem != null)
            {
                if (rbtnOn.SelectedItem.Text == "On")
                    isOn = true;
                else
                    isOn = false;
            }

            // The trimmed text becomes both the PLC name and the destination name.
            _plcDestination.PLCName= tbName.Text.Trim();
            _plcDestination.Name = tbName.Text.Trim();
            _plcDestination.UniqueName = listBoxPLCs.SelectedValue;
            _plcDestination.On = isOn;
            _plcDestination.Active = chxActive.Checked;
            // Returns false both when the service reports failure and when no service address is
            // in session.
            bool wasSaved = SaveDestination();
            if (wasSaved)
                lbMessage.Text = Resources.CSStrings.WAICS_DestinationCreationSuccess;
            else
                lbMessage.Text = Resources.CSStrings.WAICS_DestinationCreationFailed;
            lbMessage.Visible = true;

            // A failed save stays on this page to show its message; a saved one shows in the list.
            if (wasSaved)
                Response.Redirect("DestinationConfigPage.aspx");
        }

        protected void Cancel_Clicked(object sender, EventArgs e)
        {
            Response.Redirect("DestinationConfigPage.aspx");
        }

        /// <summary>
        /// Fetches all PLC statuses and keeps only those whose ValueType is BOOLEAN in any letter
        /// case, then caches the result in session for later loads. It returns false only when no
        /// service address is set.
        /// </summary>
        private bool LoadAvailablePLCs()
        {
            if (Session["CellSupervisorWCFAddress"] == null)
                return false;

            string address = (string)Session["CellSupervisorWCFAddress"];
            CellSupervisorWCFServiceProxy proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> factory = proxy.GetFactory(address);
            ICellSupervisorWCFService factoryChannel = factory.CreateChannel();
            ((IClientChannel)factoryChannel).Open();

            if (factoryChannel != null)
            {
                _availablePLCs.Clear();
                ASEPLCStatusCollection plcStatus = factoryChannel.GetPLCStatus();
                foreach (ASEPLCStatus status in plcStatus)
                {
                    string valueType = status.ValueType.ToUpper();
                    if (valueType != "BOOLEAN") continue;
                    string uniqueName = status.UniqueName;
                    // A status without a unique name falls back to its Name. The list box binds
                    // both value and text to UniqueName, so such statuses still appear.
                    if (String.IsNullOrEmpty(uniqueName)) status.UniqueName = status.Name;
                    _availablePLCs.Add(status);
                }
                Session["AvailablePLCs"] = _availablePLCs;
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return true;
        }

        /// <summary>
        /// Looks up a status by unique name, in the session cache or in the current field if
        /// nothing is cached. Returns null when none matches.
        /// </summary>
        private ASEPLCStatus GetPLCStatus(string uniqueName)
        {
            if (Session["AvailablePLCs"] != null)
                _availablePLCs = Session["AvailablePLCs"] as List<ASEPLCStatus>;

            foreach (ASEPLCStatus status in _availablePLCs)
            {
                if (status.UniqueName == uniqueName)
                    return status;
            }
            return null;
        }

        /// <summary>
        /// Gives the zero-based position of the matching status, for example 2 for C in the list A,
        /// B, C. A name that is not found yields 0, the first entry.
        /// </summary>
        private int GetSelectedPLCStatusIndex(string uniqueName)
        {
            if (Session["AvailablePLCs"] != null)
                _availablePLCs = Session["AvailablePLCs"] as List<ASEPLCStatus>;

            int index = 0;
            foreach (ASEPLCStatus status in _availablePLCs)
            {
                if (status.UniqueName == uniqueName)
                    return index;
                index ++;
            }
            return 0;
        }

        private bool IsPLCDestinationNameinUse(string name)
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
                SOLLETIXDestination dest = factoryChannel.GetDestinationByName(name, SOLLETIXNotificationType.NOTIFY_PLC);
                // A destination found under this name is a clash when creating. When editing it is
                // a clash only if its Id differs from the one being edited, so keeping the current
                // name is allowed.
                if ((!IsEdit() && dest != null) ||
                    (IsEdit() && dest != null && dest.Id != _plcDestination.Id))
                    isUsed = true;
            }
            ((IClientChannel)factoryChannel).Close();
            factory.Close();

            return isUsed;
        }
    }
}
