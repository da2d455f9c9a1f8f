/*
 * Holds a rectangular frame placed on a tab, with its position, size and visibility and the Id of
 * its tab, and saves or restores it as a Frame XML element. The tab is linked by its Guid only;
 * DCSUITab reads each frame from its FrameList and writes them back the same way.
 */
namespace DCSUIComponent
{
    using System;
    using System.Xml;

    public class DCSUIFrame : IXmlPresistStorage
    {
        public DCSUIFrame()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// A null source leaves every property at its type default, including an Id of Guid.Empty,
        /// because the default constructor does not run.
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
                errdesc = "(DCSUIFrame) Bad / invalid value for Id : " + node.Name;
                return false;
            }
            this.TabId = ImportExportHelper.ConvertToGuid(ImportExportHelper.GetAttribute(node, "TabId"), ref err);
            this.Name = ImportExportHelper.GetAttribute(node, "Name") ?? this.Name;
            this.Visible = ImportExportHelper.ReadBoolAttribute(node, "Visible", this.Visible);
            // ReadIntAttribute reports through errdesc. All four reads run before the single check
            // below, so a bad value still lets the later fields be read, and the method returns
            // false with those fields already changed.
            this.OriginX = ImportExportHelper.ReadIntAttribute(node, "OriginX", this.OriginX, ref errdesc);
            this.OriginY = ImportExportHelper.ReadIntAttribute(node, "OriginY", this.OriginY, ref errdesc);
            this.Width = ImportExportHelper.ReadIntAttribute(node, "Width", this.Width, ref errdesc);
            this.Height = ImportExportHelper.ReadIntAttribute(node, "Height", this.Height, ref errdesc);
            if (errdesc != "")
            {
                errdesc = "(DCSUIFrame) " + errdesc;
                return false;
            }
            return true;
        }

        public XmlNode ExportXML(XmlDocument doc)
        {
            // The element is created but not attached; DCSUITab appends it under FrameList.
            XmlNode node = doc.CreateElement("Frame");

            ImportExportHelper.AppendAttribute(doc, node, "Id", ImportExportHelper.FormatGuid(this.Id));
            // TabId is written as a Guid string like Id, so a frame reads back with the same tab
            // link.
            ImportExportHelper.AppendAttribute(doc, node, "TabId", ImportExportHelper.FormatGuid(this.TabId));
            ImportExportHelper.AppendAttribute(doc, node, "Name", this.Name);
            ImportExportHelper.AppendAttribute(doc, node, "Visible", ImportExportHelper.FormatBoolean(this.Visible));
            ImportExportHelper.AppendAttribute(doc, node, "OriginX", ImportExportHelper.FormatInt(this.OriginX));
            ImportExportHelper.AppendAttribute(doc, node, "OriginY", ImportExportHelper.FormatInt(this.OriginY));
            ImportExportHelper.AppendAttribute(doc, node, "Width", ImportExportHelper.FormatInt(this.Width));
            ImportExportHelper.AppendAttribute(doc, node, "Height", ImportExportHelper.FormatInt(this.Height));
            return node;
        }
    }
}
