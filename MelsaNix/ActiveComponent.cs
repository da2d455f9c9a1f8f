using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 작동중인 컴포넌트 리스트
    /// </summary>
    [DataContract]
    public class ActiveComponent
    {
        /// <summary>
        /// 컴포넌트 이름
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 컴포넌트 정지 코드
        /// </summary>
        [DataMember]
        public ComponentStateCode StateCode { get; set; }
        /// <summary>
        /// 필수 여부
        /// </summary>
        [DataMember]
        public bool Required { get; set; }
    }

    /// <summary>
    /// 작동중인 컴포넌트 리스트
    /// </summary>
    [KnownType(typeof(ActiveComponent))]
    [CollectionDataContract]
    public class ActiveComponentCollection : List<ActiveComponent>
    {
        /// <summary>
        /// Parameterless constructor is kept so the data contract serializer can rebuild the list;
        /// the copy overload takes a shallow copy of the given sequence.
        /// </summary>
        public ActiveComponentCollection()
            : base()
        {

        }
        /// <summary>
        /// The items are shared, not cloned: editing an element through this list also changes it
        /// in the source.
        /// </summary>
        public ActiveComponentCollection(IEnumerable<ActiveComponent> prototype)
            : base(prototype)
        {

        }
    }
}
