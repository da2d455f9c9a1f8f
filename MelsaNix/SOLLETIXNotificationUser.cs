/*
 * A destination that stands for a user reached through a list of e-mail or SMS addresses. Both
 * constructors set Type to NOTIFY_USER, so TypeAsString becomes "USER".
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 사용자에 대한 Notification 정보
    /// 사용자, E-Mail주소, SMS Address 정보로 이루어진다
    /// </summary>
    
    [DataContract]
    public class NotificationUser : SOLLETIXDestination
    {
        /// <summary>
        /// The base default constructor runs first, then assigning Type through its setter turns
        /// TypeAsString from "UNDEFINED" into "USER".
        /// </summary>
        public NotificationUser()
        {
            Type = SOLLETIXNotificationType.NOTIFY_USER;
        }

        public NotificationUser(string name, NotificationAddressCollection addresses, bool isActive)
            : base(name, SOLLETIXNotificationType.NOTIFY_USER, isActive)
        {
            // The collection is stored as is, bypassing the Addresses setter, so a null argument
            // leaves _addresses null rather than empty.
            _addresses = addresses;
        }

        private NotificationAddressCollection _addresses = new NotificationAddressCollection();
        /// <summary>
        /// 사용자의 Notification 정보
        /// </summary>
        [DataMember]
        public NotificationAddressCollection Addresses
        {
            get
            {
                return _addresses;
            }
            set
            {
                // Null empties the current address list in place, and a non-null list is kept by
                // reference.
                if (value == null)
                {
                    _addresses.Clear();
                    return;
                }

                _addresses = value;
            }
        }




    }

    /// <summary>
    /// 사용자에 대한 Notification 정보 컬렉션
    /// 사용자, E-Mail주소, SMS Address 정보로 이루어진다
    /// </summary>
    [KnownType(typeof(NotificationUser))]
    [CollectionDataContract]
    public class NotificationUserCollection : List<NotificationUser>
    {
        public NotificationUserCollection()
            : base()
        {

        }

        public NotificationUserCollection(IEnumerable<NotificationUser> prototype)
            : base(prototype)
        {

        }
    }


}
