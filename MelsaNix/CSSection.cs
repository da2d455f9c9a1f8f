using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 제품 섹션정보
    /// </summary>
    [DataContract]
    public class CSSection
    {
        #region  멤버 변수

        /// <summary>
        /// 섹션명
        /// </summary>
        private string _name = string.Empty;
        /// <summary>
        /// 섹션에 담긴 그룹 컬렉션
        /// </summary>
        private CSGroupCollection _items = new CSGroupCollection();

        #endregion

        #region 생성자

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public CSSection()
        {
            // ColumnCount defaults to 3 groups per row; a value of 0 is not prevented here.
            Id = Guid.NewGuid();
            ColumnCount = 3;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="name">섹션 이름</param>
        public CSSection(string name)
        {
            // Same defaults as the parameterless constructor, with the given name (which may be
            // null).
            Id = Guid.NewGuid();
            _name = name;
            ColumnCount = 3;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="sec">섹션 정보</param>
        public CSSection(CSSection sec)
        {
            // A null source leaves Id empty and ColumnCount 0, unlike the other constructors,
            // which set 3.
            if (sec != null)
            {
                Id = sec.Id;
                _name = sec.SectionName;
                TabId = sec.TabId;
                TabName = sec.TabName;
                ColumnCount = sec.ColumnCount;
                SectionNum = sec.SectionNum;

                // The group objects are shared with the source section; only the collection is
                // new.
                if (sec.Groups.Count > 0)
                {
                    _items.AddRange(sec._items);
                }
            }
        }
        #endregion
        
        #region 프로퍼티

        /// <summary>
        /// 섹션 고유 id
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// 섹션이 속한 Tab id
        /// </summary>
        [DataMember]
        public Guid TabId { get; set; }
        /// <summary>
        /// 섹션이 속한 Tab 명
        /// </summary>
        [DataMember]
        public string TabName { get; set; }
        /// <summary>
        /// 섹션 번호
        /// </summary>
        [DataMember]
        public int SectionNum { get; set; }
        /// <summary>
        /// 수평으로 표시할 그룹 갯수
        /// </summary>
        [DataMember]
        public int ColumnCount { get; set; }
        /// <summary>
        /// 섹션 이름
        /// </summary>
        [DataMember]
        public string SectionName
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

        /// <summary>
        /// 포함되어 있는 제품 그룹 정보
        /// </summary>
        [DataMember]
        public CSGroupCollection Groups
        {
            get
            {
                return _items;
            }
            set
            {
                // Assigning null clears the existing list rather than storing null, so Groups
                // never returns null.
                if (value == null)
                {
                    _items.Clear();
                    return;
                }

                // A non-null value replaces the list by reference; it is not copied.
                _items = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// 제품 섹션정보 컬렉션
    /// </summary>
    [KnownType(typeof(CSSection))]
    [CollectionDataContract]
    public class CSSectionCollection : List<CSSection>
    {
        public CSSectionCollection()
            : base()
        {

        }

        public CSSectionCollection(IEnumerable<CSSection> prototype)
            : base(prototype)
        {

        }
    }
}
