/*
 * Holds the geometry of one rectangular frame for data binding. The item constructor copies origin
 * and size from a DCSUIFrame and also stores the rectangle as two corners: X1/Y1 at the origin and
 * X2/Y2 at the origin plus the size. Every setter stores its value and then calls
 * RaisePropertyChanged with its property name. The corner values are computed once, in that
 * constructor, and do not follow later changes to the origin, width or height.
 */
namespace DynamicCellSupervisor.ViewModels
{
    #region Using Directives

    using DCSUIComponent;

    #endregion

    /// <summary>
    /// Item Frame类
    /// </summary>
    public class ItemFrameViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Not set by either constructor, so it stays false until a caller assigns it.
        /// </summary>
        private bool _visible;

        /// <summary>
        /// Also left unset by both constructors, so it stays null until a caller assigns a color.
        /// </summary>
        private string _colorCode;

        private int _originX;

        private int _originY;

        private int _width;

        private int _height;

        /// <summary>
        /// Corner fields: _x1/_y1 hold the top-left corner and _x2/_y2 the bottom-right one, as the
        /// property summaries state.
        /// </summary>
        private int _x1;

        private int _x2;

        private int _y1;

        private int _y2;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemFrameViewModel"/> class.
        /// </summary>
        public ItemFrameViewModel()
        {
            this.Name = "ItemFrame";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemFrameViewModel"/> class.
        /// </summary>
        /// <param name="item">Item Frame对象</param>
        public ItemFrameViewModel(DCSUIFrame item)
        {
            this.Name = "ItemFrame";
            // With a null item only Name is set, and every number stays 0.
            if (item != null)
            {
                this.OriginX = item.OriginX;
                this.OriginY = item.OriginY;
                this.Width = item.Width;
                this.Height = item.Height;
                // The top-left corner repeats the origin. It is read from the source item rather
                // than from OriginX, but both hold the same value at this point.
                this.X1 = item.OriginX;
                this.Y1 = item.OriginY;
                // X1 and Y1 must be set first, because X2 and Y2 are computed from them. For
                // example, an origin of (10, 20) with Width 50 and Height 30 gives X2 = 60 and Y2
                // = 50.
                this.X2 = this.X1 + item.Width;
                this.Y2 = this.Y1 + item.Height;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置是否可见
        /// </summary>
        public bool Visible
        {
            get
            {
                return this._visible;
            }

            set
            {
                this._visible = value;
                RaisePropertyChanged("Visible");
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
        /// 获取或设置宽度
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
                // Changing Width later does not move X2, so a caller must update both if they are
                // to agree.
                RaisePropertyChanged("Width");
            }
        }

        /// <summary>
        /// 获取或设置高度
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
        /// 获取或设置左上角坐标X
        /// </summary>
        public int X1
        {
            get
            {
                return this._x1;
            }

            set
            {
                this._x1 = value;
                RaisePropertyChanged("X1");
            }
        }

        /// <summary>
        /// 获取或设置右下角坐标X
        /// </summary>
        public int X2
        {
            get
            {
                return this._x2;
            }

            set
            {
                this._x2 = value;
                RaisePropertyChanged("X2");
            }
        }

        /// <summary>
        /// 获取或设置左上角坐标Y
        /// </summary>
        public int Y1
        {
            get
            {
                return this._y1;
            }

            set
            {
                this._y1 = value;
                RaisePropertyChanged("Y1");
            }
        }

        /// <summary>
        /// 获取或设置右下角坐标Y
        /// </summary>
        public int Y2
        {
            get
            {
                return this._y2;
            }

            set
            {
                this._y2 = value;
                // No check ties Y2 to Y1 plus Height; the setter accepts any value.
                RaisePropertyChanged("Y2");
            }
        }
        #endregion
    }
}
