/*
 * Holds the display state of one checkbox item for data binding: its name, shown text, checked
 * state, position, text styling and enabled flag. The item constructor copies these from a
 * DCSUIItemCheckbox and turns its text value into a bool. The parameterless constructor fills in
 * fixed styling instead. Every setter except Status stores the value and then calls
 * RaisePropertyChanged with its own property name.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item Checkbox类
    /// </summary>
    public class ItemCheckboxViewModel : ViewModelBase
    {
        #region Fileds

        /// <summary>
        /// Copied from the source item's Name and kept apart from the shown text, which goes in
        /// _displayName.
        /// </summary>
        private string _itemName;

        private string _displayName;

        /// <summary>
        /// Position taken from the source item's ItemOriginX and ItemOriginY; both stay 0 when no
        /// item is given.
        /// </summary>
        private int _originX;

        private int _originY;

        private bool _isBold;

        private bool _isItalic;

        private bool _isUnderline;

        /// <summary>
        /// Defaults to false; only the constructors set it true, and the item constructor does so
        /// only when an item is given.
        /// </summary>
        private bool _isEnabled;

        /// <summary>
        /// Starts true, so a checkbox built from a null item reports itself as checked.
        /// </summary>
        private bool _status = true;

        /// <summary>
        /// Initial text color as a hex string; the parameterless constructor assigns the same value
        /// again.
        /// </summary>
        private string _colorCode = "#FF000000";

        private int _fontSize = 14;

        #endregion

        #region Constructors

        /// <summary>
        /// 启动 <see cref="ItemCheckboxViewModel"/> class.
        /// </summary>
        public ItemCheckboxViewModel()
        {
            // These go through the setters rather than the fields, so each assignment also calls
            // RaisePropertyChanged even where the value equals the field initializer.
            this.Name = "ItemCheckbox";
            this.FontSize = 14;
            this.IsBold = false;
            this.IsItalic = false;
            this.IsUnderline = false;
            this.ColorCode = "#FF000000";
            // IsEnabled is the one value here that differs from its field default of false.
            this.IsEnabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemCheckboxViewModel"/> class.
        /// </summary>
        /// <param name="item">Item Checkbox对象</param>
        public ItemCheckboxViewModel(DCSUIItemCheckbox item)
        {
            // Name is set before the null check; with a null item only the field defaults hold.
            this.Name = "ItemCheckbox";
            if (item != null)
            {
                this.ItemName = item.Name;
                this.DisplayName = item.DisplayName;
                // A value in UIData takes precedence over the item's own ItemValue, which is used
                // only when UIData is null. Whichever string is chosen must not be null, since
                // ToUpper is called on it next.
                string value = item.UIData == null ? item.ItemValue : item.UIData.ItemValue;
                // Case is ignored by upper-casing first: "true", "True" and "TRUE" all give true,
                // while any other text, such as "1" or "yes", gives false.
                this.Status = value.ToUpper() == "TRUE";
                this.OriginX = item.ItemOriginX;
                this.OriginY = item.ItemOriginY;
                this.ColorCode = item.TextColor;
                this.FontSize = item.FontSize;
                this.IsBold = item.Bold;
                this.IsItalic = item.Italic;
                this.IsUnderline = item.Underline;
                // Enabled is set true whatever the item contains.
                this.IsEnabled = true;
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
                // The literal passed must match the property name, so renaming the property means
                // renaming this string as well.
                RaisePropertyChanged("ItemName");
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
        /// 获取或设置Item值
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
                // OriginX and OriginY are set one at a time, so a listener can see the new X
                // together with the old Y between the two notifications.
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

        #endregion
    }
}
