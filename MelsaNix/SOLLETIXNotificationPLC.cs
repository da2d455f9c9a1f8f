using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 노티피케이션 이벤트 발생시 PLC Disital 데이터 전송에 관한정보
    /// </summary>
    [DataContract]
    public class NotificationPLC : SOLLETIXDestination
    {
        /// <summary>
        /// The setter also makes TypeAsString "PLC", since derived constructors run after the base
        /// one.
        /// </summary>
        public NotificationPLC()
        {
            Type = SOLLETIXNotificationType.NOTIFY_PLC;
        }

        /// <summary>
        /// The base constructor sets Type, which gives TypeAsString "PLC".
        /// </summary>
        public NotificationPLC(string name, string plcName, string uniqueName, bool on, bool isActive)
            : base(name, SOLLETIXNotificationType.NOTIFY_PLC, isActive)
        {
            _plcName = plcName;
            _uniqueName = uniqueName;
            _On = on;
        }
        
        /// <summary>
        /// PLCName and UniqueName default to empty strings, not null.
        /// </summary>
        private string _plcName = string.Empty;

        /// <summary>
        /// configuration 파일에 정의된(OPCDeviceConfiguration) 아이템의 실제 이름
        /// </summary>
        [DataMember]
        public string PLCName
        {
            get
            {
                return _plcName;
            }
            set
            {
                _plcName = value;
            }
        }

        private string _uniqueName = string.Empty;

        /// <summary>
        /// PLC Notification 을 전송할 아이템의 Unique 한상요
        /// </summary>
        [DataMember]
        public string UniqueName
        {
            get
            {
                return _uniqueName;
            }
            set
            {
                _uniqueName = value;
            }
        }

        /// <summary>
        /// Defaults to false, meaning OFF.
        /// </summary>
        private bool _On;
        
        /// <summary>
        /// PLC를 On 할 것인지, OFF 할것인지 여부
        /// </summary>
        [DataMember]
        public bool On
        {
            get
            {
                return _On;
            }
            set
            {
                _On = value;
            }
        }
    }

    /// <summary>
    /// 노티피케이션 이벤트 발생시 PLC Disital 데이터 전송에 관한정보 컬렉션
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(NotificationPLC))]
    public class NotificationPLCCollection : List<NotificationPLC>
    {
        /// <summary>
        /// Holds only NotificationPLC; use SOLLETIXDestinationCollection to mix destination kinds.
        /// </summary>
        public NotificationPLCCollection()
            : base()
        {

        }

        public NotificationPLCCollection(IEnumerable<NotificationPLC> prototype)
            : base(prototype)
        {

        }
    }
}
