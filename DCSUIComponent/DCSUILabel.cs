/*
 * Holds a text label placed on a tab, with its position, font style, colour and visibility, and
 * saves or restores it as a Label XML element. Like DCSUIFrame, it links to its tab by TabId only.
 * DCSUITab reads each label from its LabelList and writes them back in list order.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUILabel : IXmlPresistStorage
    {
        /// <summary>
        /// The styling defaults match DCSUIItem: visible, font size 14, no bold, italic or
        /// underline, and colour "#FF000000"; Text stays null.
        /// </summary>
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

        /// <summary>
        /// Uses the same defaults as the parameterless constructor, with the text set.
        /// </summary>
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
        /// Keeps the source's Id and TabId. A null source leaves every property at its type
        /// default, e.g. Visible false, FontSize 0 and an Id of Guid.Empty.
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

        /// <summary>
        /// Id is required; other attributes left out keep their current value.
        /// </summary>
        public bool ImportXML(XmlNode node, ref string errdesc)
        {
            bool err = false;

            errdesc = "";
            // A bad Id returns before anything else is read.
            this.Id = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "Id"), ref err);
            if (err == true)
            {
                errdesc = "(DCSUILabel) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            this.TabId = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "TabId"), ref err);
            // A null from GetAttribute keeps the current text and colour, and the bool reads
            // likewise fall back to the current values.
            this.Text = ImportExportHelper.GetAttribute(node, "Text") ?? this.Text;
            this.TextColor = ImportExportHelper.GetAttribute(node, "TextColor") ?? this.TextColor;
            this.Visible = ImportExportHelper.ReadBoolAttribute(node, "Visible", this.Visible);
            this.Bold = ImportExportHelper.ReadBoolAttribute(node, "Bold", this.Bold);
            this.Italic = ImportExportHelper.ReadBoolAttribute(node, "Italic", this.Italic);
            this.Underline = ImportExportHelper.ReadBoolAttribute(node, "Underline", this.Underline);
            // The three int reads report through errdesc and are checked together after all have
            // run, so the method can return false with later fields already changed.
            this.OriginX = ImportExportHelper.ReadIntAttribute(node, "OriginX", this.OriginX, ref errdesc);
            this.OriginY = ImportExportHelper.ReadIntAttribute(node, "OriginY", this.OriginY, ref errdesc);
            this.FontSize = ImportExportHelper.ReadIntAttribute(node, "FontSize", this.FontSize, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUILabel) " + errdesc;
                return false;
            }
            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            // The element is created unattached; DCSUITab appends it under LabelList.
            XmlNode node = doc.CreateElement("Label");

            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            // TabId is written as a Guid string next to Id, so import restores the same tab link.
            ImportExportHelper.AppendAttribute(doc, node, "TabId", ImportExportHelper.FormatGuid(this.TabId));
            ImportExportHelper.AppendAttribute(doc, node, "Text", this.Text);
            ImportExportHelper.AppendAttribute(doc, node, "TextColor", this.TextColor);
            ImportExportHelper.AppendAttribute(doc, node, "Visible", ImportExportHelper.FormatBoolean(this.Visible));
            ImportExportHelper.AppendAttribute(doc, node, "Bold", ImportExportHelper.FormatBoolean(this.Bold));
            ImportExportHelper.AppendAttribute(doc, node, "Italic", ImportExportHelper.FormatBoolean(this.Italic));
            ImportExportHelper.AppendAttribute(doc, node, "Underline", ImportExportHelper.FormatBoolean(this.Underline));
            ImportExportHelper.AppendAttribute(doc, node, "OriginX", ImportExportHelper.FormatInt(this.OriginX));
            ImportExportHelper.AppendAttribute(doc, node, "OriginY", ImportExportHelper.FormatInt(this.OriginY));
            ImportExportHelper.AppendAttribute(doc, node, "FontSize", ImportExportHelper.FormatInt(this.FontSize));
            return node;
        }
    }
}
