/*
 * Extends DCSUIItem with a text box that has its own origin, size and text direction, saved under
 * the ItemTextBox element name. OriginX and OriginY are separate from the inherited ItemOriginX
 * and ItemOriginY, so the item and its box can sit in different places. Like DCSUIItemLed, it
 * carries a new Id beside the inherited ItemId and writes both to one element.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUIItemTextBox : DCSUIItem
    {
        /// <summary>
        /// The default size is 50 by 30, and the single-item constructor sets it again.
        /// </summary>
        private int _width = 50;
        private int _height = 30;

        /// <summary>
        /// The box origin stays at 0,0 here, because no item is given to place the box from.
        /// </summary>
        public DCSUIItemTextBox()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Copies the base item; the box sits 100 units right of the item, e.g. an item at X 20
        /// gives a box at X 120.
        /// </summary>
        public DCSUIItemTextBox(DCSUIItem item)
            : base(item)
        {
            this.Id = Guid.NewGuid();
            // The check guards only the offset: base(item) with null leaves the base defaults, and
            // the box stays at 0,0.
            if (item != null)
            {
                this.OriginX = item.ItemOriginX + 100;
                this.OriginY = item.ItemOriginY;
            }
            this._width = 50;
            this._height = 30;
        }

        /// <summary>
        /// Takes the position and size as given, with no offset from the item's position.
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

        public Orientation TextDirection { get; set; }

        protected override string GetXmlTagName()
        {
            return "ItemTextBox";
        }

        /// <summary>
        /// Id is required; TextDirection is stored as its number.
        /// </summary>
        protected override bool ImportXmlExtension(XmlNode node, ref string errdesc)
        {
            bool err = false;

            this.Id = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "Id"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUIItemTextBox) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            // All five int reads run before one errdesc check, so a bad value still lets the later
            // fields be read. TextDirection is cast from the number without a range check, so any
            // int is stored as an Orientation.
            this.OriginX = ImportExportHelper.ReadIntAttribute(node, "OriginX", this.OriginX, ref errdesc);
            this.OriginY = ImportExportHelper.ReadIntAttribute(node, "OriginY", this.OriginY, ref errdesc);
            this._width = ImportExportHelper.ReadIntAttribute(node, "Width", this._width, ref errdesc);
            this._height = ImportExportHelper.ReadIntAttribute(node, "Height", this._height, ref errdesc);
            this.TextDirection = (Orientation)ImportExportHelper.ReadIntAttribute(node, "TextDirection", (int)this.TextDirection, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUIItemTextBox) " + errdesc;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes Id and the box fields onto the element the base has already filled.
        /// </summary>
        protected override void ExportXmlExtension(XmlDocument doc, XmlNode node)
        {
            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            ImportExportHelper.AppendAttribute(doc, node, "OriginX", ImportExportHelper.FormatInt(this.OriginX));
            ImportExportHelper.AppendAttribute(doc, node, "OriginY", ImportExportHelper.FormatInt(this.OriginY));
            ImportExportHelper.AppendAttribute(doc, node, "Width", ImportExportHelper.FormatInt(this._width));
            ImportExportHelper.AppendAttribute(doc, node, "Height", ImportExportHelper.FormatInt(this._height));
            ImportExportHelper.AppendAttribute(doc, node, "TextDirection", ImportExportHelper.FormatInt((int)this.TextDirection));
        }
    }
}
