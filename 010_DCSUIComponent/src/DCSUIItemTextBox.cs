namespace DCSUIComponent
{
    using System;

    /// <summary>
    /// Value box with its own position and size, 50 by 30 unless stated.
    /// </summary>
    public class DCSUIItemTextBox : DCSUIItem
    {
        private int _width = 50;
        private int _height = 30;

        public DCSUIItemTextBox()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Base fields are not copied here, only the position; the box sits 100 units right of the
        /// item, e.g. an item at X 20 gives a box at X 120.
        /// </summary>
        public DCSUIItemTextBox(DCSUIItem item)
        {
            this.Id = Guid.NewGuid();
            if (item != null)
            {
                this.OriginX = item.ItemOriginX + 100;
                this.OriginY = item.ItemOriginY;
            }
            this._width = 50;
            this._height = 30;
        }

        /// <summary>
        /// Copies the base item and takes position and size as given, with no check on negative or
        /// zero sizes.
        /// </summary>
        public DCSUIItemTextBox(DCSUIItem item, int originX, int originY, int width, int height)
            : base(item)
        {
            this.Id = Guid.NewGuid();
            this.OriginX = originX;
            this.OriginY = originY;
            this._width = width;
            this._height = height;
        }

        public Guid Id { get; set; }

        public int OriginX { get; set; }

        public int OriginY { get; set; }

        public int Width
        {
            get { return this._width; }
            set { this._width = value; }
        }

        public int Height
        {
            get { return this._height; }
            set { this._height = value; }
        }
    }
}
