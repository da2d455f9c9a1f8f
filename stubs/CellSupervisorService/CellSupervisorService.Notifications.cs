// Stand-in for the Cell Supervisor service: the notification operations that the site's
// ~/Notification/ pages call (destinations, their e-mail/SMS addresses, groups, notifications and
// the links between them), kept in one XML data file so that what one page saves the next reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using MelsaNix;

namespace CellSupervisorService
{
    public partial class CellSupervisorService
    {
        /// <summary>The notification store as it stands in the data file.</summary>
        [DataContract]
        [KnownType(typeof(NotificationUser))]
        [KnownType(typeof(NotificationPLC))]
        public class NotificationStore
        {
            [DataMember] public SOLLETIXDestinationCollection Destinations = new SOLLETIXDestinationCollection();
            [DataMember] public NotificationAddressCollection Addresses = new NotificationAddressCollection();
            [DataMember] public SOLLETIXNotificationGroupCollection Groups = new SOLLETIXNotificationGroupCollection();
            [DataMember] public SOLLETIXNotificationCollection Notifications = new SOLLETIXNotificationCollection();
            /// <summary>Group id, destination id.</summary>
            [DataMember] public List<KeyValuePair<Guid, Guid>> GroupDestinations = new List<KeyValuePair<Guid, Guid>>();
            /// <summary>Notification id, group id.</summary>
            [DataMember] public List<KeyValuePair<Guid, Guid>> NotificationGroups = new List<KeyValuePair<Guid, Guid>>();
            /// <summary>Notification id, destination id.</summary>
            [DataMember] public List<KeyValuePair<Guid, Guid>> NotificationDestinations = new List<KeyValuePair<Guid, Guid>>();
        }

        private static readonly object _notificationLock = new object();

        /// <summary>The notification data file, beside the service's other data files.</summary>
        public string NotificationsFile
        {
            get { return Path.Combine(DataDirectory, "notifications.xml"); }
        }

        private T Read<T>(Func<NotificationStore, T> read)
        {
            lock (_notificationLock)
            {
                return read(LoadStore());
            }
        }

        private bool Change(Func<NotificationStore, bool> change)
        {
            lock (_notificationLock)
            {
                NotificationStore store = LoadStore();
                bool changed = change(store);
                if (changed)
                {
                    string temp = NotificationsFile + ".tmp";
                    using (FileStream stream = File.Create(temp))
                    {
                        new DataContractSerializer(typeof(NotificationStore)).WriteObject(stream, store);
                    }
                    if (File.Exists(NotificationsFile)) File.Delete(NotificationsFile);
                    File.Move(temp, NotificationsFile);
                }
                return changed;
            }
        }

        private NotificationStore LoadStore()
        {
            if (!File.Exists(NotificationsFile)) return new NotificationStore();
            using (FileStream stream = File.OpenRead(NotificationsFile))
            {
                return (NotificationStore)new DataContractSerializer(typeof(NotificationStore)).ReadObject(stream);
            }
        }

        /// <summary>A user destination is handed out with its addresses.</summary>
        private static SOLLETIXDestination WithAddresses(NotificationStore store, SOLLETIXDestination dest)
        {
            NotificationUser user = dest as NotificationUser;
            if (user != null)
            {
                user.Addresses = new NotificationAddressCollection(store.Addresses.Where(a => a.OwnerId == user.Id));
            }
            return dest;
        }

        private static SOLLETIXDestinationCollection Destinations(NotificationStore store, Func<SOLLETIXDestination, bool> match)
        {
            return new SOLLETIXDestinationCollection(store.Destinations.Where(match).Select(d => WithAddresses(store, d)).ToList());
        }

        private static void Link(List<KeyValuePair<Guid, Guid>> links, Guid from, IEnumerable<Guid> to)
        {
            foreach (Guid id in to)
            {
                KeyValuePair<Guid, Guid> link = new KeyValuePair<Guid, Guid>(from, id);
                if (!links.Contains(link)) links.Add(link);
            }
        }

        private static IEnumerable<Guid> Ids(IEnumerable<SOLLETIXDestination> list)
        {
            return list == null ? Enumerable.Empty<Guid>() : list.Where(d => d != null).Select(d => d.Id);
        }

        private static IEnumerable<Guid> Ids(IEnumerable<SOLLETIXNotificationGroup> list)
        {
            return list == null ? Enumerable.Empty<Guid>() : list.Where(g => g != null).Select(g => g.Id);
        }

        #region Destination

        public Guid CreateDestination(SOLLETIXDestination dest)
        {
            if (dest == null) return Guid.Empty;
            if (dest.Id == Guid.Empty) dest.Id = Guid.NewGuid();
            NotificationUser user = dest as NotificationUser;
            if (user != null) user.Addresses = new NotificationAddressCollection();
            Change(store => { store.Destinations.Add(dest); return true; });
            return dest.Id;
        }

        public bool CreateEmailsAndSMSsForNotificationUser(NotificationUser dest)
        {
            if (dest == null) return false;
            return Change(store =>
            {
                if (!store.Destinations.Any(d => d.Id == dest.Id)) return false;
                foreach (NotificationAddress address in dest.Addresses)
                {
                    address.OwnerId = dest.Id;
                    store.Addresses.Add(address);
                }
                return true;
            });
        }

        public NotificationAddressCollection GetEmailsAndSMSsForNotificationUser(NotificationUser dest)
        {
            return Read(store => new NotificationAddressCollection(store.Addresses.Where(a => dest != null && a.OwnerId == dest.Id)));
        }

        public bool UpdateUserDestination(NotificationUser dest)
        {
            return Change(store =>
            {
                SOLLETIXDestination old = store.Destinations.FirstOrDefault(d => dest != null && d.Id == dest.Id && d is NotificationUser);
                if (old == null) return false;
                old.Name = dest.Name;
                old.Active = dest.Active;
                return true;
            });
        }

        public bool UpdateAddressesInUserDestination(Guid destId, NotificationAddressCollection newList)
        {
            return Change(store =>
            {
                if (!store.Destinations.Any(d => d.Id == destId)) return false;
                store.Addresses.RemoveAll(a => a.OwnerId == destId);
                foreach (NotificationAddress address in newList ?? new NotificationAddressCollection())
                {
                    address.OwnerId = destId;
                    store.Addresses.Add(address);
                }
                return true;
            });
        }

        public bool UpdatePLCDestination(NotificationPLC dest)
        {
            return Change(store =>
            {
                NotificationPLC old = store.Destinations.OfType<NotificationPLC>().FirstOrDefault(d => dest != null && d.Id == dest.Id);
                if (old == null) return false;
                old.Name = dest.Name;
                old.Active = dest.Active;
                old.PLCName = dest.PLCName;
                old.UniqueName = dest.UniqueName;
                old.On = dest.On;
                return true;
            });
        }

        public SOLLETIXDestinationCollection GetAllTypesDestinations()
        {
            return Read(store => Destinations(store, d => true));
        }

        public SOLLETIXDestinationCollection GetAllUserDestinations()
        {
            return Read(store => Destinations(store, d => d.Type == SOLLETIXNotificationType.NOTIFY_USER));
        }

        public SOLLETIXDestinationCollection GetAllPLCDestinations()
        {
            return Read(store => Destinations(store, d => d.Type == SOLLETIXNotificationType.NOTIFY_PLC));
        }

        public SOLLETIXDestination GetDestinationById(Guid destId, SOLLETIXNotificationType type)
        {
            return Read(store => Destinations(store, d => d.Id == destId && d.Type == type).FirstOrDefault());
        }

        public SOLLETIXDestination GetDestinationByName(string name, SOLLETIXNotificationType type)
        {
            return Read(store => Destinations(store, d => d.Name == name && d.Type == type).FirstOrDefault());
        }

        public bool DeleteDestination(Guid destId, SOLLETIXNotificationType type)
        {
            return Change(store =>
            {
                if (store.Destinations.RemoveAll(d => d.Id == destId && d.Type == type) == 0) return false;
                store.Addresses.RemoveAll(a => a.OwnerId == destId);
                store.GroupDestinations.RemoveAll(l => l.Value == destId);
                store.NotificationDestinations.RemoveAll(l => l.Value == destId);
                return true;
            });
        }

        #endregion

        #region Notification groups

        public SOLLETIXNotificationGroupCollection GetNotificationGroups()
        {
            return Read(store => store.Groups);
        }

        public SOLLETIXNotificationGroup GetNotificationGroupByName(string name)
        {
            return Read(store => store.Groups.FirstOrDefault(g => g.GroupName == name));
        }

        public SOLLETIXDestinationCollection GetDestinationsForGroup(Guid groupId)
        {
            return Read(store => Destinations(store, d => store.GroupDestinations.Contains(new KeyValuePair<Guid, Guid>(groupId, d.Id))));
        }

        public bool CreateNotificationGroup(SOLLETIXNotificationGroup group)
        {
            if (group == null) return false;
            SOLLETIXNotificationGroup record = new SOLLETIXNotificationGroup(group);
            record.Destination = new SOLLETIXDestinationCollection();
            return Change(store => { store.Groups.Add(record); return true; });
        }

        public bool UpdateNotificationGroup(SOLLETIXNotificationGroup group)
        {
            return Change(store =>
            {
                SOLLETIXNotificationGroup old = store.Groups.FirstOrDefault(g => group != null && g.Id == group.Id);
                if (old == null) return false;
                old.GroupName = group.GroupName;
                old.Description = group.Description;
                old.Active = group.Active;
                return true;
            });
        }

        public bool AddDestinationsToNotificationGroup(SOLLETIXNotificationGroup group)
        {
            return Change(store =>
            {
                if (!store.Groups.Any(g => group != null && g.Id == group.Id)) return false;
                Link(store.GroupDestinations, group.Id, Ids(group.Destination));
                return true;
            });
        }

        public bool UpdateDestinationsToNotificationGroup(Guid groupId, SOLLETIXDestinationCollection removeList, SOLLETIXDestinationCollection addList)
        {
            return Change(store =>
            {
                if (!store.Groups.Any(g => g.Id == groupId)) return false;
                List<Guid> removed = Ids(removeList).ToList();
                store.GroupDestinations.RemoveAll(l => l.Key == groupId && removed.Contains(l.Value));
                Link(store.GroupDestinations, groupId, Ids(addList));
                return true;
            });
        }

        public bool DeleteNotificationGroup(Guid groupId)
        {
            return Change(store =>
            {
                if (store.Groups.RemoveAll(g => g.Id == groupId) == 0) return false;
                store.GroupDestinations.RemoveAll(l => l.Key == groupId);
                store.NotificationGroups.RemoveAll(l => l.Value == groupId);
                return true;
            });
        }

        #endregion

        #region Notifications

        public SOLLETIXNotificationCollection GetAllNotifications()
        {
            return Read(store => store.Notifications);
        }

        public SOLLETIXNotification GetNotificationByName(string name)
        {
            return Read(store => store.Notifications.FirstOrDefault(n => n.Name == name));
        }

        public SOLLETIXNotificationGroupCollection GetNotificationGroupsForNotification(Guid notificationId)
        {
            return Read(store => new SOLLETIXNotificationGroupCollection(
                store.Groups.Where(g => store.NotificationGroups.Contains(new KeyValuePair<Guid, Guid>(notificationId, g.Id)))));
        }

        public SOLLETIXDestinationCollection GetDestinationsForNotification(Guid notificationId)
        {
            return Read(store => Destinations(store, d => store.NotificationDestinations.Contains(new KeyValuePair<Guid, Guid>(notificationId, d.Id))));
        }

        public Guid CreateNotification(SOLLETIXNotification notification)
        {
            if (notification == null) return Guid.Empty;
            if (notification.Id == Guid.Empty) notification.Id = Guid.NewGuid();
            SOLLETIXNotification record = new SOLLETIXNotification(notification.Name);
            record.Id = notification.Id;
            record.Description = notification.Description;
            record.Predefined = notification.Predefined;
            Change(store => { store.Notifications.Add(record); return true; });
            return record.Id;
        }

        public bool UpdateNotification(SOLLETIXNotification notification)
        {
            return Change(store =>
            {
                SOLLETIXNotification old = store.Notifications.FirstOrDefault(n => notification != null && n.Id == notification.Id);
                if (old == null) return false;
                old.Name = notification.Name;
                old.Description = notification.Description;
                old.Predefined = notification.Predefined;
                return true;
            });
        }

        public bool AddDestinationsToNotification(SOLLETIXNotification notification)
        {
            return Change(store =>
            {
                if (!store.Notifications.Any(n => notification != null && n.Id == notification.Id)) return false;
                Link(store.NotificationGroups, notification.Id, Ids(notification.Groups));
                Link(store.NotificationDestinations, notification.Id, Ids(notification.Destination));
                return true;
            });
        }

        public bool UpdateDestinationsToNotification(Guid notificationId, SOLLETIXNotificationGroupCollection newGroups, SOLLETIXDestinationCollection newDestinations)
        {
            return Change(store =>
            {
                if (!store.Notifications.Any(n => n.Id == notificationId)) return false;
                store.NotificationGroups.RemoveAll(l => l.Key == notificationId);
                store.NotificationDestinations.RemoveAll(l => l.Key == notificationId);
                Link(store.NotificationGroups, notificationId, Ids(newGroups));
                Link(store.NotificationDestinations, notificationId, Ids(newDestinations));
                return true;
            });
        }

        public bool DeleteNotification(Guid notificationId)
        {
            return Change(store =>
            {
                if (store.Notifications.RemoveAll(n => n.Id == notificationId) == 0) return false;
                store.NotificationGroups.RemoveAll(l => l.Key == notificationId);
                store.NotificationDestinations.RemoveAll(l => l.Key == notificationId);
                return true;
            });
        }

        #endregion
    }
}
