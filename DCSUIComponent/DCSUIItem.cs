/*
 * Base model for a control placed on a tab: name, control type, position, font style, colour, a
 * value and an optional DCSUIData, saved as one XML element. ImportXML and ExportXML handle the
 * shared attributes and the UIData child, then call virtual hooks. GetXmlTagName gives the element
 * name, which import also checks, and ImportXmlExtension and ExportXmlExtension add a derived
 * type's own attributes to the same element. DCSUIItemLed and DCSUIItemTextBox override all three
 * hooks, and DCSUITab holds the items and sets each one's Tab on import.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUIItem : IXmlPresistStorage
    {
        private string _name = string.Empty;

        /// <summary>
        /// These are the same styling defaults as DCSUILabel; ControlType, DisplayName and UIData
        /// stay null.
        /// </summary>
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
        /// UIData and Tab are copied as references, so the copy and the source share one DCSUIData
        /// and one tab, and a change to that data shows through both. A null source leaves every
        /// property at its type default, e.g. Visible false and FontSize 0, because the default
        /// constructor does not run.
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
                this.IsEditable = item.IsEditable;
            }
        }

        public Guid ItemId { get; set; }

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

        public bool IsEditable { get; set; }

        #region Xml Utilty functions

        /// <summary>
        /// Import rejects a node whose name differs from this value, so each subclass returns the
        /// same name it exports under.
        /// </summary>
        protected virtual string GetXmlTagName()
        {
            return "Item";
        }

        /// <summary>
        /// Reads what a derived item adds to the common attributes; the base adds nothing.
        /// </summary>
        protected virtual bool ImportXmlExtension(XmlNode node, ref string errdesc)
        {
            return true;
        }

        /// <summary>
        /// Called after the common attributes and the UIData child are added, so extension
        /// attributes land on the same element.
        /// </summary>
        protected virtual void ExportXmlExtension(XmlDocument doc, XmlNode node)
        {
        }

        /// <summary>
        /// ItemId is required; other attributes left out keep their current value. Tab is not
        /// stored: the tab that reads the item sets it.
        /// </summary>
        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            bool err = false;
            XmlNode child = null;

            errdesc = "";
            // A plain DCSUIItem given an ItemLed element fails here, because the check uses this
            // object's own tag name, so the caller must build the matching type first.
            if (node.Name != this.GetXmlTagName())
            {
                errdesc = "(DCSUIItem) Invalid node type : " + node.Name;
                return false;
            }
            this.ItemId = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "ItemId"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUIItem) Bad / invalid value for ItemId : " + node.Name;
                return false;
            }
            this.Name = ImportExportHelper.GetAttribute(node, "Name") ?? this.Name;
            this.DisplayName = ImportExportHelper.GetAttribute(node, "DisplayName") ?? this.DisplayName;
            this.ControlType = ImportExportHelper.GetAttribute(node, "ControlType") ?? this.ControlType;
            this.ItemValue = ImportExportHelper.GetAttribute(node, "ItemValue") ?? this.ItemValue;
            this.TextColor = ImportExportHelper.GetAttribute(node, "TextColor") ?? this.TextColor;
            this.Visible = ImportExportHelper.ReadBoolAttribute(node, "Visible", this.Visible);
            this.Bold = ImportExportHelper.ReadBoolAttribute(node, "Bold", this.Bold);
            this.Italic = ImportExportHelper.ReadBoolAttribute(node, "Italic", this.Italic);
            this.Underline = ImportExportHelper.ReadBoolAttribute(node, "Underline", this.Underline);
            this.IsEditable = ImportExportHelper.ReadBoolAttribute(node, "IsEditable", this.IsEditable);
            // Each read reports through errdesc, which is checked once after all three have run.
            this.ItemOriginX = ImportExportHelper.ReadIntAttribute(node, "ItemOriginX", this.ItemOriginX, ref errdesc);
            this.ItemOriginY = ImportExportHelper.ReadIntAttribute(node, "ItemOriginY", this.ItemOriginY, ref errdesc);
            this.FontSize = ImportExportHelper.ReadIntAttribute(node, "FontSize", this.FontSize, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUIItem) " + errdesc;
                return false;
            }
            // SelectSingleNode takes only the first UIData child. With none, any UIData already
            // set is kept; with one, a new DCSUIData replaces it, and that object's failure
            // message, prefixed "(DCSUIData)", is passed back as is.
            child = node.SelectSingleNode("UIData");
            if (child != null)
            {
                this.UIData = new DCSUIData();
                if (this.UIData.ImportXML(child, ref errdesc) == false) { return false; }
            }
            // errdesc is empty here, because both earlier checks return when it is not, so the
            // hook starts clean.
            return this.ImportXmlExtension(node, ref errdesc);
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            // The element name comes from the hook, so this one method writes Item, ItemLed or
            // ItemTextBox elements.
            XmlNode node = doc.CreateElement(this.GetXmlTagName());

            ImportExportHelper.AppendAttribute(doc, node, "ItemId", ImportExportHelper.FormatGuid(this.ItemId));
            ImportExportHelper.AppendAttribute(doc, node, "Name", this.Name);
            ImportExportHelper.AppendAttribute(doc, node, "DisplayName", this.DisplayName);
            ImportExportHelper.AppendAttribute(doc, node, "ControlType", this.ControlType);
            ImportExportHelper.AppendAttribute(doc, node, "ItemValue", this.ItemValue);
            ImportExportHelper.AppendAttribute(doc, node, "TextColor", this.TextColor);
            ImportExportHelper.AppendAttribute(doc, node, "Visible", ImportExportHelper.FormatBoolean(this.Visible));
            ImportExportHelper.AppendAttribute(doc, node, "Bold", ImportExportHelper.FormatBoolean(this.Bold));
            ImportExportHelper.AppendAttribute(doc, node, "Italic", ImportExportHelper.FormatBoolean(this.Italic));
            ImportExportHelper.AppendAttribute(doc, node, "Underline", ImportExportHelper.FormatBoolean(this.Underline));
            ImportExportHelper.AppendAttribute(doc, node, "IsEditable", ImportExportHelper.FormatBoolean(this.IsEditable));
            ImportExportHelper.AppendAttribute(doc, node, "ItemOriginX", ImportExportHelper.FormatInt(this.ItemOriginX));
            ImportExportHelper.AppendAttribute(doc, node, "ItemOriginY", ImportExportHelper.FormatInt(this.ItemOriginY));
            ImportExportHelper.AppendAttribute(doc, node, "FontSize", ImportExportHelper.FormatInt(this.FontSize));
            // Without UIData no child is written, and a later import into an existing object then
            // keeps whatever UIData that object holds.
            if (this.UIData != null)
            {
                node.AppendChild(this.UIData.ExportXML(doc));
            }
            this.ExportXmlExtension(doc, node);
            return node;
        }

        #endregion
    }
}
