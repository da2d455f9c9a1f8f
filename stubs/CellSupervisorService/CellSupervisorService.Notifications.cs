// Stand-in for the Cell Supervisor WCF service: the notification operations (destinations, addresses,
// groups, notifications and their links). Placeholders only; the notification store replaces them.
using System;
using MelsaNix;

namespace CellSupervisorService
{
    public partial class CellSupervisorService
    {
        public Guid CreateDestination(SOLLETIXDestination dest) { throw new NotImplementedException(); }
        public bool CreateEmailsAndSMSsForNotificationUser(NotificationUser dest) { throw new NotImplementedException(); }
        public NotificationAddressCollection GetEmailsAndSMSsForNotificationUser(NotificationUser dest) { throw new NotImplementedException(); }
        public bool UpdateUserDestination(NotificationUser dest) { throw new NotImplementedException(); }
        public bool UpdateAddressesInUserDestination(Guid destId, NotificationAddressCollection newList) { throw new NotImplementedException(); }
        public bool UpdatePLCDestination(NotificationPLC dest) { throw new NotImplementedException(); }
        public SOLLETIXNotificationGroupCollection GetNotificationGroups() { throw new NotImplementedException(); }
        public SOLLETIXDestinationCollection GetDestinationsForGroup(Guid groupId) { throw new NotImplementedException(); }
        public SOLLETIXDestinationCollection GetAllTypesDestinations() { throw new NotImplementedException(); }
        public SOLLETIXDestinationCollection GetAllUserDestinations() { throw new NotImplementedException(); }
        public SOLLETIXDestinationCollection GetAllPLCDestinations() { throw new NotImplementedException(); }
        public bool CreateNotificationGroup(SOLLETIXNotificationGroup group) { throw new NotImplementedException(); }
        public bool UpdateNotificationGroup(SOLLETIXNotificationGroup group) { throw new NotImplementedException(); }
        public bool UpdateDestinationsToNotificationGroup(Guid groupId, SOLLETIXDestinationCollection removeList, SOLLETIXDestinationCollection addList) { throw new NotImplementedException(); }
        public bool AddDestinationsToNotificationGroup(SOLLETIXNotificationGroup group) { throw new NotImplementedException(); }
        public SOLLETIXDestination GetDestinationById(Guid destId, SOLLETIXNotificationType type) { throw new NotImplementedException(); }
        public bool DeleteNotificationGroup(Guid groupId) { throw new NotImplementedException(); }
        public bool DeleteDestination(Guid destId, SOLLETIXNotificationType type) { throw new NotImplementedException(); }
        public SOLLETIXNotificationCollection GetAllNotifications() { throw new NotImplementedException(); }
        public SOLLETIXNotificationGroupCollection GetNotificationGroupsForNotification(Guid notificationId) { throw new NotImplementedException(); }
        public SOLLETIXDestinationCollection GetDestinationsForNotification(Guid notificationId) { throw new NotImplementedException(); }
        public bool AddDestinationsToNotification(SOLLETIXNotification notification) { throw new NotImplementedException(); }
        public bool DeleteNotification(Guid notificationId) { throw new NotImplementedException(); }
        public Guid CreateNotification(SOLLETIXNotification notification) { throw new NotImplementedException(); }
        public bool UpdateNotification(SOLLETIXNotification notification) { throw new NotImplementedException(); }
        public bool UpdateDestinationsToNotification(Guid notificationId, SOLLETIXNotificationGroupCollection newGroups, SOLLETIXDestinationCollection newDestinations) { throw new NotImplementedException(); }
        public SOLLETIXDestination GetDestinationByName(string name, SOLLETIXNotificationType type) { throw new NotImplementedException(); }
        public SOLLETIXNotificationGroup GetNotificationGroupByName(string name) { throw new NotImplementedException(); }
        public SOLLETIXNotification GetNotificationByName(string name) { throw new NotImplementedException(); }
    }
}
