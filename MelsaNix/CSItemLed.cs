/*
 * Describes an item shown on an LED control. CSItemLed extends CSItem with on and off color codes
 * and two blink flags. Its constructors fix Category to "Led", either through the base constructor
 * or by overwriting the copied value. A List-based collection lets the data-contract serializer
 * carry a typed list of these items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelsaNix
{
    /// <summary>
    /// Item 중 Led 컨트롤에 데이터를 표시하는 경우에 관한 정보
    /// </summary>
    [DataContract]
    public class CSItemLed : CSItem
    {
        /// <summary>
        /// Only the base default constructor runs, so Category keeps the base field default,
        /// "Textbox". The colors stay "Green" and "Yellow", and both blink flags stay false.
        /// </summary>
        public CSItemLed()
            : base()
        {

        }

        /// <summary>
        /// Passing "Led" to the base constructor sets Category directly. Each argument replaces its
        /// field default, so a null onCode or offCode becomes a null color code.
        /// </summary>
        public CSItemLed(string desc, string onCode, string offCode, bool blinkingToOnStatus, bool blinkingInOnStatus)
            : base(desc, "Led")
        {
            _onColorCode = onCode;
            _offColorCode = offCode;
            _blinkingToOnStatus = blinkingToOnStatus;
            _blinkingInOnStatus = blinkingInOnStatus;
        }

        /// <summary>
        /// The base copy constructor copies the source item's Category, so it is overwritten with
        /// "Led" afterward. The color and blink settings come from the arguments, not from the
        /// source item.
        /// </summary>
        public CSItemLed(CSItem item, string onCode, string offCode, bool blinkingToOnStatus, bool blinkingInOnStatus) :
            base(item)
        {
            Category = "Led";
            _onColorCode = onCode;
            _offColorCode = offCode;
            _blinkingToOnStatus = blinkingToOnStatus;
            _blinkingInOnStatus = blinkingInOnStatus;
        }


        private bool _blinkingToOnStatus = false;

        private bool _blinkingInOnStatus = false;

        private string _onColorCode = "Green";

        private string _offColorCode = "Yellow";

        /// <summary>
        /// On 상태 색상코드
        /// </summary>
        [DataMember]
        public string OnColorCode
        {
            get
            {
                return _onColorCode;
            }
            set
            {
                _onColorCode = value;
            }
        }

        /// <summary>
        /// Off 상태 색상코드
        /// </summary>
        [DataMember]
        public string OffColorCode
        {
            get
            {
                return _offColorCode;
            }
            set
            {
                _offColorCode = value;
            }
        }

        [DataMember]
        public bool BlinkingToOnStatus
        {
            get
            {
                return _blinkingToOnStatus;
            }
            set
            {
                _blinkingToOnStatus = value;
            }
        }

        [DataMember]
        public bool BlinkingInOnStatus
        {
            get
            {
                return _blinkingInOnStatus;
            }
            set
            {
                _blinkingInOnStatus = value;
            }
        }
    }

    /// <summary>
    /// This collection is typed to CSItemLed alone, while CSItemCollection holds mixed item kinds.
    /// </summary>
    [CollectionDataContract]
    [KnownType(typeof(CSItemLed))]
    public class CSItemLedCollection : List<CSItemLed>
    {
        public CSItemLedCollection()
            : base()
        {

        }

        public CSItemLedCollection(IEnumerable<CSItemLed> prototype)
            : base(prototype)
        {

        }
    }
}
