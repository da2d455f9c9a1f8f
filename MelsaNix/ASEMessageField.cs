/*
 * Serializable records that carry named values as text. ASEMessageField pairs a name with a value
 * and the name of its type, and ASEPLCStatus adds a unique name and a description. Each record has
 * a List-based collection marked as a collection data contract, so a whole list can be sent or
 * stored as one contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    [DataContract]
    public class ASEMessageField
    {
        /// <summary>
        /// 데이터 이름( MessageFieldDeviceType, MessageFieldDeviceID, MessageFieldValue, MessageFieldValueDataType)
        /// </summary>
        [DataMember]
        public string Name{get;set;}
        /// <summary>
        /// 데이터 값
        /// </summary>
        [DataMember]
        public string Value{get;set;}
        /// <summary>
        /// 데이터 값 Type
        /// </summary>
        [DataMember]
        public string ValueDataType { get; set; }

    }

    /// <summary>
    /// KnownType names the element type to the data-contract serializer. Both constructors only
    /// forward to List, and the second copies the element references from prototype.
    /// </summary>
    [KnownType(typeof(ASEMessageField))]
    [CollectionDataContract]
    public class ASEMessageFieldCollection : List<ASEMessageField> 
    {
        public ASEMessageFieldCollection()
            :base()
        {}
        public ASEMessageFieldCollection(IEnumerable<ASEMessageField> prototype)
            : base(prototype)
        { }
    }

    [DataContract]
    public class ASEPLCStatus
    {
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Value is held as a string, and the name of its type is kept separately in ValueType.
        /// </summary>
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string ValueType { get; set; }
        [DataMember]
        public string UniqueName { get; set; }             // configurationXML 에서 가져오는 이름
        [DataMember]
        public string Description { get; set; }             // configurationXML 에서 가져오는 이름
    }

    [CollectionDataContract]
    [KnownType(typeof(ASEPLCStatus))]
    public class ASEPLCStatusCollection : List<ASEPLCStatus>
    {
        public ASEPLCStatusCollection()
            : base()
        { }
        public ASEPLCStatusCollection(IEnumerable<ASEPLCStatus> prototype)
            : base(prototype)
        { }
    }
}
