/*
 * Holds the shown name of an item together with its position and text styling, for data binding.
 * The item constructor takes a DCSUIItemTextBox, the same source type as the text box view model.
 * It copies only the item's DisplayName, origin, color, font size and style flags, and does not
 * read the item's value, size or editability. Each setter stores its value and calls
 * RaisePropertyChanged with its property name.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item Textblock类
    /// </summary>
    public class ItemTextblockViewModel : ViewModelBase
    {
        #region Fields

        private string _displayName;

        private int _originX;

        private int _originY;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        /// <summary>
        /// The parameterless constructor assigns these same initial values again through the
        /// setters.
        /// </summary>
        private string _colorCode = "#FF000000";

        private int _fontSize = 14;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTextblockViewModel"/> class.
        /// </summary>
        public ItemTextblockViewModel()
        {
            // Each assignment goes through a setter, so it calls RaisePropertyChanged even though
            // the value equals the field default.
            this.Name = "ItemTextblock";
            this.FontSize = 14;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.ColorCode = "#FF000000";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTextblockViewModel"/> class.
        /// </summary>
        /// <param name="item">Item Textblock对象</param>
        public ItemTextblockViewModel(DCSUIItemTextBox item)
        {
            this.Name = "ItemTextblock";
            // With a null item only Name is set, and the initializer defaults remain.
            if (item != null)
            {
                // The item's ItemValue is not read here, so this view model carries the label text
                // only.
                this.DisplayName = item.DisplayName;
                this.OriginX = item.ItemOriginX;
                this.OriginY = item.ItemOriginY;
                // Overwrites the initial color even when TextColor is null; no fallback is
                // applied.
                this.ColorCode = item.TextColor;
                this.FontSize = item.FontSize;
                this.IsBold = item.Bold;
                this.IsItalic = item.Italic;
                this.IsUnderline = item.Underline;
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
                // The literal must match the property name, so renaming the property means
                // renaming this string as well.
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
                // No range check is made, so zero or negative font sizes are stored as given.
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
        #endregion
    }
}
