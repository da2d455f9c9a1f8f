using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 제품 그룹정보
    /// </summary>
    [DataContract]
    public class CSGroup
    {
        #region 멤버 변수

        /// <summary>
        /// 그룹 항목 정보
        /// </summary>
        private CSItemCollection _items = new CSItemCollection();

        #endregion

        #region 생성자

        /// <summary>
        /// 기본 제품그룹 정보 생성자
        /// </summary>
        public CSGroup()
        {
            // Every new group gets a fresh Id; only the copy constructor keeps an existing one.
            Id = Guid.NewGuid();
            Title = string.Empty;
            GroupNum = 0;
        }

        /// <summary>
        /// 제품그룹 정보 생성자
        /// </summary>
        /// <param name="group">제품 그룹 정보</param>
        public CSGroup(CSGroup group)
        {
            // A null source leaves Id as Guid.Empty and all strings null, without throwing.
            if (group != null)
            {
                // SectionId and SectionName are not copied, so a copy starts detached from its
                // section.
                Id = group.Id;
                GroupName = group.GroupName;
                GroupNum = group.GroupNum;
                Title = group.Title;
       
                if (group.Items.Count > 0)
                {
                    // Shallow copy: the item objects are shared with the source group, only the
                    // list is new.
                    _items.AddRange(group._items);
                }
            }
        }
        #endregion

        #region 프로퍼티

        /// <summary>
        /// 제품그룹 고유 id
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// 제품그룹 이름
        /// </summary>
        [DataMember]
        public string GroupName { get; set; }
        
        /// <summary>
        /// 제품그룹 데이터 출력되는 Phrase
        /// </summary>
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// 제품 그룹이 속한 섹션 id
        /// </summary>
        [DataMember]
        public Guid SectionId { get; set; }
        /// <summary>
        /// 제품 그룹이 속한 섹션 명
        /// </summary>
        [DataMember]
        public string SectionName { get; set; }
       
        /// <summary>
        /// 제품 그룹 번호
        /// </summary>
        [DataMember]
        public int GroupNum { get; set; }
        /// <summary>
        /// 제품 그룹의 아이템 정보
        /// </summary>
        [DataMember]
        public CSItemCollection Items
        {
            get
            {
                return _items;
            }
            set
            {
                // Assigning null empties the current list instead of storing null, so Items never
                // returns null; a caller holding the old list sees it cleared.
                if (value == null)
                {
                    _items.Clear();
                    return;
                }

                // A non-null value replaces the list by reference, so later edits to the caller's
                // collection show up here.
                _items = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// 그룹 정보 컬렉션
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(CSGroup))]
    public class CSGroupCollection : List<CSGroup>
    {
        public CSGroupCollection()
            : base()
        {

        }

        public CSGroupCollection(IEnumerable<CSGroup> prototype)
            : base(prototype)
        {

        }
    }
}
