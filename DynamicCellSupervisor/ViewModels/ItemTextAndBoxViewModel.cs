/*
 * Holds the state of one labelled text box item for data binding: its name and value, shown label,
 * position, size, text styling, editability and label layout. The item constructor copies these
 * from a DCSUIItemTextBox and makes IsEnabled follow IsEditable. It also turns the item's
 * TextDirection into two flags: HasTag is false only for Hide, and IsVertical is true only for
 * Vertical. Orientation is a read-only string derived from IsVertical. Setters store their value
 * and call RaisePropertyChanged with their property name; the IsVertical setter also raises it for
 * Orientation.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item TextAndBox类
    /// </summary>
    public class ItemTextAndBoxViewModel : ViewModelBase
    {
        #region Fields

        private string _itemName;

        /// <summary>
        /// Value text is copied as is from the source item; unlike in the checkbox and lamp view
        /// models, it is not parsed.
        /// </summary>
        private string _itemValue;

        private string _displayName;

        private int _originX;

        private int _originY;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        /// <summary>
        /// Unlike the text block view model, this one copies Width and Height from the source item.
        /// </summary>
        private int _width;

        private int _height;

        private bool _isEditable;

        private bool _isEnabled;

        private bool _isVertical; // orientation = vertical

        private bool _hasTag;// Hide & Show

        private string _colorCode = "#FF000000";

        private int _fontSize = 14;

        #endregion

        #region Constructors

        /// <summary>
        /// 启动 <see cref="ItemTextAndBoxViewModel"/> class.
        /// </summary>
        public ItemTextAndBoxViewModel()
        {
            this.Name = "ItemTextAndBox";
            this.FontSize = 14;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.ColorCode = "#FF000000";
            // Enabled and tag shown by default. IsVertical set to false makes Orientation report
            // "Horizontal".
            this.IsEnabled = true;
            this.HasTag = true;
            this.IsVertical = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTextAndBoxViewModel"/> class.
        /// </summary>
        /// <param name="item">Item TextAndBox对象</param>
        public ItemTextAndBoxViewModel(DCSUIItemTextBox item)
        {
            this.Name = "ItemTextAndBox";
            // A null item leaves every field at its default, so IsEnabled and HasTag are false in
            // that case, unlike after the parameterless constructor.
            if (item != null)
            {
                this.ItemName = item.Name;
                this.ItemValue = item.ItemValue;
                this.DisplayName = item.DisplayName;
                this.OriginX = item.ItemOriginX;
                this.OriginY = item.ItemOriginY;
                this.Width = item.Width;
                this.Height = item.Height;
                this.ColorCode = item.TextColor;
                this.FontSize = item.FontSize;
                this.IsBold = item.Bold;
                this.IsItalic = item.Italic;
                this.IsUnderline = item.Underline;
                this.IsEditable = item.IsEditable;
                // Reads back the property set just above, so a non-editable item also comes out
                // disabled.
                this.IsEnabled = this.IsEditable;
                // The enum is named in full because, inside this class, the simple name
                // Orientation would resolve to the class's own string property. Any TextDirection
                // other than Hide keeps the tag shown.
                this.HasTag = item.TextDirection != DCSUIComponent.Orientation.Hide;
                // Hide and every direction other than Vertical give false, so an item with a
                // hidden tag still reports "Horizontal" in Orientation.
                this.IsVertical = item.TextDirection == DCSUIComponent.Orientation.Vertical;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置Item名称
        /// </summary>
        public string ItemName
        {
            get
            {
                return this._itemName;
            }

            set
            {
                this._itemName = value;
                RaisePropertyChanged("ItemName");
            }
        }

        /// <summary>
        /// 获取或设置Item值
        /// </summary>
        public string ItemValue
        {
            get
            {
                return this._itemValue;
            }

            set
            {
                this._itemValue = value;
                // The literal must match the property name, so renaming the property means
                // renaming this string as well.
                RaisePropertyChanged("ItemValue");
            }
        }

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
                // Size values are stored without a range check, so zero or negative sizes pass
                // through.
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
        /// 获取或设置是否可编辑
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return this._isEditable;
            }

            set
            {
                this._isEditable = value;
                // Does not update IsEnabled. Code that changes editability after construction must
                // set IsEnabled as well if the two should match.
                RaisePropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// 获取或设置是否Enabled
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this._isEnabled;
            }

            set
            {
                this._isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// 获取或设置是否垂直显示
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return this._isVertical;
            }

            // Orientation is computed from this field, so its PropertyChanged is raised here too.
            set
            {
                this._isVertical = value;
                RaisePropertyChanged("IsVertical");
                RaisePropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// 获取显示方向
        /// </summary>
        public string Orientation
        {
            get
            {
                // Computed from the field on every read, so Orientation holds no state of its own
                // and has no setter. For example, after IsVertical is set to true it returns
                // "Vertical".
                if (this._isVertical)
                {
                    return "Vertical";
                }
                else
                {
                    return "Horizontal";
                }
            }
        }

        /// <summary>
        /// 获取或设置是否赋值Name Tag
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
                // HasTag is set independently of IsVertical, so a hidden tag can still carry
                // either orientation.
                RaisePropertyChanged("HasTag");
            }
        }
        #endregion
    }
}
