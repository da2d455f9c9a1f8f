/*
 * Holds one e-mail or SMS address of a user, marked with an owner id and an active flag, plus a
 * serializable list of such addresses. The address kind is kept twice, as the Type enum and as
 * TypeAsString text. Only the Type setter keeps the two in step, mapping just the e-mail and SMS
 * kinds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 사용자의 이메일, SMS 정보
    /// </summary>
    [DataContract]
    public class NotificationAddress
    {
        public NotificationAddress()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Type is left unset here, so TypeAsString stays "UNDEFINED" until Type is assigned. The
        /// address argument becomes the Display text.
        /// </summary>
        public NotificationAddress(string address, bool isActive)
        {
            Id = Guid.NewGuid();
            _display = address;
            _active = isActive;
        }

        /// <summary>
        /// 이메일, SMS 주소 고유 아이디
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        private SOLLETIXNotificationType _type;

        /// <summary>
        /// 이메일, SMS 주소 타입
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

                // Only NOTIFY_EMAIL and NOTIFY_SMS map to text here, the reverse of
                // SOLLETIXDestination's mapping. For example, NOTIFY_SMS gives "SMS", while
                // NOTIFY_USER gives "UNDEFINED".
                switch (_type)
                {
                    case SOLLETIXNotificationType.NOTIFY_EMAIL:
                        _strType = "EMAIL";
                        break;

                    case SOLLETIXNotificationType.NOTIFY_SMS:
                        _strType = "SMS";
                        break;

                    default:
                        _strType = "UNDEFINED";
                        break;
                }
            }
        }
        /// <summary>
        /// 이메일, SMS 주소 화면 표시용 문자열
        /// </summary>
        private string _display = string.Empty;
        [DataMember]
        public string Display
        {
            get
            {
                return _display;
            }
            set
            {
                _display = value;
            }
        }

        bool _active = true;

        /// <summary>
        /// 주소 사용여부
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

        /// <summary>
        /// 주소 정보 소유자 아이디
        /// </summary>
        [DataMember]
        public Guid OwnerId { get; set; }

        private string _strType = "UNDEFINED";

        /// <summary>
        /// 주소타입 문자열로 표시한 값
        /// </summary>
        [DataMember]
        public string TypeAsString
        {
            get
            {
                return _strType;
            }
            // This overwrites the text alone. With the default alphabetical member order, the
            // serializer applies it after Type, so the stored string wins over the one the Type
            // setter computed.
            set
            {
                _strType = value;
            }
        }
    }


    [CollectionDataContract]
    [KnownType(typeof(NotificationAddress))]
    public class NotificationAddressCollection : List<NotificationAddress>
    {
        public NotificationAddressCollection()
            : base()
        {

        }

        public NotificationAddressCollection(IEnumerable<NotificationAddress> prototype)
            : base(prototype)
        {

        }
    }
}
