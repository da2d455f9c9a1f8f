using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ServiceModel;

namespace MelsaNix
{
    #region Interface WAIASConfigServices

    /// <summary>
    /// Provides the methods that are used by the client className for accessing and communicating with the CSWcfService
    /// </summary> 
    [ServiceContract]
    public interface ICellSupervisorWCFService
    {
        #region system methods

        /// <summary>
        /// Operation contract. To get connection strings of application. 
        /// </summary>
        [OperationContract]
        string GetConnectionStrings(string configFilePath, string connectionName);

        /// <summary>
        /// Operation contract to start the system.
        /// </summary>
        [OperationContract]
        void StartSystem();

        /// <summary>
        /// Operation contract to stop the system.
        /// </summary>
        [OperationContract]
        void StopSystem();

        #endregion //system methods

        #region line information methods

        /// <summary>
        /// Retrieves line activity information from ASE
        /// </summary>
        [OperationContract]
        LineActivity GetLineActivity();

        #region general line info

        /// <summary>
        /// Operation contract to check is line details are changed.
        /// </summary>
        [OperationContract]
        bool IsGeneralLineInfoChanged();

        /// <summary>
        /// Returns the line general information as dictionary object
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetGeneralLineInfo();

        #endregion

        #region line status info

        /// <summary>
        /// Operation contract to check if the line status has changed.
        /// </summary>
        [OperationContract]
        bool IsLineStatusChanged();

        /// <summary>
        /// Operation contract to get LineStatusCode information
        /// </summary>        
        [OperationContract]
        LineStatusCode GetLineStatusCode();

        /// <summary>
        /// Operation contract to get LineStatus information
        /// </summary>        
        [OperationContract]
        LineStatusInfoCollection GetLineStatusInfoCollection();

        /// <summary>
        /// Operation contract to check is line in error state.
        /// </summary>
        [OperationContract]
        bool IsLineError();
        #endregion

        #endregion //line information methods

        #region ASE status and component methods

        #region plc status 

        /// <summary>
        /// Operation contract to check if any PLC status changes.
        /// </summary>
        [OperationContract]
        bool IsPLCStatusChanged();

        /// <summary>
        /// Gets PLC status from Cell Supervisor
        /// </summary>
        [OperationContract]
        ASEPLCStatusCollection GetPLCStatus();

        #endregion

        #region system status

        /// <summary>
        /// Operation contract to check is system status is changed.
        /// </summary>
        [OperationContract]
        bool IsSystemStatusChanged();

        /// <summary>
        /// Operation contract to get system status.
        /// </summary>        
        [OperationContract]
        SystemStatusCode GetSystemStatus();

        #endregion

        #region component methods

        /// <summary>
        /// Operation contract to check if component status is changed.
        /// </summary>
        [OperationContract]
        bool IsComponentStatusChanged();

        /// <summary>
        /// Operation contract to get component status object.
        /// </summary>
        [OperationContract]
        ActiveComponentCollection GetComponentStatus();

        #endregion

        #region msg box event



        #region event msgbox

        /// <summary>
        /// get event messages
        /// </summary>
        [OperationContract]
        ASEMessageFieldCollection GetAllEventMessages();

        /// <summary>
        /// get event msg data.
        /// </summary>
        [OperationContract]
        ASEMessageFieldCollection GetAllEventsData();

        /// <summary>
        /// get one msg info from array
        /// </summary>
        [OperationContract]
        ASEMessageField GetEventItem(string name);
        #endregion event msgbox
        #endregion

        #endregion //ASE status and component methods

        #region shortcuts methods

        /// <summary>
        /// gets all user access privileges
        /// </summary>
        [OperationContract]
        List<string> GetAllUserAccessPrivileges(string userName, string applicationName);

        /// <summary>
        /// gets all available CS tabs
        /// </summary>
        [OperationContract]
        CSTabCollection GetAvailableCSTabs(string applicationName);

        /// <summary>
        /// gets all CS sections for given tab
        /// </summary>
        [OperationContract]
        CSSectionCollection GetSectionsForCSTab(Guid tabId);
        
        /// <summary>
        /// gets all CS groups for given section
        /// </summary>
        [OperationContract]
        CSGroupCollection GetGroupsForCSSection(Guid sectionId);
        
        /// <summary>
        /// gets all items for given group
        /// </summary>
        [OperationContract]
        CSItemCollection GetItemsForCSGroup(Guid groupId);

        #endregion

        #region db methods
        /// <summary>
        /// get event messages
        /// </summary>
        [OperationContract]
        ASEMessageFieldCollection GetAllEventMessagesFromDB(); 

        /// <summary>
        /// get event msg data.
        /// </summary>
        [OperationContract]
        ASEMessageFieldCollection GetAllEventsDataFromDB();
        
        /// <summary>
        /// gets plc items from db.
        /// </summary>
        [OperationContract]
        ASEPLCStatusCollection GetPLCItemsFromDB();
        #endregion

        #region culture methods

        /// <summary>
        /// Gets the available cultures for the line.
        /// </summary>
        [OperationContract]
        List<CultureInfo> GetAvailableCultures();

        /// <summary>
        /// Operation contract to get translated name for given item
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetLocalizedItem(Guid itemId);

        /// <summary>
        /// Operation contract to get translated name for given tab
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetLocalizedTab(Guid tabId);

        /// <summary>
        /// Operation contract to get translated name for given section
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetLocalizedSection(Guid sectionId);

        /// <summary>
        /// Operation contract to get translated name for given group
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetLocalizedGroup(Guid groupId);


        #endregion

        #region Notifications
        #region Destination
        /// <summary>
        /// Create destination.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        Guid CreateDestination(SOLLETIXDestination dest);

        /// <summary>
        /// Create emails and sms items for new user.
        /// Operation contract
        /// </summary>
        [OperationContract]
        bool CreateEmailsAndSMSsForNotificationUser(NotificationUser dest);

        /// <summary>
        /// Get notification email and SMS items.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        NotificationAddressCollection GetEmailsAndSMSsForNotificationUser(NotificationUser dest);

        /// <summary>
        /// Update notification user.
        /// Operation contract
        /// </summary>
        [OperationContract]
        bool UpdateUserDestination(NotificationUser dest);

        /// <summary>
        /// Update notification email and sms items.
        /// Operation contract
        /// </summary>
        [OperationContract]
        bool UpdateAddressesInUserDestination(Guid destId, NotificationAddressCollection newList);

        /// <summary>
        /// Update notification user plc.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool UpdatePLCDestination(NotificationPLC dest);
        #endregion Destination

        #region Notification groups

        /// <summary>
        /// Gets all notification groups.
        /// Operation contract.
        /// </summary>
        /// <returns>Returns list of notification groups</returns>
        [OperationContract]
        SOLLETIXNotificationGroupCollection GetNotificationGroups();

        /// <summary>
        /// Gets all destinations for given notification group.
        /// Operation contract.
        /// </summary>
        /// <param name="groupId">notification group id</param>
        [OperationContract]
        SOLLETIXDestinationCollection GetDestinationsForGroup(Guid groupId);

        /// <summary>
        /// Gets all destinations
        /// Operation contract
        /// </summary>
        [OperationContract]
        SOLLETIXDestinationCollection GetAllTypesDestinations();

        /// <summary>
        /// Gets all user destinations.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        SOLLETIXDestinationCollection GetAllUserDestinations();

        /// <summary>
        /// Gets all plc destinations.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        SOLLETIXDestinationCollection GetAllPLCDestinations();

        /// <summary>
        /// Create new notification group.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool CreateNotificationGroup(SOLLETIXNotificationGroup group);

        /// <summary>
        /// Update notification group.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool UpdateNotificationGroup(SOLLETIXNotificationGroup group);

        /// <summary>
        /// Update destinations for given notification group.
        /// Operation contract
        /// </summary>
        /// <param name="groupId">Group to update</param>
        /// <param name="removeList">List of destinations to remove from given group</param>
        /// <param name="addList">List of destinations to add in given group</param>
        [OperationContract]
        bool UpdateDestinationsToNotificationGroup(Guid groupId, SOLLETIXDestinationCollection removeList, SOLLETIXDestinationCollection addList);

        /// <summary>
        /// Add destinations for notification group
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool AddDestinationsToNotificationGroup(SOLLETIXNotificationGroup group);
        #endregion Notification groups

        #region delete methods

        /// <summary>
        /// Operation contract to get one destination by id
        /// </summary>
        [OperationContract]
        SOLLETIXDestination GetDestinationById(Guid destId, SOLLETIXNotificationType type);

        /// <summary>
        /// Delete notification group.
        /// Operation contract.
        /// </summary>
        /// <param name="groupId">Id of the group to delete.</param>
        [OperationContract]
        bool DeleteNotificationGroup(Guid groupId);

        /// <summary>
        /// Delete destination of given type.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool DeleteDestination(Guid destId, SOLLETIXNotificationType type);
        #endregion delete methods

        #region Notifications

        /// <summary>
        /// Get all notifications.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        SOLLETIXNotificationCollection GetAllNotifications();

        /// <summary>
        /// Get all notification groups for given notification.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        SOLLETIXNotificationGroupCollection GetNotificationGroupsForNotification(Guid notificationId);

        /// <summary>
        /// Get all destinations for given notification
        /// Operation contract.
        /// </summary>
        [OperationContract]
        SOLLETIXDestinationCollection GetDestinationsForNotification(Guid notificationId);

        /// <summary>
        /// Add destinations and notification groups for notification
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool AddDestinationsToNotification(SOLLETIXNotification notification);

        /// <summary>
        /// Delete notification.
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool DeleteNotification(Guid notificationId);

        /// <summary>
        /// Create notification.
        /// Operation contract.
        /// </summary>
        /// <returns>Returns notification id</returns>
        [OperationContract]
        Guid CreateNotification(SOLLETIXNotification notification);

        /// <summary>
        /// Update notification
        /// Operation contract.
        /// </summary>
        [OperationContract]
        bool UpdateNotification(SOLLETIXNotification notification);

        /// <summary>
        /// Update destinations and notification groups for given notification.
        /// Operation contract.
        /// </summary>
        /// <param name="newGroups">All new notification groups that this notification should have.</param>
        /// <param name="newDestinations">All new destinations that this notification should have.</param>
        [OperationContract]
        bool UpdateDestinationsToNotification(Guid notificationId, SOLLETIXNotificationGroupCollection newGroups, SOLLETIXDestinationCollection newDestinations);
        #endregion Notifications

        #region get by name methods
        /// <summary>
        /// Operation contract to get one destination by name
        /// </summary>
        [OperationContract]
        SOLLETIXDestination GetDestinationByName(string name, SOLLETIXNotificationType type);

        /// <summary>
        /// Operation contract to get one notification group by name
        /// </summary>
        [OperationContract]
        SOLLETIXNotificationGroup GetNotificationGroupByName(string name);

        /// <summary>
        /// Operation contract to get one notification by name
        /// </summary>
        [OperationContract]
        SOLLETIXNotification GetNotificationByName(string name);
        #endregion
        #endregion //notification methods
    }
    #endregion Interface WAIASConfigServices
}
