/*
 * Extends DCSUIItem with on and off colour codes and a HasTag flag, saved under the ItemLed
 * element name. It carries its own Id beside the inherited ItemId, and both are written to the
 * same element, so import needs both attributes to be valid Guids.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUIItemLed : DCSUIItem
    {
        /// <summary>
        /// These are the initial colour codes; the single-item constructor sets the same values
        /// again.
        /// </summary>
        private string _onColorCode = "#008000";
        private string _offColorCode = "#FFFF00";

        public DCSUIItemLed()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// ItemId is copied from the item but Id is new, so two LEDs made from one item share
        /// ItemId and differ in Id.
        /// </summary>
        public DCSUIItemLed(DCSUIItem item)
            : base(item)
        {
            this.Id = Guid.NewGuid();
            this._onColorCode = "#008000";
            this._offColorCode = "#FFFF00";
        }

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

        public bool HasTag { get; set; }

        protected override string GetXmlTagName()
        {
            return "ItemLed";
        }

        /// <summary>
        /// Id is required; colour codes and HasTag left out keep their current value.
        /// </summary>
        protected override bool ImportXmlExtension(XmlNode node, ref string errdesc)
        {
            // Runs only after the base import has succeeded and on the same node, so Id is read as
            // a second attribute beside ItemId.
            bool err = false;

            this.Id = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "Id"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUIItemLed) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            this._onColorCode = ImportExportHelper.GetAttribute(node, "OnColorCode") ?? this._onColorCode;
            this._offColorCode = ImportExportHelper.GetAttribute(node, "OffColorCode") ?? this._offColorCode;
            this.HasTag = ImportExportHelper.ReadBoolAttribute(node, "HasTag", this.HasTag);
            return true;
        }

        /// <summary>
        /// Adds its attributes to the element the base has already filled, after any UIData child.
        /// </summary>
        protected override void ExportXmlExtension(XmlDocument doc, XmlNode node)
        {
            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            ImportExportHelper.AppendAttribute(doc, node, "OnColorCode", this._onColorCode);
            ImportExportHelper.AppendAttribute(doc, node, "OffColorCode", this._offColorCode);
            ImportExportHelper.AppendAttribute(doc, node, "HasTag", ImportExportHelper.FormatBoolean(this.HasTag));
        }
    }
}
