namespace DCSUIComponent
{
    using System;

    /// <summary>
    /// Static text on a tab. New labels are visible, 14 point, plain style, with an opaque black
    /// colour in #AARRGGBB form.
    /// </summary>
    public class DCSUILabel
    {
        public DCSUILabel()
        {
            this.Id = Guid.NewGuid();
            this.Visible = true;
            this.FontSize = 14;
            this.Bold = false;
            this.Italic = false;
            this.Underline = false;
            this.TextColor = "#FF000000";
        }

        public DCSUILabel(string text)
        {
            this.Id = Guid.NewGuid();
            this.Text = text;
            this.Visible = true;
            this.FontSize = 14;
            this.Bold = false;
            this.Italic = false;
            this.Underline = false;
            this.TextColor = "#FF000000";
        }

        /// <summary>
        /// Copies keep the source Id. A null argument leaves Id empty, Visible false and FontSize
        /// 0, not the defaults of the other constructors.
        /// </summary>
        public DCSUILabel(DCSUILabel item)
        {
            if (item != null)
            {
                this.Id = item.Id;
                this.Text = item.Text;
                this.TabId = item.TabId;
                this.Visible = item.Visible;
                this.OriginX = item.OriginX;
                this.OriginY = item.OriginY;
                this.FontSize = item.FontSize;
                this.Bold = item.Bold;
                this.Italic = item.Italic;
                this.Underline = item.Underline;
                this.TextColor = item.TextColor;
            }
        }

        public Guid Id { get; set; }

        public string Text { get; set; }

        public Guid TabId { get; set; }

        public bool Visible { get; set; }

        public int OriginX { get; set; }

        public int OriginY { get; set; }

        public int FontSize { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool Underline { get; set; }

        public string TextColor { get; set; }
    }
}
