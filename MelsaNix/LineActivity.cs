using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// Name/value pair for one line status counter; the value is unsigned, so it cannot carry
    /// negatives.
    /// </summary>
    [DataContract]
    public class LineStatusInfo
    {
        /// <summary>
        /// Info Dictionary의 Key
        /// </summary>
        [DataMember]
        public string ItemName {get;set;}
        /// <summary>
        /// Info Dictionary의 Value
        /// </summary>
        [DataMember]
        public uint ItemValue  {get;set;}
    }
    
    /// <summary>
    /// LineStatus 
    /// </summary>
    [KnownType(typeof(LineStatusInfo))]
    [CollectionDataContract]
    public class LineStatusInfoCollection : List<LineStatusInfo>
    {
        /// <summary>
        /// The copy constructor shares the info objects with the source sequence.
        /// </summary>
        public LineStatusInfoCollection()
            : base()
        { }

        public LineStatusInfoCollection(IEnumerable<LineStatusInfo> prototype)
            : base(prototype)
        { }
    }

    /// <summary>
    /// LineStatus Class
    /// </summary>
    [DataContract]
    public class LineActivity
    {
        /// <summary>
        /// LineStatusInfoCollection 라인상태정보 리스트
        /// </summary>
        [DataMember]
        public LineStatusInfoCollection LineStatus { get; set; }

        /// <summary>
        /// 통합검사기 LineStatus Code
        /// </summary>
        [DataMember]
        public LineStatusCode LineStatusCode { get; set; }

        /// <summary>
        /// Line Error Code
        /// </summary>
        [DataMember]
        public bool LineError { get; set; }

        /// <summary>
        /// 통합검사기 Data Dictionary(Key 와 Value 모두 String 형변환 된 값)
        /// </summary>
        [DataMember]
        public Dictionary<string, string> GeneralLineInfo { get; set; }        
    }
}
