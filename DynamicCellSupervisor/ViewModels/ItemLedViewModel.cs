/*
 * Holds the state of one indicator lamp for data binding: its label, on/off status, position, text
 * styling and whether the label is shown. Setting Status calls SetImageSource. That method asks
 * GetImagePath for an image path, using OnColorCode when the lamp is on and OffColorCode when it
 * is off, and stores the path in ImageString. The image is therefore refreshed only when Status is
 * assigned. Both constructors fix the on color to a code that maps to green and the off color to
 * one that GetImagePath does not list, which maps to gray.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item Led类
    /// </summary>
    public class ItemLedViewModel : ViewModelBase
    {
        #region Fields

        private string _displayName;

        /// <summary>
        /// Image shown before Status is first assigned; with a null source item Status is never
        /// assigned, so this gray image stays.
        /// </summary>
        private string _imageString = "/Images/GrayCircle16.png";

        private int _originX;

        private int _originY;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        private bool _hasTag;

        /// <summary>
        /// Starts true, but the parameterless constructor sets it false. With a null item it stays
        /// true while the image stays gray, because the setter never runs.
        /// </summary>
        private bool _status = true;

        private string _colorCode = "#FF000000";

        private int _fontSize = 14;

        #endregion

        #region Constructors

        /// <summary>
        /// 启动 <see cref="ItemLedViewModel"/> class.
        /// </summary>
        public ItemLedViewModel()
        {
            // OnColorCode and OffColorCode are set before Status, which is set last and picks its
            // image from them.
            this.Name = "ItemLed";
            this.FontSize = 14;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.ColorCode = "#FF000000";
            this.OnColorCode = "#FF008000";
            this.OffColorCode = "#FF000000";
            this.HasTag = true;
            // Traced: false selects OffColorCode "#FF000000", which matches no case in
            // GetImagePath, so ImageString becomes the gray image.
            this.Status = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemLedViewModel"/> class.
        /// </summary>
        /// <param name="item">Item Led对象</param>
        public ItemLedViewModel(DCSUIItemLed item)
        {
            this.Name = "ItemLed";
            if (item != null)
            {
                // Both colors must be set before Status below. Otherwise GetImagePath would
                // receive null and return the gray image for either status.
                this.OnColorCode = "#FF008000";
                this.OffColorCode = "#FF000000";
                this.DisplayName = item.DisplayName;
                // item.ItemValue must not be null. After upper-casing, only "true" in any letter
                // case gives true and the green image; any other text gives false and the gray
                // image.
                this.Status = item.ItemValue.ToUpper() == "TRUE";
                this.OriginX = item.ItemOriginX;
                this.OriginY = item.ItemOriginY;
                this.ColorCode = item.TextColor;
                this.FontSize = item.FontSize;
                this.IsBold = item.Bold;
                this.IsItalic = item.Italic;
                this.IsUnderline = item.Underline;
                // HasTag comes straight from the item, while the parameterless constructor sets it
                // to true.
                this.HasTag = item.HasTag;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置所显示的名称
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }

            set
            {
                this._displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// 获取或设置灯的图片
        /// </summary>
        public string ImageString
        {
            get
            {
                return this._imageString;
            }

            set
            {
                // The setter is public, so a caller can set a path directly, but the next Status
                // assignment overwrites it.
                this._imageString = value;
                RaisePropertyChanged("ImageString");
            }
        }

        /// <summary>
        /// 获取或设置点灯状态
        /// </summary>
        public bool Status
        {
            get 
            {
                return this._status;
            }

            set
            {
                this._status = value;
                // The notification that follows is ImageString's, raised by its setter inside
                // SetImageSource.
                SetImageSource(this._status);
            }
        }

        /// <summary>
        /// 获取或设置Item X坐标
        /// </summary>
        public int OriginX
        {
            get
            {
                return this._originX;
            }

            set
            {
                this._originX = value;
                RaisePropertyChanged("OriginX");
            }
        }

        /// <summary>
        /// 获取或设置Item Y坐标
        /// </summary>
        public int OriginY
        {
            get
            {
                return this._originY;
            }

            set
            {
                this._originY = value;
                RaisePropertyChanged("OriginY");
            }
        }

        /// <summary>
        /// 获取或设置文字颜色代码
        /// </summary>
        public string ColorCode
        {
            get
            {
                return this._colorCode;
            }

            set
            {
                this._colorCode = value;
                RaisePropertyChanged("ColorCode");
            }
        }

        /// <summary>
        /// 获取或设置字体大小
        /// </summary>
        public int FontSize
        {
            get
            {
                return this._fontSize;
            }

            set
            {
                this._fontSize = value;
                RaisePropertyChanged("FontSize");
            }
        }

        /// <summary>
        /// 获取或设置是否赋值BOLD
        /// </summary>
        public bool IsBold
        {
            get
            {
                return this._isBold;
            }

            set
            {
                this._isBold = value;
                RaisePropertyChanged("IsBold");
            }
        }

        /// <summary>
        /// 获取或设置是否赋值Italic
        /// </summary>
        public bool IsItalic
        {
            get
            {
                return this._isItalic;
            }

            set
            {
                this._isItalic = value;
                RaisePropertyChanged("IsItalic");
            }
        }

        /// <summary>
        /// 获取或设置是否赋值下划线
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return this._isUnderline;
            }

            set
            {
                this._isUnderline = value;
                RaisePropertyChanged("IsUnderline");
            }
        }

        /// <summary>
        /// 获取或设置LED灯亮时间颜色代码
        /// </summary>
        public string OnColorCode { get; set; }

        /// <summary>
        /// 获取或设置LED灯灭时间颜色代码
        /// </summary>
        public string OffColorCode { get; set; }

        /// <summary>
        /// 获取或设置是否显示TAG
        /// </summary>
        public bool HasTag
        {
            get
            {
                return this._hasTag;
            }

            set
            {
                this._hasTag = value;
                RaisePropertyChanged("HasTag");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Picks one of the two color codes by status and assigns the matching path through the
        /// ImageString setter. Changing OnColorCode or OffColorCode alone does not call this.
        /// </summary>
        private void SetImageSource(bool status)
        {
            this.ImageString = status ? GetImagePath(this.OnColorCode) : GetImagePath(this.OffColorCode);
        }

        /// <summary>
        /// Maps a color code to an image path by exact, case-sensitive match. Each of the four
        /// listed colors is accepted as a plain name, in the bracketed "Color [Name]" form, or as
        /// an eight-digit hex code. For example, "Color [Red]" and "#FFFF0000" both give the red
        /// image. Anything else, including null, lower-case names such as "red" and other hex
        /// codes, falls through to the gray image.
        /// </summary>
        private string GetImagePath(string colorCode)
        {
            switch (colorCode)
            {
                case "Green":
                case "Color [Green]":
                case "#FF008000":
                    return "/Images/GreenCircle16.png";
                case "Orange":
                case "Color [Orange]":
                case "#FFFFA500":
                    return "/Images/OrangeCircle16.png";
                case "Red":
                case "Color [Red]":
                case "#FFFF0000":
                    return "/Images/RedCircle16.png";
                case "Yellow":
                case "Color [Yellow]":
                case "#FFFFFF00":
                    return "/Images/YellowCircle16.png";
                default:
                    return "/Images/GrayCircle16.png";
            }
        }
        #endregion
    }
}
