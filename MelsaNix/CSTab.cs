using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// 제품 Tab 정보
    /// </summary>
    [DataContract]
    public class CSTab
    {
        #region 멤버 변수

        /// <summary>
        /// Tab의 이름
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Tab 내부에 속하는 섹션 정보
        /// </summary>
        private CSSectionCollection _sections = new CSSectionCollection();

        /// <summary>
        /// Tap 접근권한을 가지는 그룹 정보
        /// </summary>
        private List<string> _accessPrivilegeRoles = new List<string>();
        
        #endregion
        #region 생성자

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public CSTab()
        {
            // New tabs are visible by default and get a fresh Id.
            Id = Guid.NewGuid();
            Visible = true;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="name">탭 이름</param>
        public CSTab(string name)
        {
            Id = Guid.NewGuid();
            _name = name;
            Visible = true;
        }


        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="tab">Tab 정보</param>
        public CSTab(CSTab tab)
        {
            // A null source leaves Visible false and Id empty, unlike the other constructors.
            if (tab != null)
            {
                Id = tab.Id;
                // TabName is assigned again below through its setter; both write the same field,
                // so the result is the same.
                _name = tab.TabName;
                Visible = tab.Visible;
                TabNum = tab.TabNum;
                TabName = tab.TabName;
                StyleId = tab.StyleId;
                PrivilegeKey = tab.PrivilegeKey;
                StyleName = tab.StyleName;
                ApplicationName = tab.ApplicationName;
                Header = tab.Header;
                HeaderImage = tab.HeaderImage;
                Footer = tab.Footer;

                // Sections and role names are appended into this tab's own new lists; the section
                // objects themselves are shared.
                if (tab.Sections.Count > 0)
                {
                    _sections.AddRange(tab._sections);
                }

                // Role strings are immutable, so this copy of the role list is fully independent
                // of the source.
                if (tab.AccessPrivilegeRoles.Count > 0)
                {
                    _accessPrivilegeRoles.AddRange(tab._accessPrivilegeRoles);
                }
            }
        }
        #endregion

        #region 프로퍼티

        /// <summary>
        /// Tab 고유 ID
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// Tab 의 스타일 ID
        /// </summary>
        [DataMember]
        public Guid StyleId { get; set; }
        /// <summary>
        /// Tab 시스템 정의 여부
        /// </summary>
        [DataMember]
        public bool Visible { get; set; }

        /// <summary>
        /// Tab 할당 권한 Key
        /// </summary>
        [DataMember]
        public string PrivilegeKey { get; set; }
        /// <summary>
        /// Tab 의 스타일 Name
        /// </summary>
        [DataMember]
        public string StyleName { get; set; }
        /// <summary>
        /// Tab 이 속한 어플리케이션 이름
        /// </summary>
        [DataMember]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Tab 상위에 label 을 표시하기 위한 옵션
        /// </summary>
        [DataMember]
        public string Header { get; set; }
        /// <summary>
        /// Tab 상위에 label 을 표시하기 위한 이미지파일
        /// </summary>
        [DataMember]
        public string HeaderImage { get; set; }
        /// <summary>
        /// Tab 하위에 label 옵션
        /// </summary>
        [DataMember]
        public string Footer { get; set; }
        /// <summary>
        /// Tab 번호
        /// </summary>
        [DataMember]
        public int TabNum { get; set; }
        /// <summary>
        /// Tab 이름
        /// </summary>
        [DataMember]
        public string TabName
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
        /// Tab 에 속하는 섹션정보
        /// </summary>
        [DataMember]
        public CSSectionCollection Sections
        {
            get
            {
                return _sections;
            }
            set
            {
                // Null clears the current sections instead of storing null, so Sections is never
                // null.
                if (value == null)
                {
                    _sections.Clear();
                    return;
                }

                // A non-null value is stored by reference, not copied.
                _sections = value;
            }
        }

        /// <summary>
        /// Tab에 설정된 권한 목록
        /// </summary>
        [DataMember]
        public List<string> AccessPrivilegeRoles
        {
            get
            {
                return _accessPrivilegeRoles;
            }
            set
            {
                // Same null rule as Sections: the role list is cleared, never set to null.
                if (value == null)
                {
                    _accessPrivilegeRoles.Clear();
                    return;
                }

                // Other holders of this list see any later changes to it.
                _accessPrivilegeRoles = value;
            }
        }
        /// <summary>
        /// Tab 내 Section 배치 옵션
        /// </summary>
        [DataMember]
        public bool SectionHorizontal { get; set; }
        #endregion
    }

    /// <summary>
    /// Tab 정보 컬렉션
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(CSTab))]
    public class CSTabCollection : List<CSTab>
    {
        /// <summary>
        /// Parameterless constructor is kept for collection data contract deserialization.
        /// </summary>
        public CSTabCollection()
            : base()
        {

        }

        public CSTabCollection(IEnumerable<CSTab> prototype)
            : base(prototype)
        {

        }
    }
}
