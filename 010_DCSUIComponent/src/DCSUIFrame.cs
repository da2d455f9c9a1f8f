namespace DCSUIComponent
{
    using System;

    /// <summary>
    /// Rectangular frame placed on a tab by TabId; it holds no link to the tab object itself.
    /// </summary>
    public class DCSUIFrame
    {
        public DCSUIFrame()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// A null argument yields a frame with an empty Id rather than a new one, since no Guid is
        /// assigned on that path.
        /// </summary>
        public DCSUIFrame(DCSUIFrame item)
        {
            if (item != null)
            {
                this.Id = item.Id;
                this.Name = item.Name;
                this.TabId = item.TabId;
                this.Visible = item.Visible;
                this.OriginX = item.OriginX;
                this.OriginY = item.OriginY;
                this.Width = item.Width;
                this.Height = item.Height;
            }
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid TabId { get; set; }

        public bool Visible { get; set; }

        public int OriginX { get; set; }

        public int OriginY { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
