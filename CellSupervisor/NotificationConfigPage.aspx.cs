/*
 * Lists the notifications held by a WCF service and shows, in a grid, the groups and destinations
 * tied to the selected one. The service is reached at an endpoint address kept in
 * Session["CellSupervisorWCFAddress"], and each service operation builds its own channel factory
 * and channel and closes both when done. Page fields start fresh on every request, so the
 * selection travels between postbacks, and to NotificationPage.aspx, only through
 * Session["SelectedNotification"]. LoadNotifications must fill _notifications before
 * PopulateScreen binds it, and _selectedNotification must be set before PopulateDestination reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using CellSupervisor;
using System.ServiceModel;
using MelsaNix;

namespace CellSupervisor
{
	public class NotificationConfigPage : CSBasePage
	{
		/// <summary>
		/// Holds the selection for this request only; each handler rebuilds it from the session or
		/// from a fresh load.
		/// </summary>
		private SOLLETIXNotification _selectedNotification = null;
		/// <summary>
		/// LoadNotifications swaps this instance for the service's collection, so without a session
		/// address it stays empty.
		/// </summary>
		private SOLLETIXNotificationCollection _notifications = new SOLLETIXNotificationCollection();
		private SOLLETIXDestinationCollection _destinations = new SOLLETIXDestinationCollection();

		protected ScriptManager ScriptManager1;
		protected UpdatePanel upNotificationConfig;
		protected Button btnAddNotification;
		protected Label lbMessage;
		protected Label Label1;
		protected ListBox listBoxNotifications;
		protected Label lbDestination;
		protected GridView gvDestinations;
		protected Button btnEditNotification;
		protected Button btnRemoveNotification;
		protected AjaxControlToolkit.ConfirmButtonExtender ConfirmButtonExtender1;

		#region Page Event Handler Methods
		/********************************** Page_Load ***************************** 
		 * Initialization handler for entering the page
		 * 
		 *************************************************************************/
		protected void Page_Load(object sender, EventArgs e)
		{
			// Sits outside the IsPostBack check, so the attribute is added on every request,
			// postbacks included.
			gvDestinations.Attributes.Add("bordercolor", "#808080");
			// Data is loaded only on the first request; on postbacks the list box keeps its items
			// through view state, and the handlers reload what they need.
			if (!this.Page.IsPostBack)
			{
				if (!IsAuthenticated())
				{
					// Response.Redirect(string) ends the response, so PopulateScreen is not
					// reached for a user without a name.
					Response.Redirect("~/Account/CustomLogin.aspx");
				}
				PopulateScreen();
			}
		}
		/********************************** IsAuthenticated ***************************** 
		 * Does a check to see if the user has logged in already.
		 * 
		 *************************************************************************/
		private bool IsAuthenticated()
		{
			// Both a null name and an empty name count as not logged in.
			if (string.IsNullOrEmpty(this.Page.User.Identity.Name))
			{
				return false;
			}
			return true;
		}
		/********************************** PopulateScreen ***************************** 
		 * Gets all of the notifications from the database and populates the screen.
		 * 
		 *************************************************************************/
		private void PopulateScreen()
		{
			LoadNotifications();

			// Binding runs even when LoadNotifications returned false, in which case the list and
			// the grid come out empty.
			listBoxNotifications.DataSource = _notifications;
			listBoxNotifications.DataValueField = "Id";
			listBoxNotifications.DataTextField = "Name";
			listBoxNotifications.DataBind();
			// For example, with three notifications returned, the first is selected and its
			// destinations fill the grid; with none, the grid is bound to an empty list.
			if (_notifications.Count > 0)
			{
				_selectedNotification = _notifications[0];
				listBoxNotifications.SelectedIndex = 0; //automatically select the first one in the list
			}
			else
			{
				_selectedNotification = null;
			}
			// Later postbacks for edit and remove read the selection from here.
			Session["SelectedNotification"] = _selectedNotification;
			PopulateDestination();
		}

		/********************************** LoadNotifications ***************************** 
		 * Gets all of the notifications from the database.
		 * 
		 *************************************************************************/
		private bool LoadNotifications()
		{
			// Returns without contacting the service and leaves _notifications as it was.
			if (Session["CellSupervisorWCFAddress"] == null) return false;

			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				_notifications.Clear();
				// Each notification then costs two more calls on the same channel, so N
				// notifications take 1 + 2N calls; four notifications mean nine calls.
				_notifications = proxy.GetAllNotifications();
				//need to get the destinations
				foreach (SOLLETIXNotification notification in _notifications)
				{
					//does this notification have any destinations
					notification.Destination = proxy.GetDestinationsForNotification(notification.Id);
					notification.Groups = proxy.GetNotificationGroupsForNotification(notification.Id);
				}
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return true;
		}


		/********************************** EditNotification_Clicked ***************************** 
		 * Handles the click on the Edit Notification button
		 * 
		 *************************************************************************/
		protected void EditNotification_Clicked(object sender, EventArgs e)
		{
			// With nothing selected, for example when the list is empty, the click does nothing.
			if (Session["SelectedNotification"] != null)
			{
				// The bool formats as "True", and the target page finds the notification in the
				// session rather than in the URL.
				string URL = string.Format("NotificationPage.aspx?EditNotification={0}", true);
				Response.Redirect(URL);
			}
		}

		/********************************** AddNotification_Clicked ***************************** 
		 * Handles the click on the Add Notification Button
		 * 
		 *************************************************************************/
		protected void AddNotification_Clicked(object sender, EventArgs e)
		{
			// Clearing the session selection makes the target page start with no notification; the
			// query value formats as "False".
			Session["SelectedNotification"] = null;
			string URL = string.Format("NotificationPage.aspx?EditNotification={0}", false);
			Response.Redirect(URL);
		}
		/********************************** RemoveNotification_Clicked ***************************** 
		 * Handles the click on the Remove Notification button
		 * 
		 *************************************************************************/
		protected void RemoveNotification_Clicked(object sender, EventArgs e)
		{
			if (Session["SelectedNotification"] != null)
			{
				// The session copy is used because the field is null on a fresh postback.
				_selectedNotification = (SOLLETIXNotification)Session["SelectedNotification"];
				DeleteNotification();
				// The list is reloaded and the first item reselected whether or not the delete
				// succeeded.
				PopulateScreen();
			}
		}
		
		/********************************** DeleteNotification ***************************** 
		 * Delete the notification from the database
		 * 
		 *************************************************************************/
		private bool DeleteNotification()
		{
			// Reports false without a service call when nothing is selected or no address is
			// known.
			if (_selectedNotification == null || Session["CellSupervisorWCFAddress"] == null) return false;
			bool success = false;
			string endpointAddress = (string)Session["CellSupervisorWCFAddress"];
			CellSupervisorWCFServiceProxy myFactory = new CellSupervisorWCFServiceProxy();
			ChannelFactory<ICellSupervisorWCFService> channelfactory = myFactory.GetFactory(endpointAddress);
			ICellSupervisorWCFService proxy = channelfactory.CreateChannel();
			((ICommunicationObject)proxy).Open();
			if (proxy != null)
			{
				success =  proxy.DeleteNotification(_selectedNotification.Id);
			}
			((ICommunicationObject)proxy).Close();
			channelfactory.Close();
			return success;
		}
		/********************************** OnSelectedNotificationChanged ***************************** 
		 * Handles the event when the selection has changed
		 * 
		 *************************************************************************/
		protected void OnSelectedNotificationChanged(object sender, EventArgs e)
		{
			ListItem selectedElement = this.listBoxNotifications.SelectedItem;
			if (selectedElement != null)
			{
				// The reload makes the match use current data, including each notification's
				// destinations and groups.
				LoadNotifications(); //this is a refresh
				foreach (SOLLETIXNotification notification in _notifications)
				{
					// Matching is by display text, not by the Id value, and the first equal name
					// wins; if none matches, the field stays null and the session is cleared.
					if (notification.Name == selectedElement.Text)
					{
						_selectedNotification = notification;
						break;
					}
				}
				Session["SelectedNotification"] = _selectedNotification;
			}
			else
			{
				_selectedNotification = null;
				Session["SelectedNotification"] = null;
			}

			PopulateDestination();
		}

		/// <summary>
		/// Builds the grid rows with groups first, typed "GROUP", followed by individual
		/// destinations using their own type text; with no selection, an empty list is bound, which
		/// clears the grid.
		/// </summary>
		private void PopulateDestination()
		{
			NotificationDestinationCollection destinations = new NotificationDestinationCollection();
			if (_selectedNotification != null)
			{
				foreach (SOLLETIXNotificationGroup destinationGroup in _selectedNotification.Groups)
				{
					NotificationDestination destination = new NotificationDestination(destinationGroup.Id);
					destination.Name = destinationGroup.GroupName;
					destination.Type = "GROUP";
					destination.Active = destinationGroup.Active;
					destinations.Add(destination);
				}

				foreach (SOLLETIXDestination dest in _selectedNotification.Destination)
				{
					NotificationDestination destination = new NotificationDestination(dest.Id);
					destination.Name = dest.Name;
					destination.Type = dest.TypeAsString;
					destination.Active = dest.Active;
					destinations.Add(destination);
				}
			}

			gvDestinations.DataSource = destinations;
			gvDestinations.DataBind();
		}
		#endregion
	}

	/// <summary>
	/// Flat row model bound to gvDestinations; the Id is fixed when the row is made.
	/// </summary>
	public class NotificationDestination
	{
		public NotificationDestination(Guid id)
		{
			Id = id;
		}
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
		public bool Active { get; set; }
	}
	public class NotificationDestinationCollection : List<NotificationDestination>
	{
		public NotificationDestinationCollection() { }

		/// <summary>
		/// Copies the given items into the new list.
		/// </summary>
		public NotificationDestinationCollection(IEnumerable<NotificationDestination> prototype) : base(prototype) { }
	}
}
