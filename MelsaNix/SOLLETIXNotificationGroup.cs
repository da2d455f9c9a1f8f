/*
 * A named group of notification destinations, with a description and an active flag, plus a
 * serializable list of such groups. A group is built empty, from a name, or as a copy of another
 * group. The copy takes the other group's id and shares its destination objects. Destination
 * follows the same null-clears, otherwise-store-as-given rule used by the other list properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 이메일, SMS Notification 정보
    /// </summary>
    [DataContract]
    [KnownType(typeof(SOLLETIXDestinationCollection))]
    public class SOLLETIXNotificationGroup
    {
        public SOLLETIXNotificationGroup()
        {
            Id = Guid.NewGuid();
            Description = string.Empty;
        }

        public SOLLETIXNotificationGroup(string name,bool isActive)
        {
            Id = Guid.NewGuid();
            _name = name;
            Description = string.Empty;
            _active = isActive;
        }

        /// <summary>
        /// The copy keeps the source's Id, so both groups carry the same identifier.
        /// </summary>
        public SOLLETIXNotificationGroup(SOLLETIXNotificationGroup group)
        {
            // With a null source nothing is assigned: Id stays Guid.Empty and Description stays
            // null. The name, the list and Active keep their field defaults of an empty string, an
            // empty list and true.
            if (group != null)
            {
                Id = group.Id;
                _name = group.GroupName;
                Description = group.Description;

                if (group.Destination.Count > 0)
                {
                    // The list is new, but it holds the same destination objects as the source.
                    // Editing one destination changes it in both groups, while adding or removing
                    // entries in one group does not affect the other.
                    _destination.AddRange(group._destination);
                }

                // Active is read from the field directly. Without this line every copy would reset
                // to the default true.
                _active = group._active;
            }
        }

        /// <summary>
        /// 이메일, SMS Notification 그룹 아이템의 고유 식별자
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// 이메일, SMS Notification 그룹에 대한 설명
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        private string _name = string.Empty;

        /// <summary>
        /// 이메일, SMS Notification 그룹 이름
        /// </summary>
        [DataMember]
        public string GroupName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private SOLLETIXDestinationCollection _destination = new SOLLETIXDestinationCollection();
        /// <summary>
        /// 이메일, SMS Notification 그룹 목록
        /// </summary>
        [DataMember]
        public SOLLETIXDestinationCollection Destination
        {
            get
            {
                return _destination;
            }
            set
            {
                // Null clears the list in place, so any other holder of this list instance sees it
                // emptied.
                if (value == null)
                {
                    _destination.Clear();
                    return;
                }

                _destination = value;
            }
        }

        private bool _active = true;
        /// <summary>
        /// 그룹의 활성화 정보
        /// </summary>
        [DataMember]
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }
    }

    [KnownType(typeof(SOLLETIXNotificationGroup))]
    [CollectionDataContract]
    public class SOLLETIXNotificationGroupCollection : List<SOLLETIXNotificationGroup>
    {
        public SOLLETIXNotificationGroupCollection()
            : base()
        {

        }

        public SOLLETIXNotificationGroupCollection(IEnumerable<SOLLETIXNotificationGroup> prototype)
            : base(prototype)
        {

        }
    }
}
