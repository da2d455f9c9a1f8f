/*
 * Creates a new notification or edits an existing one, and lets the user pick which groups, user
 * destinations and PLC destinations it reaches. On the first request the name and summary boxes
 * are filled from the notification kept in session state, but only when the query string asks for
 * edit mode. The destination tree is built level by level as nodes expand, and each expansion
 * reloads the available groups and destinations from a WCF service whose address is held in
 * session state. Saving re-reads the checked tree nodes, checks that the name is free, then
 * updates or creates the notification through the service and redirects to the configuration page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelsaNix;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace CellSupervisor
{
    public class NotificationPage : CSBasePage
    {
        protected ScriptManager ScriptManager1;
        protected UpdatePanel upNotification;
        protected RequiredFieldValidator NReq;
        protected AjaxControlToolkit.ValidatorCalloutExtender NReqE;
        protected Label lbMessage;
        protected Label lbNotificationName;
        protected TextBox notificationName;
        protected Label lbSummary;
        protected TextBox tbSummary;
        protected Label lbIncludeDestination;
        protected TreeView tvDestination;
        protected Button btnSave;
        protected Button btnCancel;

        /// <summary>
        /// Starts as a new empty notification, so a create request shows its default name and
        /// description; edit loads and saves replace it with the session copy.
        /// </summary>
        protected SOLLETIXNotification _notification = new SOLLETIXNotification();
        /// <summary>
        /// User and PLC destinations are kept in separate lists so GetDestinationsByName can search
        /// by type; LoadAvailableDestinations refills both.
        /// </summary>
        protected SOLLETIXDestinationCollection _availableUserDestinations = new SOLLETIXDestinationCollection();
        protected SOLLETIXDestinationCollection _availablePLCDestinations = new SOLLETIXDestinationCollection();
        protected SOLLETIXNotificationGroupCollection _availableGroups = new SOLLETIXNotificationGroupCollection();
        /// <summary>
        /// The selected collections are filled while PopulateDestinations marks items already
        /// linked, and rebuilt from the checked nodes before SaveNotification sends them.
        /// </summary>
        protected SOLLETIXNotificationGroupCollection _selectedGroups = new SOLLETIXNotificationGroupCollection();
        protected SOLLETIXDestinationCollection _selectedDestinations = new SOLLETIXDestinationCollection();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are set only on the first request; on postbacks the text boxes keep the
            // values the user typed.
            if (!IsPostBack)
            {
                if (!IsAuthenticated())
                {
                    Response.Redirect("~/Account/CustomLogin.aspx");
                }

                // If edit mode is not confirmed, the session entry is cleared, so
                // PopulateDestinations, SaveNotification_Clicked and SaveNotification all treat
                // the page as creating a new notification.
                if (IsEdit()) // EditNotification
                {
                    _notification = (SOLLETIXNotification)Session["SelectedNotification"];
                }
                else
                {
                    Session["SelectedNotification"] = null;
                }

                this.notificationName.Text = _notification.Name;
                this.tbSummary.Text = _notification.Description;
            }
        }

        private Boolean IsAuthenticated()
        {
            // Sign-in is judged only by whether the current identity has a non-empty name.
            if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
            {
                return false;
            }

            return true;
        }

        private Boolean IsEdit()
        {
            string isEdit = Request.QueryString["EditNotification"];
            // Both conditions are needed: "?EditNotification=true" or "TRUE" passes through
            // ToUpper, but "yes", a missing key, or a valid flag with no notification in session
            // all give false.
            if (Session["SelectedNotification"] != null && isEdit != null && isEdit.ToUpper() == "TRUE")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected void PopulateNodes(object sender, TreeNodeEventArgs e)
        {
            // Depth picks the level being expanded: 0 is a category node ("Groups", "Users",
            // "PLCs"), 1 is an item inside a category, and 2 is a destination inside a group or an
            // address under a user; deeper nodes get no children.
            switch (e.Node.Depth)
            {
                case 0:
                    PopulateDestinations(e.Node);
                    break;
                case 1:
                    PopulateDetails(e.Node);
                    break;
                case 2:
                    PopulateDestinationDetails(e.Node);
                    break;
                default:
                    break;
            }
        }

        private void PopulateDestinations(TreeNode node)
        {
            // Each postback runs on a new page instance with fresh empty collections, so the lists
            // are fetched from the service again before every expansion, and the edited
            // notification is taken back from the session.
            if (Session["SelectedNotification"] != null)
            {
                _notification = (SOLLETIXNotification)Session["SelectedNotification"];
            }
            LoadAvailableNotificationGroups();
            LoadAvailableDestinations();

            // Child nodes are created from text only, so their Value equals their text, which
            // PopulateDetails and GetDestination later use as the lookup name.
            if (node.Value == "Groups")
            {
                foreach (SOLLETIXNotificationGroup group in _availableGroups)
                {
                    if (group.Active == true)
                    {
                        TreeNode childNode = new TreeNode(group.GroupName);
                        childNode.ShowCheckBox = true;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;
                        childNode.Expanded = false;
                        // Groups match by name only; each match is checked in the tree and also
                        // recorded in _selectedGroups.
                        if (_notification.Groups.Any(g => g.GroupName.Equals(group.GroupName)))
                        {
                            childNode.Checked = true;
                            _selectedGroups.Add(group);
                        }

                        node.ChildNodes.Add(childNode);
                    }
                }
            }
            else if (node.Value == "Users")
            {
                foreach (SOLLETIXDestination dest in _availableUserDestinations)
                {
                    if (dest.Active == true && dest.Type == SOLLETIXNotificationType.NOTIFY_USER)
                    {
                        TreeNode childNode = new TreeNode(dest.Name);
                        childNode.ShowCheckBox = true;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;
                        childNode.Expanded = false;
                        // Destinations match on both name and type, so a user and a PLC that share
                        // a name are not confused.
                        if (_notification.Destination.Any(d => d.Name.Equals(dest.Name) && d.Type.Equals(dest.Type)))
                        {
                            childNode.Checked = true;
                            _selectedDestinations.Add(dest);
                        }

                        node.ChildNodes.Add(childNode);
                    }
                }
            }
            else if (node.Value == "PLCs")
            {
                foreach (SOLLETIXDestination dest in _availablePLCDestinations)
                {
                    // Same matching as for users, but restricted to active PLC destinations.
                    if (dest.Active == true && dest.Type == SOLLETIXNotificationType.NOTIFY_PLC)
                    {
                        TreeNode childNode = new TreeNode(dest.Name);
                        childNode.ShowCheckBox = true;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;
                        if (_notification.Destination.Any(d => d.Name.Equals(dest.Name) && d.Type.Equals(dest.Type)))
                        {
                            childNode.Checked = true;
                            _selectedDestinations.Add(dest);
                        }

                        node.ChildNodes.Add(childNode);
                    }
                }
            }
        }

        private void PopulateDetails(TreeNode node)
        {
            LoadAvailableNotificationGroups();
            LoadAvailableDestinations();

            // Depth-1 nodes list their contents without checkboxes, so only category-level items
            // can be selected; a PLC item gets no children here.
            if (node.Parent.Value == "Groups")
            {
                // Returns null when no loaded group has this name, for example when the session
                // holds no service address and the load was skipped.
                SOLLETIXNotificationGroup group = GetNotificationGroup(node.Value);
                foreach(SOLLETIXDestination dest in group.Destination)
                {
                    if (dest.Active == true)
                    {
                        TreeNode childNode = new TreeNode(dest.Name);
                        childNode.ShowCheckBox = false;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;

                        node.ChildNodes.Add(childNode);
                    }
                }
            }
            else if (node.Parent.Value == "Users")
            {
                // The cast requires that the destination found by this name is a NotificationUser;
                // GetDestination searches user destinations first.
                NotificationUser dest = (NotificationUser)GetDestination(node.Value);
                foreach (NotificationAddress addr in dest.Addresses)
                {
                    if (addr.Active == true)
                    {
                        TreeNode childNode = new TreeNode(addr.Display);
                        childNode.ShowCheckBox = false;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;
                        
                        node.ChildNodes.Add(childNode);
                    }
                }
            }
        }

        private SOLLETIXNotificationGroup GetNotificationGroup(string name)
        {
            // Comparison is exact and case-sensitive; with duplicate names the first group in
            // service order wins.
            return _availableGroups.FirstOrDefault(g => g.GroupName == name);
        }

        private SOLLETIXDestination GetDestination(string name)
        {
            // Search order is user destinations first, then each group's destinations in list
            // order; the PLC list is not searched directly, so a PLC is found only through a group
            // that contains it.
            var dest = _availableUserDestinations.FirstOrDefault(d => d.Name == name);
            if (dest != null)
            {
                return dest;
            }

            foreach (SOLLETIXNotificationGroup group in _availableGroups)
            {
                SOLLETIXDestinationCollection destColl = group.Destination;
                dest = destColl.FirstOrDefault(item => item.Name == name);
                if (dest != null)
                {
                    return dest;
                }
            }

            // Reaching here means nothing matched, so the result is null.
            return dest;
        }

        private void PopulateDestinationDetails(TreeNode node)
        {
            LoadAvailableNotificationGroups();
            LoadAvailableDestinations();

            SOLLETIXDestination dest = GetDestination(node.Value);
            if (dest == null)
            {
                return;
            }
            // Only user destinations expand further into their active addresses; PLCs and names
            // matching nothing stay leaves.
            if (dest.Type == SOLLETIXNotificationType.NOTIFY_USER)
            {
                NotificationUser user = (NotificationUser)dest;
                foreach (NotificationAddress addr in user.Addresses)
                {
                    if (addr.Active == true)
                    {
                        TreeNode childNode = new TreeNode(addr.Display);
                        childNode.ShowCheckBox = false;
                        childNode.PopulateOnDemand = true;
                        childNode.SelectAction = TreeNodeSelectAction.Expand;
                        
                        node.ChildNodes.Add(childNode);
                    }
                }
            }
        }

        private Boolean LoadAvailableNotificationGroups()
        {
            // Without a service address in session, the method returns false and leaves
            // _availableGroups untouched.
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            string addr = (string)Session["CellSupervisorWCFAddress"];

            CellSupervisorWCFServiceProxy _proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> wrapper = _proxy.GetFactory(addr);
            ICellSupervisorWCFService clientProxy = wrapper.CreateChannel();
            ((IClientChannel)clientProxy).Open();
            if (clientProxy != null)
            {
                _availableGroups.Clear();
                // The returned collection replaces the field, so Clear only empties the previous
                // instance.
                _availableGroups = clientProxy.GetNotificationGroups();
                // One extra call per group fills its destinations, so N groups cost N+1 service
                // calls.
                foreach (SOLLETIXNotificationGroup group in _availableGroups)
                {
                    group.Destination = clientProxy.GetDestinationsForGroup(group.Id);
                }
            }
            ((IClientChannel)clientProxy).Close();
            // The channel is closed first, then the factory that created it.
            wrapper.Close();

            return true;
        }

        private Boolean LoadAvailableDestinations()
        {
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            string addr = (string)Session["CellSupervisorWCFAddress"];

            CellSupervisorWCFServiceProxy _proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> wrapper = _proxy.GetFactory(addr);
            ICellSupervisorWCFService clientProxy = wrapper.CreateChannel();
            ((IClientChannel)clientProxy).Open();
            if (clientProxy != null)
            {
                // All destination types come back in one call and are split by type; types other
                // than user and PLC are dropped.
                SOLLETIXDestinationCollection destColl = clientProxy.GetAllTypesDestinations();
                _availableUserDestinations.Clear();
                _availablePLCDestinations.Clear();
                foreach (SOLLETIXDestination dest in destColl)
                {
                    if (dest.Type == SOLLETIXNotificationType.NOTIFY_USER)
                    {
                        _availableUserDestinations.Add(dest);
                    }
                    else if (dest.Type == SOLLETIXNotificationType.NOTIFY_PLC)
                    {
                        _availablePLCDestinations.Add(dest);
                    }
                }
            }
            ((IClientChannel)clientProxy).Close();
            wrapper.Close();

            return true;
        }
                
        private Boolean SaveNotification()
        {
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            // Stays false when the service is unreachable through this path, and holds the update
            // or create result otherwise.
            Boolean retVal = false;
            string addr = (string)Session["CellSupervisorWCFAddress"];

            CellSupervisorWCFServiceProxy _proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> wrapper = _proxy.GetFactory(addr);
            ICellSupervisorWCFService clientProxy = wrapper.CreateChannel();
            ((IClientChannel)clientProxy).Open();
            if (clientProxy != null)
            {
                // Update versus create is chosen by the session entry, which Page_Load clears when
                // edit mode is not confirmed.
                if(Session["SelectedNotification"] != null) //Updating Existing Notification
                {
                    // The notification is sent with the links it had in session; the new
                    // selections are attached and sent only if this update succeeds.
                    retVal = clientProxy.UpdateNotification(_notification);
                    if (retVal)
                    {
                        _notification.Destination = _selectedDestinations;
                        _notification.Groups = _selectedGroups;
                        clientProxy.UpdateDestinationsToNotification(_notification.Id, _selectedGroups, _selectedDestinations);
                    }
                }
                else 
                {
                    // For a new notification the selections are attached before the create call,
                    // so they travel with it; success means a non-empty Guid comes back.
                    _notification.Destination = _selectedDestinations;
                    _notification.Groups = _selectedGroups;
                    Guid id = clientProxy.CreateNotification(_notification);
                    retVal = id != Guid.Empty;
                    if (retVal)
                    {
                        clientProxy.AddDestinationsToNotification(_notification);
                    }
                }
            }
            ((IClientChannel)clientProxy).Close();
            wrapper.Close();

            return retVal;
        }

        protected void SaveNotification_Clicked(object sender, EventArgs e)
        {
            // Reloading from session gives edit mode the original Id, which the name check and the
            // update call rely on.
            if (Session["SelectedNotification"] != null)
            {
                _notification = (SOLLETIXNotification)Session["SelectedNotification"];
            }

            // The same trimmed name is checked and stored, so " Alarm " and "Alarm" count as the
            // same name.
            string name = notificationName.Text.Trim();
            if (IsNotificationNameinUse(name))
            {
                lbMessage.Text = String.Format(Resources.CSStrings.WAICS_NameInUse, name);
                // A name conflict shows a message and leaves the user on the page with the inputs
                // unchanged.
                lbMessage.Visible = true;

                return;
            }
            else
            {
                lbMessage.Visible = false;
            }

            _notification.Name = name;
            _notification.Description = tbSummary.Text.Trim();
            _selectedDestinations.Clear();
            // Selections come only from child nodes currently present in the tree, matched against
            // freshly loaded service data.
            _selectedDestinations = GetSelectedDestinations();
            _selectedGroups.Clear();
            _selectedGroups = GetSelectedGroups();
            if (!SaveNotification())
            {
                // A failed save also keeps the user on the page; only a successful save reaches
                // the redirect.
                lbMessage.Text = Resources.CSStrings.WAICS_SaveFailed;
                lbMessage.Visible = true;
                return;
            }

            Response.Redirect("NotificationConfigPage.aspx");
        }

        protected void CancelNotification_Clicked(object sender, EventArgs e)
        {
            Response.Redirect("NotificationConfigPage.aspx");
        }

        private SOLLETIXDestinationCollection GetSelectedDestinations()
        {
            LoadAvailableDestinations();
            _selectedDestinations.Clear();

            // Each top-level category except "Groups" is read, with the destination type taken
            // from the category value.
            foreach (TreeNode topNode in tvDestination.Nodes)
            {
                if (topNode.Value != "Groups")
                {
                    SOLLETIXNotificationType notifType = SOLLETIXNotificationType.UNDEFINED;
                    if (topNode.Value == "Users")
                    {
                        notifType = SOLLETIXNotificationType.NOTIFY_USER;
                    }
                    else if (topNode.Value == "PLCs")
                    {
                        notifType = SOLLETIXNotificationType.NOTIFY_PLC;
                    }

                    TreeNodeCollection childColl = topNode.ChildNodes;
                    foreach (TreeNode node in childColl)
                    {
                        if (node.Checked)
                        {
                            // For a category other than "Users" or "PLCs" the type stays UNDEFINED,
                            // and GetDestinationsByName returns null for it.
                            SOLLETIXDestination dest = GetDestinationsByName(node.Text, notifType);
                            // A checked name that matches no loaded destination adds null to the
                            // collection.
                            _selectedDestinations.Add(dest);
                        }
                    }
                }
            }

            return _selectedDestinations;
        }

        private SOLLETIXNotificationGroupCollection GetSelectedGroups()
        {
            LoadAvailableNotificationGroups();
            _selectedGroups.Clear();

            foreach (TreeNode topNode in tvDestination.Nodes)
            {
                // Only the "Groups" category is read; an unknown group name adds null, as
                // GetNotificationGroup returns null for it.
                if (topNode.Value == "Groups")
                {
                    TreeNodeCollection childColl = topNode.ChildNodes;
                    foreach (TreeNode node in childColl)
                    {
                        if (node.Checked)
                        {
                            SOLLETIXNotificationGroup group = GetNotificationGroup(node.Text);
                            _selectedGroups.Add(group);
                        }
                    }
                }
            }

            return _selectedGroups;
        }

        private SOLLETIXDestination GetDestinationsByName(string name, SOLLETIXNotificationType type)
        {
            SOLLETIXDestination dest = null;
            // Any type other than NOTIFY_USER or NOTIFY_PLC returns null without searching.
            if (type == SOLLETIXNotificationType.NOTIFY_USER)
            {
                dest = _availableUserDestinations.FirstOrDefault(d => d.Name == name);
            }
            else if (type == SOLLETIXNotificationType.NOTIFY_PLC)
            {
                dest = _availablePLCDestinations.FirstOrDefault(d => d.Name == name);
            }

            return dest;
        }

        private Boolean IsNotificationNameinUse(string name)
        {
            // Without a service address the name counts as free, so the save step runs and then
            // reports its own failure.
            if (Session["CellSupervisorWCFAddress"] == null)
            {
                return false;
            }
            Boolean retVal = false;
            string addr = (string)Session["CellSupervisorWCFAddress"];

            CellSupervisorWCFServiceProxy _proxy = new CellSupervisorWCFServiceProxy();
            ChannelFactory<ICellSupervisorWCFService> wrapper = _proxy.GetFactory(addr);
            ICellSupervisorWCFService clientProxy = wrapper.CreateChannel();
            ((IClientChannel)clientProxy).Open();
            if (clientProxy != null)
            {
                SOLLETIXNotification notify = clientProxy.GetNotificationByName(name);
                // A new notification conflicts with any existing one of that name; in edit mode
                // only a notification with a different Id conflicts, so keeping the current name
                // is allowed. Example: editing notification A and saving it as "Alarm" passes if
                // the "Alarm" found has A's Id, and fails if it belongs to B.
                if ((!IsEdit() && notify != null) || (IsEdit() && notify != null && notify.Id != _notification.Id))
                {
                    retVal = true;
                }
            }
            ((IClientChannel)clientProxy).Close();
            wrapper.Close();

            return retVal;
        }
    }
}
