using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 컨트롤에 표현되는 기본 항목 정보
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(CSItemTextbox))]
    [XmlInclude(typeof(CSItemLed))]
    public class CSItem
    {
        public CSItem()
        {
            // Each new item gets its own Id; only the copy constructor reuses one.
            Id = Guid.NewGuid();
            ItemValue = string.Empty;
        }

        /// <summary>
        /// Category is set from the argument; the Led and Textbox subclasses pass "Led" or
        /// "Textbox" here.
        /// </summary>
        public CSItem(string desc, string category)
        {
            Id = Guid.NewGuid();
            _itemDescription = desc;
            _category = category;
            ItemValue = string.Empty;
        }

        /// <summary>
        /// Copies every data member, including Id, so the copy and source compare as the same item
        /// by Id.
        /// </summary>
        public CSItem(CSItem item)
        {
            // A null source leaves Id as Guid.Empty, Category as "Textbox" and ItemDescription
            // empty, without throwing.
            if (item != null)
            {
                Id = item.Id;
                ItemDescription = item.ItemDescription;
                ItemValue = item.ItemValue;
                Category = item.Category;
                Type = item.Type;
                FieldId = item.FieldId;
                FieldName = item.FieldName;
                GroupId = item.GroupId;
                GroupName = item.GroupName;
                Sequence = item.Sequence;
                Active = item.Active;
                Comments = item.Comments;
                SourceType = item.SourceType;
                Header = item.Header;
                Footer = item.Footer;
            }
        }

        /// <summary>
        /// 아이템 고유 ID
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// 아이템 표시 문구
        /// </summary>
        private string _itemDescription = string.Empty;
        [DataMember]
        public string ItemDescription 
        {
            get
            {
                return _itemDescription;
            }
            set
            {
                _itemDescription = value;
            }
        }

        /// <summary>
        /// Default category is "Textbox"; a bare CSItem therefore reads as a textbox unless
        /// Category is set.
        /// </summary>
        private string _category = "Textbox";
        /// <summary>
        /// 아이템 카테고리 "Textbox" or "Led"
        /// </summary>
        [DataMember]
        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// 아이템 타입 ASE.Station(계측기타입) or Config(설정)
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// 아이템 타입별 고유 아이디
        /// ex) 계측기 타입인 경우 계측기 ID, 설정 타입인경우, ConfigType.OutputItem
        /// </summary>
        [DataMember]
        public Guid FieldId { get; set; }

        /// <summary>
        /// 목록에 표시되는 아이피 타입별 이름
        /// ex) 계측기 타입인 경우 계측기 이름 호은 계측기 별칭이름
        /// </summary>
        [DataMember]
        public string FieldName { get; set; }

        /// <summary>
        /// 아이템 상용여부(항상 true) CSItem 타입으로 user나 관리자가 만들수는 없음
        /// </summary>
        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// 아이템 설명사항
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// 아이템이 속한 그룹 id
        /// </summary>
        [DataMember]
        public Guid GroupId { get; set; }

        /// <summary>
        /// 아이템이 속한 그룹 이름
        /// </summary>
        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// Display order of the item within its group; not filled by the default constructors, so
        /// it starts at 0.
        /// </summary>
        [DataMember]
        public int Sequence { get; set; }

        /// <summary>
        /// 아이템 의 현재 계측기값
        /// </summary>
        [DataMember]
        public string ItemValue { get; set; }

        /// <summary>
        /// ASE 또는 ALARM 으로 구분된 아이템타입
        /// </summary>
        [DataMember]
        public string SourceType { get; set; }

       /// <summary>
        /// 이 아이템의 상위에 표시될 label 의 갯수
        /// </summary>
        [DataMember]
        public int Header { get; set; }

        /// <summary>
        /// 이 아이템의 하위에 표시될 label 의 갯수
        /// </summary>
        [DataMember]
        public int Footer { get; set; }
    }

    /// <summary>
    /// Known types let the collection carry CSItemLed and CSItemTextbox elements through a
    /// List&lt;CSItem&gt; contract without losing the subclass.
    /// </summary>
    [KnownType(typeof(CSItemLed))]
    [KnownType(typeof(CSItem))]
    [KnownType(typeof(CSItemTextbox))]
    [CollectionDataContract]
    public class CSItemCollection : List<CSItem>
    {
        public CSItemCollection()
            : base()
        {

        }

        public CSItemCollection(IEnumerable<CSItem> prototype)
            : base(prototype)
        {

        }
    }
}
