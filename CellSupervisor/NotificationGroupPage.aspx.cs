/*
 * Creates or edits one notification group, meaning its name, its active flag and the user and PLC
 * destinations it includes. Edit mode needs both a group in Session["SelectedGroup"] and
 * EditGroup=true in the query; otherwise the session entry is cleared and a new group is built. On
 * first load all available destinations are fetched from the WCF service and bound to two checkbox
 * lists, and boxes are ticked when their name matches one of the group's destinations. On save,
 * the name is checked for conflicts, each ticked Id is fetched back from the service, and the
 * group is created or updated; an update sends only the destinations removed and added. Every
 * service operation opens and closes its own channel factory, and a successful save returns to
 * GroupConfigPage.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MelsaNix;
using System.ServiceModel;

namespace CellSupervisor
{
	public class NotificationGroupPage : CSBasePage
	{
		protected SOLLETIXDestination _destination;
		/// <summary>
		/// Stands as the new group in create mode; edit mode replaces it with the session group.
		/// </summary>
		protected SOLLETIXNotificationGroup _group = new SOLLETIXNotificationGroup();
		protected SOLLETIXDestinationCollection _availableUserDestinations = new SOLLETIXDestinationCollection();
		protected SOLLETIXDestinationCollection _availablePLCDestinations = new SOLLETIXDestinationCollection();
		/// <summary>
		/// On first load this holds the group's current destinations, used for ticking boxes; on
		/// save it is rebuilt from the ticked boxes.
		/// </summary>
		protected SOLLETIXDestinationCollection _selectedDestinations = new SOLLETIXDestinationCollection();

		protected ScriptManager ScriptManager1;
		protected UpdatePanel upGroupInfo;
		protected RequiredFieldValidator NReq;
		protected AjaxControlToolkit.ValidatorCalloutExtender NReqE;
		protected Label lbMessage;
		protected Label lbGroupName;
		protected TextBox groupName;
		protected CheckBox chxActive;
		protected Label lbIncludeDestination;
		protected Label lbUserDestinations;
		protected CheckBoxList chxAllUserDests;
		protected Label lbPLCDestinations;
		protected CheckBoxList chxAllPLCDests;
		protected Button btnSave;
		protected Button btnCancel;
		
		#region Page Event Handler Methods
		/********************************** Page_Load ***************************** 
		 * Initialization for entering the page.
		 * 
		 *************************************************************************/
		protected void Page_Load(object sender, EventArgs e)
		{
			// Only the first request loads data; on postbacks the checkbox lists keep their items
			// and ticks through view state.
			if (!this.Page.IsPostBack)
			{
				if (!IsAuthenticated())
				{
					Response.Redirect("~/Account/CustomLogin.aspx");
				}

				if(IsEdit())
				{
					_group = (SOLLETIXNotificationGroup)Session["SelectedGroup"];
					_selectedDestinations = _group.Destination;
				}
				else
				{ 
					// Clearing this makes both SaveGroup_Clicked and SaveNotificationGroup take
					// the create path, since both branch on this entry.
					Session["SelectedGroup"] = null;
				}
				LoadAvailableUserDestinations();
				LoadAvailablePLCDestinations();
				PopulateScreen();
			}
		}
		/********************************** IsAuthenticated ***************************** 
		 * Does a quick check to see if the user has logged in already.
		 * 
		 *************************************************************************/
		private bool IsAuthenticated()
		{
			if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
			{
				return false;
			}
			return true;
		}
		/********************************** IsEdit ***************************** 
		 * determines if this is a new group or an edit
		 * 
		 *************************************************************************/
		private bool IsEdit()
		{
			string queryField = Request.QueryString["EditGroup"];
			// ToUpper makes the value case-insensitive, so "true" and "TRUE" both mean edit;
			// without a session group the page creates a new group even when the query says true.
			if(Session["SelectedGroup"] != null && queryField != null && queryField.ToUpper() == "TRUE")
			{ 
				return true;
			}
			return false;
		}
		/********************************** PopulateScreen ***************************** 
		 * updates the list with new values
		 * 
		 *************************************************************************/
		private void PopulateScreen()
		{
			// In create mode these come from a freshly constructed group's defaults.
			this.groupName.Text = _group.GroupName;
			this.chxActive.Checked = _group.Active;
			this.chxAllUserDests.DataSource = _availableUserDestinations;
			this.chxAllUserDests.DataValueField = "Id";
			this.chxAllUserDests.DataTextField = "Name";
			this.chxAllUserDests.DataBind();
			foreach (ListItem item in chxAllUserDests.Items)
			{
				// Ticks are matched by Name, not by Id, so any available destination sharing a
				// name with a selected one is ticked.
				if (_selectedDestinations.Any(i => i.Name == item.Text)) item.Selected = true;
			}

			this.chxAllPLCDests.DataSource = _availablePLCDestinations;
			this.chxAllPLCDests.DataValueField = "Id";
			this.chxAllPLCDests.DataTextField = "Name";
			this.chxAllPLCDests.DataBind();
			foreach (ListItem item in chxAllPLCDests.Items)
			{
				if (_selectedDestinations.Any(i => i.Name == item.Text)) item.Selected = true;
			}
			// Forces the update panel to render the new values.
			this.upGroupInfo.Update();
		}

		/********************************** LoadAvailableUserDestinations ***************************** 
		 * Gets all of the user destinations that are available
		 * 
		 *************************************************************************/
		private bool LoadAvailableUserDestinations()
		{
			// Returns false and leaves the collection empty, so the user list binds with no items.
			if (Session["CellSupervisorWCFAddress"] == null) return false;

			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				_availableUserDestinations.Clear();
				_availableUserDestinations = proxy.GetAllUserDestinations();
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return true;
		}

		/********************************** LoadAvailablePLCDestinations ***************************** 
		 * Gets all of the PLC destinations that are setup
		 * 
		 *************************************************************************/
		private bool LoadAvailablePLCDestinations()
		{
			// Same as the user load, but fills the PLC list; without an address it stays empty.
			if (Session["CellSupervisorWCFAddress"] == null) return false;

			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				_availablePLCDestinations.Clear();
				_availablePLCDestinations = proxy.GetAllPLCDestinations();
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return true;
		}

		/********************************** SaveNotificationGroup ***************************** 
		 * Save the notification group to the database
		 * 
		 *************************************************************************/
		private bool SaveNotificationGroup()
		{
			// Without an address nothing is saved, and the caller shows the save-failed message.
			if (Session["CellSupervisorWCFAddress"] == null) return false;

			bool success = false;
			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				// A group in the session means this save updates an existing group.
				if (Session["SelectedGroup"] != null)
				{
					// Destination links are changed only when the group update itself succeeds.
					success = proxy.UpdateNotificationGroup(_group);
					if (success)
					{
						//need to add or update any destination no longer tied to the group in the destination table
						SOLLETIXNotificationGroup oldGroup = (SOLLETIXNotificationGroup)Session["SelectedGroup"];
						SOLLETIXDestinationCollection oldDestinations = new SOLLETIXDestinationCollection();
						//see if there are any destinations available
						if (oldGroup != null) oldDestinations = oldGroup.Destination;

						//Find the newly selected destinations
						SOLLETIXDestinationCollection newDestinations = _selectedDestinations;
						SOLLETIXDestinationCollection resultingOldDestinations = new SOLLETIXDestinationCollection();
						SOLLETIXDestinationCollection resultingNewDestinations = new SOLLETIXDestinationCollection();
						// Example: old {A, B} and new {B, C} give removed {A} and added {C}, while
						// B is sent in neither list.
						foreach (SOLLETIXDestination dest in oldDestinations)
						{
							if (!newDestinations.Any(d => d.Id.Equals(dest.Id)))
							{
								resultingOldDestinations.Add(dest);
							}
						}

						foreach (SOLLETIXDestination dest in newDestinations)
						{
							if (!oldDestinations.Any(d => d.Id.Equals(dest.Id))) 
							{
								resultingNewDestinations.Add(dest);
							
							}
						}
						// This comes after the diff: when _group is the session object itself,
						// assigning earlier would overwrite oldGroup.Destination and leave both
						// lists empty.
						_group.Destination = _selectedDestinations;
						//finally update the destinations
						proxy.UpdateDestinationsToNotificationGroup(_group.Id, resultingOldDestinations, resultingNewDestinations);
					}
				}
				else
				{
					// Destinations are set before the create so that both the create call and the
					// add call see them.
					_group.Destination = _selectedDestinations; //we need to add all of the selected destinations
					success = proxy.CreateNotificationGroup(_group);
					if (success)
					{
						// The result of this call is not checked, so success reflects only the
						// create.
						proxy.AddDestinationsToNotificationGroup(_group);
					}
				}
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return success;
		}
		/********************************** GetSelectedItems ***************************** 
		 * Gets the selected items in the listbox
		 * 
		 *************************************************************************/
		private List<ListItem> GetSelectedItems(ListBox listbox)
		{
			// Collects the items at the selected indices, in the order GetSelectedIndices returns
			// them.
			List<ListItem> list = new List<ListItem>();
			int[] indexes = listbox.GetSelectedIndices();
			foreach (int index in indexes)
			{
				list.Add(listbox.Items[index]);
			}
			return list;
		}
		/********************************** SaveGroup_Clicked ***************************** 
		 * Handles the event when the save button is clicked.
		 * 
		 *************************************************************************/
		protected void SaveGroup_Clicked(object sender, EventArgs e)
		{
			if (Session["SelectedGroup"] != null)
			{
				// Starting from the session group keeps its Id, which IsGroupNameinUse compares
				// against, so this must run before the name check.
				_group = (SOLLETIXNotificationGroup)Session["SelectedGroup"];
			}
			
			// The trimmed name is used both for the conflict check and for the saved value.
			string name = this.groupName.Text.Trim();
			// A conflict stops the save before anything changes and shows the name in the message.
			if (IsGroupNameinUse(name))
			{
				lbMessage.Text = string.Format(Resources.CSStrings.WAICS_NameInUse, name);
				lbMessage.Visible = true;
				return;
			}
			lbMessage.Visible = false;
			_group.GroupName = name;
			_group.Active = this.chxActive.Checked;
			_selectedDestinations.Clear();
			// The ticked boxes, resolved through the service, become the destinations to save.
			_selectedDestinations = GetSelectedDestinations();

			if (!SaveNotificationGroup())
			{
				lbMessage.Text = Resources.CSStrings.WAICS_SaveFailed;
				lbMessage.Visible = true;
				return;
			}

			// Reached only after a successful save.
			Response.Redirect("GroupConfigPage.aspx");
		}
		
		/********************************** CancelGroup_Clicked ***************************** 
		 * Handles the event when the Cancel button is clicked.
		 * 
		 *************************************************************************/
		protected void CancelGroup_Clicked(object sender, EventArgs e)
		{
			Response.Redirect("GroupConfigPage.aspx");
		}
		#endregion

		#region Support Methods
		/********************************** GetSelectedDestinations ***************************** 
		 * Gets the selected destinations in the 2 checkbox lists
		 * 
		 *************************************************************************/
		private SOLLETIXDestinationCollection GetSelectedDestinations()
		{
			SOLLETIXDestinationCollection selectedDestinations = new SOLLETIXDestinationCollection();
			// Without an address an empty collection comes back, so the group would be saved with
			// no destinations.
			if (Session["CellSupervisorWCFAddress"] == null) return selectedDestinations;

			string destString = string.Empty;
			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				foreach (ListItem item in chxAllUserDests.Items)
				{
					if (item.Selected == true)
					{
						destString = item.Value;
						// The value is the destination's Id bound through DataValueField; a value
						// that is not a GUID string makes this constructor throw FormatException.
						Guid id  = new Guid(destString);
						// The type passed depends on which list holds the box, and each ticked box
						// costs one service call.
						SOLLETIXDestination dest = proxy.GetDestinationById(id, SOLLETIXNotificationType.NOTIFY_USER);

						selectedDestinations.Add(dest);
					}
				}

				foreach (ListItem item in chxAllPLCDests.Items)
				{
					if (item.Selected == true)
					{
						destString = item.Value;
						Guid id = new Guid(destString);
						SOLLETIXDestination dest = proxy.GetDestinationById(id, SOLLETIXNotificationType.NOTIFY_PLC);
						selectedDestinations.Add(dest);
					}
				}
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return selectedDestinations;
		}
		/********************************** IsGroupNameinUse ***************************** 
		 * This checks to see if the proposed grup name is already in use.
		 * 
		 *************************************************************************/
		private bool IsGroupNameinUse(string name)
		{
			if (Session["CellSupervisorWCFAddress"] == null) return false;

			bool isContained = false;
			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				SOLLETIXNotificationGroup foundGroup = proxy.GetNotificationGroupByName(name);
				// When creating, any existing group with this name is a conflict; when editing,
				// only a group with a different Id is one. Example: editing group X named "Line1"
				// and keeping that name finds group X itself, so the name counts as free.
				if (!IsEdit() && foundGroup != null) //this is a new group and we need to check to see if the group name was in use.
				{
					isContained = true; //this contains the group name but were trying to add a new group but with an existing name!
				}
				else if ((IsEdit() && foundGroup != null) && foundGroup.Id != _group.Id)
				{
					isContained = true; //we found the group but we have to make sure we don't err out if this is a save over the last one!
				}
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return isContained;
		}
		#endregion
	}
}
