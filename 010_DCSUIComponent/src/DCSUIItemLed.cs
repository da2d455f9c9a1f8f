namespace DCSUIComponent
{
    using System;

    /// <summary>
    /// Indicator light with one colour for on and one for off. Its own Id is separate from the
    /// inherited ItemId and is new for every instance, including copies.
    /// </summary>
    public class DCSUIItemLed : DCSUIItem
    {
        private string _onColorCode = "#008000";
        private string _offColorCode = "#FFFF00";

        public DCSUIItemLed()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Copies the base item but always resets both colours to the defaults, whatever the source
        /// held.
        /// </summary>
        public DCSUIItemLed(DCSUIItem item)
            : base(item)
        {
            this.Id = Guid.NewGuid();
            this._onColorCode = "#008000";
            this._offColorCode = "#FFFF00";
        }

        /// <summary>
        /// Colour codes are stored as given; null or malformed codes are not checked here.
        /// </summary>
        public DCSUIItemLed(DCSUIItem item, string onCode, string offCode)
            : base(item)
        {
            this.Id = Guid.NewGuid();
            this._onColorCode = onCode;
            this._offColorCode = offCode;
        }

        public Guid Id { get; set; }

        public string OnColorCode
        {
            get { return this._onColorCode; }
            set { this._onColorCode = value; }
        }

        public string OffColorCode
        {
            get { return this._offColorCode; }
            set { this._offColorCode = value; }
        }
    }
}
