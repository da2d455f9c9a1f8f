using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// Item중 Textbox 에 데이터를 표시하는 경우 정보
    /// </summary>
    [DataContract]
    public class CSItemTextbox : CSItem
    {
        /// <summary>
        /// 기본 생성자
        /// </summary>
        public CSItemTextbox()
            : base()
        {

        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="desc">항목 설명</param>
        /// <param name="width">Textbox Width</param>
        /// <param name="height">Textbox Height</param>
        /// <param name="scroll">Textbox scrool 사용여부</param>
        public CSItemTextbox(string desc, int width, int height, bool scroll)
            : base(desc, "Textbox")
        {
            // Width, height and scroll are stored as given, with no range check; zero or negative
            // sizes pass through.
            _width = width;
            _height = height;
            _scroll = scroll;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="item"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="scroll"></param>
        public CSItemTextbox(CSItem item, int width, int height, bool scroll) :
            base(item)
        {
            // The base copy constructor brings the source's Category, so it is reset to "Textbox"
            // to match this type.
            Category = "Textbox";
            _width = width;
            _height = height;
            _scroll = scroll;
        }


        /// <summary>
        /// Textbox Width
        /// </summary>
        private int _width = 2;

        /// <summary>
        /// Textbox Height
        /// </summary>
        private int _height = 1;

        /// <summary>
        /// Textbox scroll 사용여부
        /// </summary>
        private bool _scroll = false;

        /// <summary>
        /// Textbox Width
        /// </summary>
        [DataMember]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// Textbox Height
        /// </summary>
        [DataMember]
        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Textbox scroll 사용여부
        /// </summary>
        [DataMember]
        public bool Scroll
        {
            get
            {
                return _scroll;
            }
            set
            {
                _scroll = value;
            }
        }
    }

    /// <summary>
    /// Holds only CSItemTextbox; use CSItemCollection to mix item kinds.
    /// </summary>
    [KnownType(typeof(CSItemTextbox))]
    [CollectionDataContract]
    public class CSItemTextboxCollection : List<CSItemTextbox>
    {
        public CSItemTextboxCollection()
            : base()
        {

        }

        public CSItemTextboxCollection(IEnumerable<CSItemTextbox> prototype)
            : base(prototype)
        {

        }
    }
}
