/*
 * Models event notifications and the places they are sent. SOLLETIXDestination is the base for
 * each destination kind. NotificationPLC and NotificationUser are registered as known and
 * XML-included types, so lists typed to the base can carry either subclass through serialization.
 * Setting a destination's Type also rewrites its TypeAsString text. SOLLETIXNotification holds an
 * event's name, its description and two lists: direct destinations and notification groups, each
 * group with its own destinations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 메일발송, 송장인쇄, PLC데이타 전송 등의 Notification 그룹 정보
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(NotificationPLC))]
    [XmlInclude(typeof(NotificationUser))]
    [KnownType(typeof(SOLLETIXDestination))]
    [KnownType(typeof(NotificationPLC))]
    [KnownType(typeof(NotificationUser))]
    public class SOLLETIXDestination
    {
        /// <summary>
        /// Type is not assigned here, so _type keeps the enum's default value and TypeAsString
        /// stays "UNDEFINED" until a subclass constructor or a caller sets Type.
        /// </summary>
        public SOLLETIXDestination()
        {
            Id = Guid.NewGuid();
        }

        public SOLLETIXDestination(string name, SOLLETIXNotificationType type, bool isActive)
        {
            Id = Guid.NewGuid();
            _name = name;
            // This goes through the property rather than the field so that the setter's switch
            // fills TypeAsString; for example, NOTIFY_PLC yields "PLC".
            Type = type;
            _active = isActive;
        }

        /// <summary>
        /// Notification 고유 아이디
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        private string _name = "";

        /// <summary>
        /// Notification 이름
        /// </summary>
        [DataMember]
        public string Name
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

        private SOLLETIXNotificationType _type;

        /// <summary>
        /// Notification 타입
        /// </summary>
        [DataMember]
        public SOLLETIXNotificationType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                // Only NOTIFY_USER and NOTIFY_PLC map to text here. Any other value, including
                // NOTIFY_EMAIL and NOTIFY_SMS, gives "UNDEFINED".
                switch (_type)
                {
                    case SOLLETIXNotificationType.NOTIFY_USER:
                        _strType = "USER";
                        break;
                    case SOLLETIXNotificationType.NOTIFY_PLC:
                        _strType = "PLC";
                        break;
                    default:
                        _strType = "UNDEFINED";
                        break;
                }

            }
        }

        bool _active = true;

        /// <summary>
        /// Notification 사용여부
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


        private string _strType = "UNDEFINED";
        /// <summary>
        /// Notification 타입을 문자열 형태로 
        /// </summary>
        [DataMember]
        public string TypeAsString
        {
            get
            {
                return _strType;
            }
            // This writes the text without touching _type, so the two can disagree. By default
            // DataContractSerializer reads members in alphabetical order, so TypeAsString is
            // applied after Type and the stored text replaces the value Type's setter computed.
            set
            {
                _strType = value;
            }
        }

    }

    /// <summary>
    /// 이벤트 발생시 Notification 을 전송할 대상 그룹
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(NotificationUser))]
    [KnownType(typeof(SOLLETIXDestination))]
    [KnownType(typeof(NotificationPLC))]
    public class SOLLETIXDestinationCollection : List<SOLLETIXDestination>
    {
        public SOLLETIXDestinationCollection()
            : base()
        {

        }

        public SOLLETIXDestinationCollection(IEnumerable<SOLLETIXDestination> prototype)
            : base(prototype)
        {

        }
    }

    /// <summary>
    /// 이벤트 정보
    /// </summary>
    public class SOLLETIXNotification
    {
        /// <summary>
        /// 기본 생성자
        /// </summary>
        public SOLLETIXNotification()
        {
            Id = Guid.NewGuid();
        }

        public SOLLETIXNotification(string name)
        {
            Id = Guid.NewGuid();
            _name = name;
        }

        /// <summary>
        /// 이벤트 정의 아이템 고유 아이디
        /// </summary>

        [DataMember]
        public Guid Id { get; set; }

        private string _name = string.Empty;
        /// <summary>
        /// 이벤트 아이템 이름(Fault Code 는 실패코드 또는 성공코드
        /// </summary>
        [DataMember]
        public string Name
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

        private string _description = string.Empty;
        /// <summary>
        /// 이벤트 아이템 설명(Fault Code 는 실패사유 값 또는 성공 리턴 코드)
        /// </summary>
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// 미리 정의된것인지 여부
        /// </summary>
        [DataMember]
        public bool Predefined { get; set; }

        /// <summary>
        /// Starts as an empty list, so a newly constructed notification has a Destination list
        /// ready to add to.
        /// </summary>
        private SOLLETIXDestinationCollection _destination = new SOLLETIXDestinationCollection();

        /// <summary>
        /// 이벤트 발생시 Notification 을 전송할 대상목록
        /// </summary>

        [DataMember]
        public SOLLETIXDestinationCollection Destination
        {
            get
            {
                return _destination;
            }
            // Assigning null empties the current list in place instead of storing null, so any
            // other holder of that same list instance sees it emptied too. A non-null list is
            // stored as given, not copied, so later changes made by the caller show up here.
            set
            {
                if (value == null)
                {
                    _destination.Clear();
                    return;
                }

                _destination = value;
            }
        }

        /// <summary>
        /// Groups follows the same null rule as Destination. Because each group carries its own
        /// Destination list, destinations can be listed both directly on the notification and
        /// inside its groups.
        /// </summary>
        private SOLLETIXNotificationGroupCollection _groups = new SOLLETIXNotificationGroupCollection();

        /// <summary>
        /// 이벤트 발생시 Notification 을 전송할 그룹목록
        /// </summary>
        [DataMember]
        public SOLLETIXNotificationGroupCollection Groups
        {
            get
            {
                return _groups;
            }
            set
            {
                if (value == null)
                {
                    _groups.Clear();
                    return;
                }

                _groups = value;
            }
        }
    }

    /// <summary>
    /// 이벤트 정보 컬렉션
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(SOLLETIXNotification))]
    public class SOLLETIXNotificationCollection : List<SOLLETIXNotification>
    {
        public SOLLETIXNotificationCollection()
            : base()
        {

        }

        public SOLLETIXNotificationCollection(IEnumerable<SOLLETIXNotification> prototype)
            : base(prototype)
        {

        }
    }
}
