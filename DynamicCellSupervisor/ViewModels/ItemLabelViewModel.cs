/*
 * Holds the text, position and styling of one static label for data binding. The item constructor
 * copies these from a DCSUILabel, taking the shown text from its Text and the position from its
 * OriginX and OriginY. The parameterless constructor sets only Name and relies on the field
 * initializers for color and font size. Each setter stores its value and then calls
 * RaisePropertyChanged with its property name.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item Label类
    /// </summary>
    public class ItemLabelViewModel : ViewModelBase
    {
        #region Fields

        private string _displayName;

        private int _originX;

        private int _originY;

        /// <summary>
        /// Width and Height are not set by either constructor, so they stay 0 unless a caller
        /// assigns them.
        /// </summary>
        private int _width;

        private int _height;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        /// <summary>
        /// These initializers are the only source of the default color and font size, because
        /// neither constructor assigns them without an item.
        /// </summary>
        private string _colorCode = "#FF000000";

        private int _fontSize = 14;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemLabelViewModel"/> class.
        /// </summary>
        public ItemLabelViewModel()
        {
            // Bold, italic and underline stay at false, their field defaults.
            this.Name = "ItemLabel";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemLabelViewModel"/> class.
        /// </summary>
        /// <param name="item">Item Label对象</param>
        public ItemLabelViewModel(DCSUILabel item)
        {
            this.Name = "ItemLabel";
            // A null item leaves every property at its field default.
            if (item != null)
            {
                // The shown text comes from the label's Text member, whereas the other item view
                // models read a DisplayName member.
                this.DisplayName = item.Text;
                this.OriginX = item.OriginX;
                this.OriginY = item.OriginY;
                // TextColor replaces the initial value even when it is null or empty; no fallback
                // to the default color is applied.
                this.ColorCode = item.TextColor;
                // Font size is taken as given, with no range check, so zero or negative sizes pass
                // through.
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
                // renaming this string too.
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
        /// 获取或设置Item宽度
        /// </summary>
        public int Width
        {
            get
            {
                return this._width;
            }

            set
            {
                this._width = value;
                RaisePropertyChanged("Width");
            }
        }

        /// <summary>
        /// 获取或设置Item高度
        /// </summary>
        public int Height
        {
            get
            {
                return this._height;
            }

            set
            {
                this._height = value;
                RaisePropertyChanged("Height");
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
        #endregion
    }
}
