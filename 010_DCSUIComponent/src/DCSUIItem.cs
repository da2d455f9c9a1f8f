namespace DCSUIComponent
{
    using System;

    /// <summary>
    /// Base for bound display items, placed by ItemOriginX and ItemOriginY, with the same style
    /// defaults as a label.
    /// </summary>
    public class DCSUIItem
    {
        private string _name = string.Empty;

        public DCSUIItem()
        {
            this.ItemId = Guid.NewGuid();
            this.Visible = true;
            this.FontSize = 14;
            this.Bold = false;
            this.Italic = false;
            this.Underline = false;
            this.TextColor = "#FF000000";
        }

        public DCSUIItem(string name, string controlType)
        {
            this.ItemId = Guid.NewGuid();
            this._name = name;
            this.DisplayName = name;
            this.ControlType = controlType;
            this.Visible = true;
            this.FontSize = 14;
            this.Bold = false;
            this.Italic = false;
            this.Underline = false;
            this.TextColor = "#FF000000";
        }

        /// <summary>
        /// Shallow copy: UIData and Tab stay shared with the source, so changing either through the
        /// copy changes the source too. ItemId is kept.
        /// </summary>
        public DCSUIItem(DCSUIItem item)
        {
            if (item != null)
            {
                this.ItemId = item.ItemId;
                this.Name = item.Name;
                this.DisplayName = item.DisplayName;
                this.ControlType = item.ControlType;
                this.UIData = item.UIData;
                this.Tab = item.Tab;
                this.Visible = item.Visible;
                this.ItemOriginX = item.ItemOriginX;
                this.ItemOriginY = item.ItemOriginY;
                this.FontSize = item.FontSize;
                this.Bold = item.Bold;
                this.Italic = item.Italic;
                this.Underline = item.Underline;
                this.TextColor = item.TextColor;
                this.ItemValue = item.ItemValue;
            }
        }

        public Guid ItemId { get; set; }

        /// <summary>
        /// The default constructor leaves DisplayName null while Name starts empty.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string DisplayName { get; set; }

        public string ItemValue { get; set; }

        public DCSUIData UIData { get; set; }

        public DCSUITab Tab { get; set; }

        public string ControlType { get; set; }

        public bool Visible { get; set; }

        public int ItemOriginX { get; set; }

        public int ItemOriginY { get; set; }

        public int FontSize { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool Underline { get; set; }

        public string TextColor { get; set; }
    }
}
